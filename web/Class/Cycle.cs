/*
 * Helpers used across the site: the client address, number and e-mail checks, tag stripping, MD5
 * hex hashing, conversion between UBB markup and HTML, turning an IPv4 address into one integer,
 * and two builders of HTML paging bars. The methods share no state and work only on their
 * arguments and the current request. Cookie uses MD5 to compare the password stored in jxc_config.
 * Both paging builders take a zero-based page index and append "&page=n" to web, so web must
 * already hold a query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Net.Sockets;


public class Cycle
{
    public Cycle()
    {
    }
    public string UserIP()
    {
        return HttpContext.Current.Request.UserHostAddress.ToString();
    }
    /// <summary>
    /// Accepts only digits, '.' and '-', with at most one dot and one minus in a run joined by
    /// digits: "-3.5" passes, "1.2.3" fails on UpDouDouNumExp, "12a" fails on NotNumberExp, "5."
    /// fails because the float pattern needs a digit after the dot. A lone "-" passes, since
    /// strIntNum allows no digits after the sign.
    /// </summary>
    public bool IsNumber(string strNumber)
    {
        System.Text.RegularExpressions.Regex NotNumberExp = new System.Text.RegularExpressions.Regex(@"[^0-9.-]");
        System.Text.RegularExpressions.Regex UpDouDouNumExp = new System.Text.RegularExpressions.Regex(@"[0-9]*[.][0-9]*[.][0-9]*");
        System.Text.RegularExpressions.Regex UpfushuNumExp = new System.Text.RegularExpressions.Regex(@"[0-9]*[-][0-9]*[-][0-9]*");
        String strFloatNum = @"^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
        String strIntNum = @"^([-]|[0-9])[0-9]*$";
        System.Text.RegularExpressions.Regex NumberExp =
            new System.Text.RegularExpressions.Regex(@"(" + strFloatNum + @")|(" + strIntNum + ")");
        // Empty text is refused before any matching; null passes this test and reaches IsMatch.
        if (strNumber == "")
            return false;
        return (!NotNumberExp.IsMatch(strNumber) && !UpDouDouNumExp.IsMatch(strNumber) && !UpfushuNumExp.IsMatch(strNumber) && NumberExp.IsMatch(strNumber));
    }
    /// <summary>
    /// Replaces every tag with one space rather than removing it, so words on both sides of a tag
    /// stay apart.
    /// </summary>
    public string NoHtml(string str)
    {
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\<.[^\<]*\>");
        str = regex.Replace(str, " ");
        regex = new System.Text.RegularExpressions.Regex(@"\<\/[^\<]*\>");
        str = regex.Replace(str, " ");
        return str;
    }
    public bool IsValidEmail(string str)
    {
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+$");
        return regex.IsMatch(str);
    }
    /// <summary>
    /// Hashes the bytes of str in Encoding.Default, the system code page, so text outside ASCII
    /// gives the same hash only where the code page is the same.
    /// </summary>
    public string MD5(string str)
    {

        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] B = System.Text.Encoding.Default.GetBytes(str);
        byte[] hashB = md5.ComputeHash(B);
        string ret = "";
        for (int i = 0; i < hashB.Length; i++)
        {
            // Each byte is written as lowercase hex padded to two digits (0x0a gives "0a"), so the
            // result is always 32 characters.
            ret += hashB[i].ToString("x").PadLeft(2, '0');
        }

        return ret;
    }
    /// <summary>
    /// Hashes the 32-character hex text from the first MD5, not the raw bytes.
    /// </summary>
    public string MD52(string str)
    {
        string P = "";
        P = MD5(str);
        return MD5(P);
    }
    public string ubbtohtml(string content)
    {
        // The text is encoded first, so that only the UBB tags below become markup.
        content = HttpUtility.HtmlEncode(content);
        // Line breaks become <br/> before the tag rules run; '.' does not match a newline, so a
        // tag pair written over several lines can still match.
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\r\n", "<br/>");
        content = System.Text.RegularExpressions.Regex.Replace(content, " ", " ");
        // The lazy (.+?) pairs each opening tag with the nearest closing one, and an empty pair
        // such as [b][/b] is left as text.
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[b\](.+?)\[/b\]", "<b>$1</b>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[i\](.+?)\[/i\]", "<i>$1</i>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[u\](.+?)\[/u\]", "<u>$1</u>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[p\](.+?)\[/p\]", "<p class='load'>$1</p>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[align=left\](.+?)\[/align\]", "<align='left'>$1</align>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[align=center\](.+?)\[/align\]", "<align='center'>$1</align>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[align=right\](.+?)\[/align\]", "<align='right'>$1</align>");
        // A link with no text shows its own address; the next rule handles links with text.
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[url=(?<url>.+?)]\[/url]", "<a href='${url}' target=_blank>${url}</a>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[url=(?<url>.+?)](?<name>.+?)\[/url]", "<a href='${url}' target=_blank>${name}</a>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[quote](?<text>.+?)\[/quote]", "<div class=quote>${text}</div>");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"\[img](?<img>.+?)\[/img]", "<img src='${img}' alt=''/>");

        return content;
    }
    /// <summary>
    /// Reverses ubbtohtml rule by rule, and decodes entities last to undo the HtmlEncode that
    /// ubbtohtml applies first.
    /// </summary>
    public string htmltoubb(string content)
    {
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<br/>", "\r\n");
        content = System.Text.RegularExpressions.Regex.Replace(content, " ", " ");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<b>(.+?)</b>", "[b]$1[/b]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<i>(.+?)</i>", "[i]$1[/i]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<u>(.+?)</u>", "[u]$1[/u]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<p class='load'>(.+?)</p>", "[p]$1[/p]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<align='left'>(.+?)</align>", "[align=left]$1[/align]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<align='center'>(.+?)</align>", "[align=center]$1[/align]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<align='right'>(.+?)</align>", "[align=right]$1[/align]");
        // \k<url> matches only a link whose text equals its address, turning it back into the
        // empty form [url=...][/url]; it runs before the general link rule.
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<a href='(?<url>.+?)' target=_blank>\k<url></a>", "[url=${url}][/url]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<a href='(?<url>.+?)' target=_blank>(?<name>.+?)</a>", "[url=${url}]${name}[/url]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<div class=quote>(?<text>.+?)</div>", "[quote]${text}[/quote]");
        content = System.Text.RegularExpressions.Regex.Replace(content, @"<img src='(?<img>.+?)' alt=''/>", "[img]${img}[/img]");
        content = HttpUtility.HtmlDecode(content);


        return content;
    }
    public string IP256(string IP)
    {
        string iv4 = IP;
        string[] iip = iv4.Split('.');
        if (iip.Length != 4)
        {
            return "0";
        }

        string IP256 = Convert.ToString((Convert.ToInt64(iip[0]) * 256 * 256 * 256) + (Convert.ToInt64(iip[1]) * 256 * 256) + (Convert.ToInt64(iip[2]) * 256) + (Convert.ToInt64(iip[3])));
        return IP256;
    }
    /// <summary>
    /// The page count i is sum/sum1 rounded up: 45 records at 10 per page gives 4 with remainder 5,
    /// so 5 pages. sum1 of zero throws when sum is not zero.
    /// </summary>
    public string Page_FY(int sum, int sum1, int page, string web)
    {
        if (sum == 0)
        {
            return "对不起没有数据";
        }
        int i = sum / sum1;
        string Page = "共" + sum + "条记录" + "  　";
        if ((sum % sum1) != 0)
        {
            i += 1;
        }
        Page = Page + "<a href ='" + web + "&page=0'>首页</a> ";
        int j = 0;
        string Links = null;
        // Adds links to up to 16 earlier pages, each put in front of the last so they read in
        // rising order: on page index 3 the links read 1, 2, 3 and point to indexes 0, 1, 2.
        for (j = 0; j <= 15; j++)
        {
            if ((page - j) > 0)
            {

                Links = "<a href ='" + web + "&page=" + (page - j - 1).ToString() + "'>" + (page - j).ToString() + "</a> " + Links;
            }

        }
        Page = Page + " " + Links;
        Page = Page + "  ";
        Links = null;

        // Adds links from the current index upward while below i-1, again put in front so they
        // rise: on index 3 of 5 pages only the link labelled 4 to index 3 is added, and the last
        // index is reached through 尾页.
        for (j = 15; j >= 0; j--)
        {
            if ((page + j) < (i - 1))
            {

                Links = "<a href ='" + web + "&page=" + (page + j).ToString() + "'>" + (page + j + 1).ToString() + "</a> " + Links;
            }

        }
        Page = Page + " " + Links;
        if (page == 0)
        {
            Page = Page + " <a href ='" + web + "&page=" + (i - 1).ToString() + "'>尾页</a> ";
        }
        else
        {
            Page = Page + " <a href ='" + web + "&page=" + (i - 1).ToString() + "'>尾页</a> ";
        }

        // Shows the one-based current page over the total, e.g. "3/5".
        Page = Page + "   页次：" + (page + 1).ToString() + "/" + i.ToString() + "页";
        return Page;
    }
    /// <summary>
    /// Uses the same page count as Page_FY but gives only first, previous, next and last, the
    /// current page being the zero-based index.
    /// </summary>
    public string page(int sum, int sum1, int page, string web)
    {
        if (sum == 0)
        {
            return "对不起没有数据";
        }
        int i = sum / sum1;
        string Page = "共" + sum + "条记录" + "  　";
        if ((sum % sum1) != 0)
        {
            i += 1;
        }
        Page = Page + "<a href ='" + web + "&page=0'>首页</a> ";
        // On the first page "previous" is plain text.
        if (page == 0)
        {
            Page = Page + " 前一页 ";
        }
        else
        {
            Page = Page + "<a href ='" + web + "&page=" + (page - 1) + "'>前一页</a>";
        }

        // On the last page "next" is plain text, and past the last page no "next" is written at
        // all.
        if (page + 1 == i)
        {
            Page = Page + " 后一页 ";
        }
        else if (page < i)
        {
            Page = Page + "<a href ='" + web + "&page=" + (page + 1) + "'>后一页</a>";
        }



        if (page == 0)
        {
            Page = Page + " <a href ='" + web + "&page=" + (i - 1) + "'>尾页</a> ";
        }
        else
        {
            Page = Page + " <a href ='" + web + "&page=" + (i - 1) + "'>尾页</a> ";
        }
        Page = Page + "   页次：" + (page + 1) + "/" + i + "页";
        return Page;
    }
}
