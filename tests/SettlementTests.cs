/*
 * Tests the settlement pages, the bill list and the printed bill. Choose selects a company and
 * then a contact on pages whose contact list depends on the chosen company. SettleJob runs the
 * same settle scenario on the client page and on the supplier page. Prices and Total read figures
 * back out of the HTML, so that the long-list test can check that the prices on all pages add up
 * to the 总计 shown on each page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Jxc.Tests.Pages;

namespace Jxc.Tests;

public class SettlementTests
{
    // Chooses the company and the contact on a settlement or bill page.
    private static async Task Choose(Browser browser, string page, string company, string contact)
    {
        await browser.Open("FK_ADMIN/Web/" + page);
        // The company is posted first, so that cs_name holds that company's contacts before
        // OptionValue looks the contact up.
        await browser.Submit(Fields("cs_company", browser.OptionValue("cs_company", company)), "cs_company");
        await browser.Submit(Fields("cs_name", browser.OptionValue("cs_name", contact)), "");
    }

    // Lists the contact's unsettled entries with the page's radio button, settles one of them and
    // finds it among the settled ones, with the time it was settled.
    private static async Task SettleJob(string page, string kind)
    {
        var browser = new Browser();
        string company = Browser.Unique("公司"), contact = Browser.Unique("联系人");
        // Two entries of 30 and 50 for one contact. They are listed newest first, so open comes
        // before settled, and the listed total is 80.
        string settled = await NewEntry(browser, kind, company, contact, Browser.Unique("摘要"), "30");
        string open = await NewEntry(browser, kind, company, contact, Browser.Unique("摘要"), "50");

        await Choose(browser, page, company, contact);
        // RadioButton1 lists this contact's unsettled entries.
        await browser.Submit(Fields("status", "RadioButton1"), "RadioButton1");
        Assert.Equal(new[] { open, settled }, browser.TickIds());
        Assert.Contains("<td>80元</td>", browser.Html);

        // A ticked entry is settled by the settle button alone.
        await browser.Submit(Fields("Id", open, "Button1", "全部"));
        // Both entries are still listed after a ticked 全部, so only the settle button changes the
        // status.
        Assert.Equal(new[] { open, settled }, browser.TickIds());
        // Button2 settles only the id that is posted, here the 30 entry.
        await browser.Submit(Fields("Id", settled, "Button2", "结算选中"));
        // The settlement time stands before the status.
        Assert.Contains(DateTime.Now.Year.ToString(), Regex.Match(browser.Row(settled), "\\|([^|]*)\\|\\|\\|己结算\\|").Groups[1].Value);

        await Choose(browser, page, company, contact);
        await browser.Submit(Fields("status", "RadioButton2"), "RadioButton2");
        // RadioButton2 lists only the settled entries.
        Assert.Equal(new[] { settled }, browser.TickIds());
        await browser.Submit(Fields("Button1", "全部"));
        // 全部 without a radio choice lists both entries again, each with its own status.
        Assert.Contains("|未结算|", browser.Row(open));
        Assert.Contains("|己结算|", browser.Row(settled));
    }

    [Fact]
    public Task ClientEntriesAreSettled() => SettleJob("B_accout_list.aspx", "客户");

    [Fact]
    public Task SupplierEntriesAreSettled() => SettleJob("B_account_list.aspx", "服务商");

    [Fact]
    public async Task BillListRefusesWithoutClient()
    {
        var browser = new Browser();
        await browser.Open("FK_ADMIN/Web/B_accouts_list.aspx");
        await browser.Submit(Fields("Button1", "全部"));
        // Asking for the list before any client is chosen is refused with an alert.
        Assert.Contains("alert('请先选择客户');", browser.Html);

        // Back to 无 after a company: the name list still holds 无.
        string company = Browser.Unique("公司");
        await Add(browser, "A_client.aspx", company, Browser.Unique("联系人"));
        await browser.Open("FK_ADMIN/Web/B_accouts_list.aspx");
        await browser.Submit(Fields("cs_company", browser.OptionValue("cs_company", company)), "cs_company");
        // Posting company 0 goes back to 无; the refusal below shows that the contact list left
        // over from the company does not count as a choice.
        await browser.Submit(Fields("cs_company", "0"), "cs_company");
        await browser.Submit(Fields("Button1", "全部"));
        Assert.Contains("alert('请先选择客户');", browser.Html);
    }

    [Fact]
    public async Task BillListSendsTheTickedEntriesToPrint()
    {
        var browser = new Browser();
        string company = Browser.Unique("公司"), contact = Browser.Unique("联系人");
        string first = await NewEntry(browser, "客户", company, contact, Browser.Unique("摘要"), "300");
        string second = await NewEntry(browser, "客户", company, contact, Browser.Unique("摘要"), "700");
        await Choose(browser, "B_accouts_list.aspx", company, contact);
        await browser.Submit(Fields("Button1", "全部"));
        // Newest first again, and the listed total is 300 + 700 = 1000.
        Assert.Equal(new[] { second, first }, browser.TickIds());
        Assert.Contains("<td>1000元</td>", browser.Html);

        await browser.Submit(Fields("Id", first + "," + second));
        Assert.Equal(HttpStatusCode.Found, browser.Response.StatusCode);
        // Posting the ticked ids redirects to the print page, with the ids in the order they were
        // posted.
        Assert.Equal("/FK_ADMIN/Web/B_Print.aspx?printid=" + first + "," + second, browser.Location);
    }

    [Fact]
    public async Task BillAddsUpItsLinesInFiguresAndCapitals()
    {
        var browser = new Browser();
        string company = Browser.Unique("公司"), contact = Browser.Unique("联系人");
        string first = await NewEntry(browser, "客户", company, contact, "甲货", "300");
        string second = await NewEntry(browser, "客户", company, contact, "乙货", "700");
        await browser.Open("FK_ADMIN/Web/Z_Config.aspx");
        // The bill checks below show where these four constants go: Const_0 is the seller, Const_3
        // the address, Const_6 the phone and Const_9 the person who made the bill.
        await browser.Submit(Fields("Const_0", "卖方公司", "Const_3", "卖方地址", "Const_6", "010-1234", "Const_9", "制单员", "Const_save", "保存"));

        string bill = await browser.Open("FK_ADMIN/Web/B_Print.aspx?printid=" + first + "," + second);
        Assert.Contains("购货单位：" + company, bill);
        Assert.Contains("联系人：" + contact, bill);
        Assert.Matches("<td width=100>1</td><td width=100>[^<]+</td><td width=300>甲货</td><td width=100 >300元</td>", bill);
        Assert.Matches("<td width=100>2</td><td width=100>[^<]+</td><td width=300>乙货</td><td width=100 >700元</td>", bill);
        // Exactly three rows on the bill start with an empty first cell.
        Assert.Equal(3, Regex.Matches(bill, "<tr><td width=100></td>").Count);
        // Traced: 300 + 700 = 1000, written as 壹仟元 next to the figure 1000元.
        Assert.Contains("商品总价大写：壹仟元</td><td width=100 >1000元</td>", bill);
        Assert.Contains("销货单位：卖方公司", bill);
        Assert.Contains("制单人：制单员", bill);
        Assert.Contains("联系地址：卖方地址", bill);
        Assert.Contains("联系电话：010-1234", bill);

        // A zero place inside the total is written as 零, and 角 follows 元.
        string third = await NewEntry(browser, "客户", company, contact, "丙货", "1.5");
        bill = await browser.Open("FK_ADMIN/Web/B_Print.aspx?printid=" + first + "," + second + "," + third);
        // Traced: 1000 + 1.5 = 1001.5. The hundreds and tens are zero and share one 零 before 壹元,
        // and the .5 becomes 伍角.
        Assert.Contains("商品总价大写：壹仟零壹元伍角</td><td width=100 >1001.5元</td>", bill);
    }

    // The prices of the entries on a count page.
    private static decimal[] Prices(string html) => Regex.Matches(html, "<tr class=\"list_tdD\">\\s*<td>\\d+</td>(?:\\s*<td>[^<]*</td>){5}\\s*<td>([^<]*)</td>")
        .Select(price => decimal.Parse(price.Groups[1].Value, CultureInfo.InvariantCulture)).ToArray();

    // The 总计 of a count or settlement page.
    private static decimal Total(string html) => decimal.Parse(Regex.Match(html, "<td>总计</td>\\s*<td>(-?[\\d.]+)元</td>").Groups[1].Value, CultureInfo.InvariantCulture);

    // More than 60 entries: each list's pager link shows the next page of the same list, and 总计
    // adds up the whole list, cents included.
    [Fact]
    public async Task LongListsPageOnWithTheWholeTotal()
    {
        var browser = new Browser();
        string company = Browser.Unique("公司"), contact = Browser.Unique("联系人");
        // The first entry picks the company and contact. The loop then posts the same add form 60
        // more times with only a new summary and price, so that contact has 61 entries of 0.5,
        // worth 30.5 in total.
        await NewEntry(browser, "客户", company, contact, Browser.Unique("摘要"), "0.5");
        for (int i = 0; i < 60; i++)
        {
            await browser.Submit(Fields("account_name", Browser.Unique("摘要"), "account_price", "0.5", "submit_save", "保存"));
        }
        foreach (string page in new[] { "B_accouts_list.aspx", "B_accout_list.aspx" })
        {
            await Choose(browser, page, company, contact);
            await browser.Submit(Fields("Button1", "全部"));
            // A page lists 60 entries, so 61 leave one entry for page 1; both pages must show the
            // total for all 61.
            Assert.Equal(60, browser.TickIds().Count);
            Assert.Equal(30.5m, Total(browser.Html));
            // The pager link is relative, so it is resolved against the current page's Url.
            await browser.Open(new Uri(browser.Url, Regex.Match(browser.Html, "href ='([^']*&page=1)'").Groups[1].Value).ToString());
            Assert.Single(browser.TickIds());
            Assert.Equal(30.5m, Total(browser.Html));
        }

        await browser.Open("FK_ADMIN/Web/C_count_list.aspx");
        await browser.Submit(Fields("YList1", "2020", "YList2", "1", "YList3", "1", "Button1", "全部"));
        int count = int.Parse(Regex.Match(browser.Html, "共(\\d+)条记录").Groups[1].Value);
        var prices = new List<decimal>(Prices(browser.Html));
        decimal total = Total(browser.Html);
        // A page is fetched while the entries before it fall short of the count; for a count of
        // 130 that means pages 1 and 2.
        for (int page = 1; page * 60 < count; page++)
        {
            await browser.Open(new Uri(browser.Url, Regex.Match(browser.Html, "href ='([^']*&page=" + page + ")'").Groups[1].Value).ToString());
            Assert.Equal(total, Total(browser.Html));
            prices.AddRange(Prices(browser.Html));
        }
        // Every counted row is read exactly once, and the sum of their prices equals the 总计 that
        // each page shows.
        Assert.Equal(count, prices.Count);
        Assert.Equal(prices.Sum(), total);
    }
}
