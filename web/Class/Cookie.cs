/*
 * Writes, refreshes, clears and checks a cookie named "YHMM" that holds a user name (YongHu) and a
 * password value (MiMa). Cookie_Cun sets it for seven days, Cookie_10 copies the incoming values
 * into a new cookie that lasts ten minutes, and Cookie_del sends it back emptied and already
 * expired. YongHu looks the name up in jxc_config and accepts the cookie only when MiMa equals the
 * MD5 of the stored WEB_Password, so only a MiMa that is that hash passes. All three writers
 * compute the same Domain, so each new cookie replaces the earlier one rather than adding a
 * second.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Net;
using System.Net.Sockets;


public class Cookie
{
    private Cycle cycle = new Cycle();
    private SQL_Data acc_info = new SQL_Data();
    public Cookie()
    {
    }
    public bool Cookie_Cun(string YongHu, string MiMa)
    {
        HttpCookie Cookie = new HttpCookie("YHMM");

        // Domain is made from every label after the first: host "a.b.c" gives ".b.c", so the
        // cookie is shared with sibling hosts under that parent.
        string Domainstr = "";
        string host = HttpContext.Current.Request.Url.Host;
        string[] hosts = host.Split('.');
        for (int i = 1; i < hosts.Length; i++)
        {
            Domainstr = Domainstr + "." + hosts[i];
        }
        // A name of two parts or an IP address has no parent domain to share the cookie with.
        if (hosts.Length > 2 && Uri.CheckHostName(host) == UriHostNameType.Dns)
        {
            Cookie.Domain = Domainstr;
        }
        //存个人参数
        Cookie["YongHu"] = YongHu;
        Cookie["MiMa"] = MiMa;
        // HttpOnly keeps the values out of page scripts; Cookie_10 sets it as well.
        Cookie.HttpOnly = true;
        //加值并保存7天
        Cookie.Expires = DateTime.Now.AddDays(7);
        //保存到客户机
        HttpContext.Current.Response.Cookies.Add(Cookie);


        return true;
    }
    public bool Cookie_del()
    { //销毁cookies
        HttpCookie Cookie = new HttpCookie("YHMM");
        string Domainstr = "";
        string host = HttpContext.Current.Request.Url.Host;
        string[] hosts = host.Split('.');
        for (int i = 1; i < hosts.Length; i++)
        {
            Domainstr = Domainstr + "." + hosts[i];
        }
        if (hosts.Length > 2 && Uri.CheckHostName(host) == UriHostNameType.Dns)
        {
            Cookie.Domain = Domainstr;
        }
        Cookie["YongHu"] = "";
        Cookie["MiMa"] = "";
        // An expiry of the current moment makes the browser drop the cookie at once.
        Cookie.Expires = DateTime.Now.AddMinutes(0);

        HttpContext.Current.Response.Cookies.Add(Cookie);

        return true;
    }
    public bool Cookie_10()
    {
        HttpCookie Cookie = new HttpCookie("YHMM");
        string Domainstr = "";
        string host = HttpContext.Current.Request.Url.Host;
        string[] hosts = host.Split('.');
        for (int i = 1; i < hosts.Length; i++)
        {
            Domainstr = Domainstr + "." + hosts[i];
        }
        if (hosts.Length > 2 && Uri.CheckHostName(host) == UriHostNameType.Dns)
        {
            Cookie.Domain = Domainstr;
        }
        // Needs the request to carry YHMM: without it Request.Cookies["YHMM"] is null and this
        // line throws.
        Cookie["YongHu"] = HttpContext.Current.Request.Cookies["YHMM"]["YongHu"];
        Cookie["MiMa"] = HttpContext.Current.Request.Cookies["YHMM"]["MiMa"];
        Cookie.HttpOnly = true;
        Cookie.Expires = DateTime.Now.AddMinutes(10);

        HttpContext.Current.Response.Cookies.Add(Cookie);

        return true;
    }

    /// <summary>
    /// Returns the signed-in user name, or "" when there is no cookie, no YongHu value, no matching
    /// account or a password mismatch.
    /// </summary>
    public string YongHu()
    {
        string Rstr = null;
        if (HttpContext.Current.Request.Cookies["YHMM"] != null)
        {

            string YongHu = HttpContext.Current.Request.Cookies["YHMM"]["YongHu"];
            string MiMa = HttpContext.Current.Request.Cookies["YHMM"]["MiMa"];


            // The cookie exists but has no YongHu key.
            if (YongHu == null)
            {
                Rstr = null;
            }
            else if (this.acc_info.GetDataRow("Select  * from jxc_config where WEB_Admin='" + YongHu.Replace("'", "''") + "'") == null)
            {

                Rstr = null;

            }
            else
            {
                // Runs the same query as the check above, which treats a null from GetDataRow as
                // no matching account; quotes in the name are doubled before it goes into the
                // literal.
                DataRow dhpd = this.acc_info.ReadTable("Select  * from jxc_config where WEB_Admin='" + YongHu.Replace("'", "''") + "'").Rows[0];
                // The cookie carries the MD5 hex of the stored password, so the stored value is
                // hashed before comparing.
                string dhMiMa = cycle.MD5(dhpd["WEB_Password"].ToString());
                // On a mismatch Rstr stays null and the method returns "".
                if (MiMa == dhMiMa)
                {
                    Rstr = YongHu;

                }
            }
        }

        if (Rstr == null)
        {
            return "";

        }
        else
        {
            return Rstr;
        }

    }
}
