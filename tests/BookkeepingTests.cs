/*
 * Drives the bookkeeping pages through Browser and checks the HTML that comes back. It covers
 * entering an account line through a chain of dependent drop-downs, the entry form's refusals,
 * editing, voiding from the list, and the count page's date range. Each test makes its own names
 * with Browser.Unique, so its rows can be told apart from rows other runs left behind. A row is
 * found by the id read from its tick box, and its cells are matched as |cell| substrings, which
 * ties each value to one whole cell.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Jxc.Tests.Pages;

namespace Jxc.Tests;

public class BookkeepingTests
{
    [Fact]
    public async Task EntryIsStoredAndShownWithTheNewestTen()
    {
        var browser = new Browser();
        // Fresh names let Contains and OptionValue pick this test's method, company and contact
        // out of lists that other tests also fill.
        string method = Browser.Unique("方式"), company = Browser.Unique("公司"), contact = Browser.Unique("联系人"), summary = Browser.Unique("摘要");
        await AddIncome(browser, "收入", method);
        await Add(browser, "A_client.aspx", company, contact);
        await browser.Open("FK_ADMIN/Web/A_account.aspx?Action=Add");
        // Each drop-down is posted before the next one is read, because the next list is filled
        // from the choice just made: the methods from the kind, the companies from 客户, the
        // contacts from the company. OptionValue turns the shown text into the value to post.
        await browser.Submit(Fields("income_pays", "收入"), "income_pays");
        Assert.Contains(method, browser.Options("income_pays1").Values);
        await browser.Submit(Fields("income_pays1", browser.OptionValue("income_pays1", method), "CS_ID", "客户"), "CS_ID");
        Assert.Contains(company, browser.Options("cs_company").Values);
        await browser.Submit(Fields("cs_company", browser.OptionValue("cs_company", company)), "cs_company");
        Assert.Contains(contact, browser.Options("cs_name").Values);
        await browser.Submit(Fields("cs_name", browser.OptionValue("cs_name", contact), "account_name", summary,
            "account_danjia", "25", "account_shuliang", "4", "account_danwei", "箱", "account_price", "100", "submit_save", "保存"));
        Assert.Contains("alert('账目：[" + summary + "] 登记成功！')", browser.Html);

        // The entries are listed newest first, so the first tick id belongs to the entry just
        // saved.
        string id = browser.TickIds()[0];
        await browser.Open("FK_ADMIN/Web/A_account.aspx?Action=Add");
        // Reopening the add page shows the recent entries under the form; a new entry starts as
        // 未结算, with the current year in its date cell.
        string row = browser.Row(id);
        foreach (string cell in new[] { method, "客户", company, contact, summary, "25", "4", "箱", "100", "未结算" })
        {
            Assert.Contains("|" + cell + "|", row);
        }
        Assert.Contains(DateTime.Now.Year.ToString(), row);
        // The list under the form shows at most ten entries, and it must hold at least the one
        // just added.
        Assert.InRange(browser.TickIds().Count, 1, 10);
    }

    [Fact]
    public async Task EntryRefusesMissingSummaryOrPrice()
    {
        var browser = new Browser();
        await browser.Open("FK_ADMIN/Web/A_account.aspx?Action=Add");
        // Each submit leaves out only one of the two required fields, so each alert is tied to its
        // own field: first the summary, then the price.
        await browser.Submit(Fields("account_name", "", "account_price", "10", "submit_save", "保存"));
        Assert.Contains("alert('请输入摘要');", browser.Html);
        await browser.Submit(Fields("account_name", "摘要", "account_price", "", "submit_save", "保存"));
        Assert.Contains("alert('请输入价格');", browser.Html);
    }

    [Fact]
    public async Task EditChangesTheEntryInPlace()
    {
        var browser = new Browser();
        string company = Browser.Unique("公司"), contact = Browser.Unique("联系人"), summary = Browser.Unique("摘要"), changed = Browser.Unique("改后");
        string id = await NewEntry(browser, "客户", company, contact, summary, "100");
        string method = Browser.Unique("方式");
        await AddIncome(browser, "收入", method);
        // The edit posts every field again, with a new summary and the price 120 in place of 100.
        await Enter(browser, "Edit&Id=" + id, "收入", method, "客户", company, contact, changed, "120");
        Assert.Contains("alert('账目：[" + changed + "] 修改成功！')", browser.Html);

        string list = await browser.Open("FK_ADMIN/Web/A_accout_list.aspx");
        Assert.Contains("|" + changed + "|", browser.Row(id));
        Assert.Contains("|120|", browser.Row(id));
        // The old summary must be gone from the whole list, and the new one must appear only once,
        // so the edit changed the row rather than adding a second one.
        Assert.DoesNotContain(summary, list);
        Assert.Single(Regex.Matches(list, changed));
    }

    [Fact]
    public async Task SupplierEntryNamesTheContact()
    {
        var browser = new Browser();
        string company = Browser.Unique("公司"), contact = Browser.Unique("联系人");
        string id = await NewEntry(browser, "服务商", company, contact, Browser.Unique("摘要"), "80");
        await browser.Open("FK_ADMIN/Web/A_accout_list.aspx");
        // The kind, the company and the contact stand in neighbouring cells, which shows that a
        // supplier entry keeps the contact's name.
        Assert.Contains("|服务商||" + company + "||" + contact + "|", browser.Row(id));
    }

    [Fact]
    public async Task ListVoidsTheTickedEntries()
    {
        var browser = new Browser();
        string kept = await NewEntry(browser, "客户", Browser.Unique("公司"), Browser.Unique("联系人"), Browser.Unique("摘要"), "10");
        string voided = await NewEntry(browser, "客户", Browser.Unique("公司"), Browser.Unique("联系人"), Browser.Unique("摘要"), "20");
        await browser.Open("FK_ADMIN/Web/A_accout_list.aspx");
        Assert.Contains("&page=0'>首页</a>", browser.Html);
        // Posting only an Id, as ticking a box does, voids that entry; the other entry keeps its
        // 未结算 status.
        await browser.Submit(Fields("Id", voided));
        await browser.Open("FK_ADMIN/Web/A_accout_list.aspx");
        Assert.Contains("|己作废|", browser.Row(voided));
        Assert.Contains("|未结算|", browser.Row(kept));
    }

    [Fact]
    public async Task CountKeepsEntriesInsideTheRangeOnly()
    {
        var browser = new Browser();
        string summary = Browser.Unique("摘要");
        string id = await NewEntry(browser, "客户", Browser.Unique("公司"), Browser.Unique("联系人"), summary, "40");
        DateTime today = DateTime.Now.Date, yesterday = today.AddDays(-1);
        await browser.Open("FK_ADMIN/Web/C_count_list.aspx");
        // The start-year list begins at 2020, and the current year is selected by default.
        Assert.Contains("<option value=\"2020\">2020</option>", browser.Html);
        Assert.Contains("<option selected=\"selected\" value=\"" + today.Year + "\">", browser.Html);

        await browser.Submit(Fields("Button1", "全部"));
        Assert.Contains("<td>" + summary + "</td>", browser.Html);
        // Other entries also count toward the total, so it is only checked to be at least this
        // entry's 40; the pattern allows a sign and decimals.
        string total = Regex.Match(browser.Html, "<td>总计</td>\\s*<td>(-?[\\d.]+)元</td>").Groups[1].Value;
        Assert.True(decimal.Parse(total, CultureInfo.InvariantCulture) >= 40, total);

        // An unsettled income entry: in 未结算收入, not in 支出.
        await browser.Submit(Fields("count", "count3"), "count3");
        Assert.Contains("<td>" + summary + "</td>", browser.Html);
        await browser.Submit(Fields("count", "count2"), "count2");
        Assert.DoesNotContain("<td>" + summary + "</td>", browser.Html);

        // The entry is dated today, after a range that ends yesterday.
        await browser.Submit(Fields("YList1", "2020", "YList2", "1", "YList3", "1",
            "ZList1", yesterday.Year.ToString(), "ZList2", yesterday.Month.ToString(), "ZList3", yesterday.Day.ToString(), "Button1", "全部"));
        Assert.Contains("<td>总计</td>", browser.Html);
        Assert.DoesNotContain("<td>" + summary + "</td>", browser.Html);

        // A day that the month lacks counts as the month's last day.
        await browser.Submit(Fields("YList1", "2020", "YList2", "2", "YList3", "30",
            "ZList1", today.Year.ToString(), "ZList2", "2", "ZList3", "30", "Button1", "全部"));
        // Only a rendered 总计 is checked, which shows that the page answered the 30 February dates
        // instead of failing.
        Assert.Contains("<td>总计</td>", browser.Html);
    }
}
