/*
 * Checks sign-in and what surrounds it: the redirect for signed-out visitors, the code picture's
 * format, the login form's refusals, the logout cookie, the signed-in frameset and menu, and HTML
 * encoding on the error page. Browser(signedIn: false) starts with no session, while the plain
 * constructor starts signed in.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Jxc.Tests;

public class SignInTests
{
    [Fact]
    public async Task SignedOutVisitorIsSentToLogin()
    {
        var browser = new Browser(signedIn: false);
        // The empty path is the site root; a print page with an id is covered as well.
        foreach (string page in new[] { "", "FK_ADMIN/Left.aspx", "FK_ADMIN/Web/A_accout_list.aspx", "FK_ADMIN/Web/B_Print.aspx?printid=1" })
        {
            await browser.Open(page);
            Assert.Equal(HttpStatusCode.Found, browser.Response.StatusCode);
            Assert.Equal("/FK_ADMIN/Login.aspx", browser.Location);
        }
    }

    [Fact]
    public async Task CodePictureIsPng100By40()
    {
        var browser = new Browser(signedIn: false);
        await browser.Open("Tool/yzm.aspx");
        byte[] png = await browser.Response.Content.ReadAsByteArrayAsync();
        Assert.Equal("image/png", browser.Response.Content.Headers.ContentType.MediaType);
        // The first four bytes are the PNG signature. PNG's IHDR chunk holds the width at bytes
        // 16–19 and the height at 20–23, big-endian, and the test reads the low two bytes of each.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        Assert.Equal(100, (png[18] << 8) | png[19]);
        Assert.Equal(40, (png[22] << 8) | png[23]);
    }

    [Fact]
    public async Task LoginRefusesEmptyFieldAndWrongCode()
    {
        var browser = new Browser(signedIn: false);
        await browser.Open("FK_ADMIN/Login.aspx");
        // MiMa is empty, so the empty-field alert comes before any code check.
        await browser.Submit(new Dictionary<string, string> { ["YongHu"] = "admin", ["MiMa"] = "", ["YZM"] = "ABCD", ["submit_save"] = "登录" });
        Assert.Contains("alert('请输入帐号、密码和验证码！');history.go(-1);", browser.Html);

        // Fetching the picture first gives the session a code, so the refusal below comes from a
        // code that does not match.
        await browser.Open("Tool/yzm.aspx");
        await browser.Open("FK_ADMIN/Login.aspx");
        // 0 is never drawn, so this code is wrong whatever the picture shows.
        await browser.Submit(new Dictionary<string, string> { ["YongHu"] = "admin", ["MiMa"] = "admin", ["YZM"] = "0000", ["submit_save"] = "登录" });
        Assert.Contains("alert('验证码不正确！');history.go(-1);", browser.Html);
        // No top.location script, so the page did not go on to sign in.
        Assert.DoesNotContain("top.location", browser.Html);
    }

    [Fact]
    public async Task LogoutClearsTheCookie()
    {
        var browser = new Browser();
        await browser.Open("FK_ADMIN/Login.aspx?Action=Logout");
        string cookie = browser.Response.Headers.GetValues("Set-Cookie").Single(c => c.StartsWith("YHMM="));
        // The logout answer sets YHMM with both YongHu and MiMa emptied.
        Assert.StartsWith("YHMM=YongHu=&MiMa=;", cookie);
        // It expires at once, so the browser drops it.
        DateTime expires = DateTime.Parse(Regex.Match(cookie, "expires=([^;]*)").Groups[1].Value, CultureInfo.InvariantCulture);
        // One second of slack covers the gap between the server's clock and this check.
        Assert.True(expires.ToUniversalTime() <= DateTime.UtcNow.AddSeconds(1), cookie);

        // Under a name of two parts or an IP address the cookie names no domain, which a browser would refuse.
        foreach (string host in new[] { "jxc.example", "127.0.0.1" })
        {
            // A plain HttpClient is used so that the Host header can be set for each case.
            var request = new HttpRequestMessage(HttpMethod.Get, new Uri(Browser.Root, "FK_ADMIN/Login.aspx?Action=Logout"));
            request.Headers.Host = host;
            var response = await new HttpClient().SendAsync(request);
            Assert.DoesNotContain("domain=", response.Headers.GetValues("Set-Cookie").Single(c => c.StartsWith("YHMM=")));
        }
    }

    [Fact]
    public async Task SignedInAdminSeesFramesetAndMenu()
    {
        var browser = new Browser();
        await browser.Open("");
        Assert.Contains("<frame name=\"left\" src=\"FK_ADMIN/Left.aspx\" />", browser.Html);
        Assert.Contains("<frame name=\"main\" src=\"FK_ADMIN/Admin.aspx\" />", browser.Html);
        await browser.Open("FK_ADMIN/Left.aspx");
        foreach (string group in new[] { "记帐配置", "记帐管理", "结账管理", "统计管理", "账\u3000号：admin" })
        {
            Assert.Contains(group, browser.Html);
        }
        // The group titles call showsubmenu(n), so the page as served defines it.
        Assert.Contains("onclick=showsubmenu(1)", browser.Html);
        Assert.Contains("function showsubmenu(n)", browser.Html);
    }

    [Fact]
    public async Task ErrorPageShowsItsTitleEncoded()
    {
        var browser = new Browser(signedIn: false);
        // The title holds quotes and an ampersand in URL-encoded form, and the page must write
        // them HTML-encoded.
        await browser.Open("tool/error.aspx?title=%22%E9%A1%B5%E9%9D%A2%E4%B8%8D%E5%AD%98%E5%9C%A8%22%20%26%20more");
        Assert.Contains("&quot;页面不存在&quot; &amp; more", browser.Html);
    }
}
