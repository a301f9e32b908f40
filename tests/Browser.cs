using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jxc.Tests;

// A browser on the site that the test command serves (JXC_URL): it keeps cookies, does not follow
// redirects, and posts a page's form back as a browser would, hidden fields included.
public sealed class Browser
{
    public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("JXC_URL") ?? "http://localhost:8081/");

    // The admin's password as the site has it now; the password test changes it.
    public static string Password = "admin";

    public readonly CookieContainer Cookies = new CookieContainer();
    private readonly HttpClient http;
    public Uri Url;
    public string Html;
    public HttpResponseMessage Response;

    public Browser(bool signedIn = true)
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false });
        if (signedIn)
        {
            SignIn(Password);
        }
    }

    public static string Md5(string text)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
    }

    // The cookie that Login.aspx gives the admin: the MD5 of the stored MD5 of the password.
    public void SignIn(string password)
    {
        Cookies.Add(new Cookie("YHMM", "YongHu=admin&MiMa=" + Md5(Md5(password)), "/", Root.Host));
    }

    public string Location => Response.Headers.Location?.OriginalString;

    public async Task<string> Open(string path)
    {
        return await Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Root, path)));
    }

    // Posts the current page's form: its hidden fields, text boxes, chosen list items and checked
    // radio buttons, then the given fields; target names the list or radio button that posts back.
    public async Task<string> Submit(IDictionary<string, string> fields, string target = null)
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input ([^>]*)>"))
        {
            string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
            bool isChecked = input.Value.Contains("checked=\"checked\"");
            if (name != null && (type == "hidden" || type == "text" || type == "password" || (type == "radio" && isChecked)))
            {
                form[name] = Attribute(input.Value, "value") ?? "";
            }
        }
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
        {
            Match chosen = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            if (!chosen.Success)
            {
                chosen = Regex.Match(select.Value, "<option value=\"([^\"]*)\"");
            }
            if (chosen.Success)
            {
                form[select.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[1].Value);
            }
        }
        foreach (var field in fields)
        {
            form[field.Key] = field.Value;
        }
        if (target != null)
        {
            form["__EVENTTARGET"] = target;
        }
        return await Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(form) });
    }

    private async Task<string> Send(HttpRequestMessage request)
    {
        Response = await http.SendAsync(request);
        Url = request.RequestUri;
        Html = await Response.Content.ReadAsStringAsync();
        return Html;
    }

    private static string Attribute(string tag, string name)
    {
        Match value = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
        return value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : null;
    }

    // The options of a list on the current page, as value → text.
    public Dictionary<string, string> Options(string list)
    {
        var options = new Dictionary<string, string>();
        Match select = Regex.Match(Html, "<select name=\"" + list + "\".*?</select>", RegexOptions.Singleline);
        foreach (Match option in Regex.Matches(select.Value, "value=\"([^\"]*)\">([^<]*)<"))
        {
            options[WebUtility.HtmlDecode(option.Groups[1].Value)] = WebUtility.HtmlDecode(option.Groups[2].Value);
        }
        return options;
    }

    public string OptionValue(string list, string text)
    {
        foreach (var option in Options(list))
        {
            if (option.Value == text)
            {
                return option.Key;
            }
        }
        throw new Xunit.Sdk.XunitException("no option " + text + " in " + list + ": " + Html);
    }

    // Each line of the ids that a list page ticks (<INPUT … NAME=Id VALUE=n>), in page order.
    public List<string> TickIds()
    {
        var ids = new List<string>();
        foreach (Match id in Regex.Matches(Html, "NAME=Id VALUE=\"?(\\d+)"))
        {
            ids.Add(id.Groups[1].Value);
        }
        return ids;
    }

    // The cells of entry id's row on the current list page, each tag turned into "|".
    public string Row(string id)
    {
        Match row = Regex.Match(Html, "<td[^>]*>" + id + "<INPUT TYPE=checkbox  NAME=Id VALUE=\"?" + id + "\"?>.*?</tr>", RegexOptions.Singleline);
        Assert.True(row.Success, "no entry " + id);
        return Regex.Replace(row.Value, "<[^>]*>", "|");
    }

    public static string Unique(string prefix)
    {
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }
}
