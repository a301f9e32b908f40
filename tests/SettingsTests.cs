/*
 * Checks the settings pages: the ten site constants on Z_Config, the password change and its
 * effect on sign-in, the menu editor, the supplier and client contact lists, and the income
 * methods. Each test posts a form through Browser, asserts on the alert script or HTML that comes
 * back, and then reopens a list or form to confirm what was stored. ContactsJob runs one scenario
 * against both contact pages, and MenuId reads a menu row's id out of the list HTML.
 * NewPasswordSignsIn changes the shared Browser.Password, and other tests read that field as the
 * current old password.
 */
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Jxc.Tests.Pages;

namespace Jxc.Tests;

public class SettingsTests
{
    [Fact]
    public async Task ConfigShowsAndSavesTenFields()
    {
        var browser = new Browser();
        await browser.Open("FK_ADMIN/Web/Z_Config.aspx");
        // Fields returns a dictionary, so the ten Const_ values can be added to it after the save
        // button.
        var fields = Fields("Const_save", "保存");
        for (int i = 0; i < 10; i++)
        {
            Assert.Contains("name=\"Const_" + i + "\"", browser.Html);
            fields["Const_" + i] = Browser.Unique("字段" + i);
        }
        await browser.Submit(fields);
        Assert.Contains("alert('修改成功')", browser.Html);
        await browser.Open("FK_ADMIN/Web/Z_Config.aspx");
        for (int i = 0; i < 10; i++)
        {
            // The value must come right before the matching name attribute. Each field gets its
            // own unique value, so a value saved into the wrong field fails the check.
            Assert.Contains("value=\"" + fields["Const_" + i] + "\" name=\"Const_" + i + "\"", browser.Html);
        }
    }

    [Fact]
    public async Task ConfigRefusesEmptyCompanyName()
    {
        var browser = new Browser();
        await browser.Open("FK_ADMIN/Web/Z_Config.aspx");
        // Only Const_0 is sent, and it is empty; the page refuses it and goes back.
        await browser.Submit(Fields("Const_0", "", "Const_save", "保存"));
        Assert.Contains("alert('请输入网站（单位）名称！');history.go(-1);", browser.Html);
    }

    [Fact]
    public async Task NewPasswordSignsIn()
    {
        var browser = new Browser();
        string password = Browser.Unique("pass");
        await browser.Open("FK_ADMIN/Web/A_Pass.aspx");
        // The old password comes from Browser.Password, and the new one is sent twice: as the
        // password and as its confirmation.
        await browser.Submit(Fields("YPass", Browser.Password, "EPass", password, "EPasstoo", password, "Const_save", "保存"));
        Assert.Contains("alert('密码修改成功！')", browser.Html);
        // Browser.Password is updated at once, because the fresh Browser below, and any later
        // test, signs in with whatever this field holds.
        Browser.Password = password;

        Assert.Contains("账\u3000号：admin", await new Browser().Open("FK_ADMIN/Left.aspx"));
        await browser.Open("FK_ADMIN/Left.aspx");
        // The browser that signed in before the change no longer counts as signed in, so it is
        // redirected to the login page.
        Assert.Equal("/FK_ADMIN/Login.aspx", browser.Location);
    }

    [Fact]
    public async Task PasswordChangeRefusesWrongOldPasswordAndOtherConfirmation()
    {
        var browser = new Browser();
        await browser.Open("FK_ADMIN/Web/A_Pass.aspx");
        // Three refusals, each from a freshly opened form: a wrong old password, a confirmation
        // that differs from the new password, and an empty new password that falls under the
        // six-character minimum.
        await browser.Submit(Fields("YPass", "wrong-password", "EPass", "newpass1", "EPasstoo", "newpass1", "Const_save", "保存"));
        Assert.Contains("alert('对不起， 原密码不正确！');history.go(-1);", browser.Html);

        await browser.Open("FK_ADMIN/Web/A_Pass.aspx");
        await browser.Submit(Fields("YPass", Browser.Password, "EPass", "newpass1", "EPasstoo", "newpass2", "Const_save", "保存"));
        Assert.Contains("alert('对不起，确认密码和原密码不一致，请重新输入！');history.go(-1);", browser.Html);

        await browser.Open("FK_ADMIN/Web/A_Pass.aspx");
        await browser.Submit(Fields("YPass", Browser.Password, "EPass", "", "EPasstoo", "", "Const_save", "保存"));
        Assert.Contains("alert('对不起，密码不能少于6个字符，请重新输入！');history.go(-1);", browser.Html);
        // A new Browser still signs in with Browser.Password, so none of the three refused posts
        // changed the password.
        Assert.Contains("账\u3000号：admin", await new Browser().Open("FK_ADMIN/Left.aspx"));
    }

    // The id of the menu entry called name on the menu list.
    private static string MenuId(string html, string name)
    {
        // The lazy .*? stops at the first Edit link after the name cell, which is that row's own
        // link. If the name is not on the page, the match fails and Value is empty.
        return Regex.Match(html, "<td>" + name + "</td>.*?Action=Edit&Id=(\\d+)").Groups[1].Value;
    }

    [Fact]
    public async Task MenuEntriesAddSubEditToggleMoveDelete()
    {
        var browser = new Browser();
        string first = Browser.Unique("菜单"), second = Browser.Unique("菜单"), sub = Browser.Unique("子菜单"), renamed = Browser.Unique("改名");
        foreach (string name in new[] { first, second })
        {
            await browser.Open("FK_ADMIN/Web/A_Class.aspx?Action=Add");
            // The URL is built from the name. Only the escaped URL below is checked in the list.
            await browser.Submit(Fields("Menu_Name", name, "Menu_Url", "Web/" + name + ".aspx", "submit_save", "保存"));
            Assert.Contains("菜单：[" + name + "] 添加成功！", browser.Html);
        }
        string list = await browser.Open("FK_ADMIN/Web/A_Class_list.aspx");
        string firstId = MenuId(list, first), secondId = MenuId(list, second);

        // Add_D with a parent's id opens a form for a sub-entry of that parent; the form shows the
        // parent's name.
        await browser.Open("FK_ADMIN/Web/A_Class.aspx?Action=Add_D&Id=" + firstId);
        Assert.Contains("value=\"" + first + "\"", browser.Html);
        await browser.Submit(Fields("Menu_Name", sub, "Menu_Url", "Web/sub.aspx", "submit_save", "保存"));
        Assert.Contains("菜单：[" + sub + "] 添加成功！", browser.Html);
        list = await browser.Open("FK_ADMIN/Web/A_Class_list.aspx");
        // The sub-entry's row follows its parent's row; the parent is marked 一级菜单 and the
        // sub-entry 二级菜单.
        Assert.Matches("<td>" + first + "</td>.*?一级菜单.*?<tr class=\"list_tdX\" align=\"center\"><td>" + sub + "</td>.*?二级菜单", list);

        // A second sub-entry goes after the first one, and its up link puts it before.
        string sub2 = Browser.Unique("子菜单");
        await browser.Open("FK_ADMIN/Web/A_Class.aspx?Action=Add_D&Id=" + firstId);
        await browser.Submit(Fields("Menu_Name", sub2, "Menu_Url", "Web/sub.aspx?a=1&b=2", "submit_save", "保存"));
        list = await browser.Open("FK_ADMIN/Web/A_Class_list.aspx");
        // The & in the stored URL is written as &amp; in the list.
        Assert.Contains("<td>Web/sub.aspx?a=1&amp;b=2</td>", list);
        // The up link's S value is taken from the list as written rather than built, and following
        // the link returns the list again.
        list = await browser.Open("FK_ADMIN/Web/" + Regex.Match(list, "A_Class_list.aspx\\?Action=up&Id=" + MenuId(list, sub2) + "&S=\\d+").Value);
        Assert.True(list.IndexOf("<td>" + sub2 + "</td>") < list.IndexOf("<td>" + sub + "</td>"));

        // Saving a sub-entry's form keeps its parent and its 属性.
        string subId = MenuId(list, sub);
        // Pass=1 makes the row's link offer Pass=0. The edit then posts only the name, and the
        // list must still show the entry under its parent as 二级菜单 with that same link.
        await browser.Open("FK_ADMIN/Web/A_Class_list.aspx?Action=Flag&Id=" + subId + "&Pass=1");
        await browser.Open("FK_ADMIN/Web/A_Class.aspx?Action=Edit&Id=" + subId);
        await browser.Submit(Fields("Menu_Name", sub, "submit_save", "保存"));
        Assert.Matches("<td>" + sub + "</td>.*?二级菜单.*?Action=Flag&Id=" + subId + "&Pass=0>", await browser.Open("FK_ADMIN/Web/A_Class_list.aspx"));

        await browser.Open("FK_ADMIN/Web/A_Class.aspx?Action=Edit&Id=" + secondId);
        Assert.Contains("value=\"" + second + "\"", browser.Html);
        await browser.Submit(Fields("Menu_Name", renamed, "submit_save", "保存"));
        Assert.Contains("菜单：[" + renamed + "] 更新成功！", browser.Html);

        // 审核 is on when added; the link turns it off.
        await browser.Open("FK_ADMIN/Web/A_Class_list.aspx?Action=Flag&Id=" + firstId + "&Pass=1");
        Assert.Contains("Action=Flag&Id=" + firstId + "&Pass=0><FONT COLOR=ff0000>审核</FONT>", browser.Html);

        list = await browser.Open("FK_ADMIN/Web/A_Class_list.aspx");
        // Entries are listed in the order they were added, so first stands before the renamed
        // second entry until second's up link is followed.
        Assert.True(list.IndexOf("<td>" + first + "</td>") < list.IndexOf("<td>" + renamed + "</td>"));
        string up = Regex.Match(list, "A_Class_list.aspx\\?Action=up&Id=" + secondId + "&S=\\d+").Value;
        list = await browser.Open("FK_ADMIN/Web/" + up);
        Assert.True(list.IndexOf("<td>" + renamed + "</td>") < list.IndexOf("<td>" + first + "</td>"));

        // Deleting by link names the deleted id in the alert, and the renamed entry must be gone
        // from the list.
        await browser.Open("FK_ADMIN/Web/A_Class_list.aspx?Action=Del&Id=" + secondId);
        Assert.Contains("alert('删除 ID:[" + secondId + "] 信息成功！')", browser.Html);
        Assert.DoesNotContain(renamed, await browser.Open("FK_ADMIN/Web/A_Class_list.aspx"));
    }

    [Fact]
    public async Task MenuEntryRefusesEmptyNameAndUnknownAction()
    {
        var browser = new Browser();
        await browser.Open("FK_ADMIN/Web/A_Class.aspx?Action=Add");
        await browser.Submit(Fields("Menu_Name", "", "Menu_Url", "Web/x.aspx", "submit_save", "保存"));
        Assert.Contains("alert('请输入菜单名称！');history.go(-1);", browser.Html);

        await browser.Open("FK_ADMIN/Web/A_Class.aspx?Action=Show");
        // An unknown Action is answered with a 302 redirect to the error page, with the title
        // passed in the query.
        Assert.Equal(HttpStatusCode.Found, browser.Response.StatusCode);
        Assert.StartsWith("/tool/error.aspx?title=", browser.Location);
    }

    // Adds sixteen, so that the list has a second page, then edits one, deletes one by its link and
    // two by their ticks.
    private static async Task ContactsJob(string form, string listPage)
    {
        var browser = new Browser();
        string company = Browser.Unique("公司");
        var contacts = new string[16];
        for (int i = 0; i < contacts.Length; i++)
        {
            contacts[i] = Browser.Unique("联系人");
            await Add(browser, form, company, contacts[i]);
        }
        string list = await browser.Open("FK_ADMIN/Web/" + listPage);
        var ids = browser.TickIds();
        // The first page holds 15 tick boxes, and adding sixteen contacts makes sure a page 1
        // exists. The total also counts contacts left by other runs, and the test expects page 1
        // to hold the rest: total minus 15.
        Assert.Equal(15, ids.Count);
        Assert.Contains("&page=1'>后一页</a>", list);
        int total = int.Parse(Regex.Match(list, "共(\\d+)条记录").Groups[1].Value);
        list = await browser.Open("FK_ADMIN/Web/" + listPage + "?&page=1");
        Assert.Equal(total - 15, browser.TickIds().Count);
        Assert.Contains(contacts[15], list);
        ids.AddRange(browser.TickIds());
        // The ids run in list order across both pages, and the edit form below shows contacts[15]
        // for the last one, so the list runs oldest first.
        string last = ids[^1], before = ids[^2], third = ids[^3];

        await browser.Open("FK_ADMIN/Web/" + form + "?Action=Edit&Id=" + last);
        Assert.Contains("value=\"" + contacts[15] + "\"", browser.Html);
        string renamed = Browser.Unique("改名");
        // On both contact forms, Const_0 is the contact's name, as the refusal test below also
        // shows.
        await browser.Submit(Fields("Const_0", renamed, "Const_save", "保存"));
        Assert.Contains("[" + renamed + "] 更新成功！", browser.Html);
        Assert.Contains(renamed, await browser.Open("FK_ADMIN/Web/" + listPage + "?&page=1"));

        await browser.Open("FK_ADMIN/Web/" + listPage + "?Action=Del&Id=" + last);
        Assert.Contains("alert('删除 ID:[" + last + "] 信息成功！')", browser.Html);
        await browser.Open("FK_ADMIN/Web/" + listPage + "?&page=1");
        // The ticked delete posts the two ids joined by a comma, as ticked boxes of the same name
        // are sent.
        await browser.Submit(Fields("Id", before + "," + third));
        Assert.Contains("alert('删除成功！')", browser.Html);
        list = await browser.Open("FK_ADMIN/Web/" + listPage + "?&page=0");
        // One contact deleted by link and two by ticks leave the record count three lower than
        // before.
        Assert.Contains("共" + (total - 3) + "条记录", list);
        Assert.DoesNotContain(renamed, list);
    }

    [Fact]
    public Task SuppliersAddEditPageAndDelete() => ContactsJob("A_sever.aspx", "A_sever_list.aspx");

    [Fact]
    public Task ClientsAddEditPageAndDelete() => ContactsJob("A_client.aspx", "A_client_list.aspx");

    [Fact]
    public async Task SupplierAndClientRefuseMissingContactName()
    {
        var browser = new Browser();
        foreach (string form in new[] { "A_sever.aspx", "A_client.aspx" })
        {
            await browser.Open("FK_ADMIN/Web/" + form + "?Action=Add");
            // Only the contact name is empty; the company and the web address are filled, so the
            // alert comes from that one field.
            await browser.Submit(Fields("Const_0", "", "Const_1", "公司", "Const_2", "http://example.com/", "Const_save", "保存"));
            Assert.Contains("alert('请输入联系人名称！');history.go(-1);", browser.Html);
        }
    }

    [Fact]
    public async Task IncomeMethodsAddEditListDelete()
    {
        var browser = new Browser();
        string name = Browser.Unique("方式"), renamed = Browser.Unique("改名");
        await AddIncome(browser, "支出", name);
        string list = await browser.Open("FK_ADMIN/Web/A_income_list.aspx");
        // The id is read from the list row that shows the kind 支出 next to this test's unique name.
        string id = Regex.Match(list, "<td>(\\d+)</td><td>支出</td><td>" + name + "</td>").Groups[1].Value;

        await browser.Open("FK_ADMIN/Web/A_income.aspx?Action=Edit&Id=" + id);
        // The edit form preselects the stored kind, and the save below posts only a new name.
        Assert.Contains("<option selected=\"selected\" value=\"支出\">", browser.Html);
        await browser.Submit(Fields("income_pay_name", renamed, "submit_save", "保存"));
        Assert.Contains("收支方式：[" + renamed + "] 更新成功！", browser.Html);
        Assert.Contains("<td>" + id + "</td><td>支出</td><td>" + renamed + "</td>", await browser.Open("FK_ADMIN/Web/A_income_list.aspx"));

        await browser.Open("FK_ADMIN/Web/A_income_list.aspx?Action=Del&Id=" + id);
        Assert.Contains("alert('删除 ID:[" + id + "] 信息成功！')", browser.Html);
        // The delete link answers with the list itself, and the renamed method must already be
        // gone from it.
        Assert.DoesNotContain(renamed, browser.Html);
    }

    [Fact]
    public async Task IncomeMethodRefusesMissingName()
    {
        var browser = new Browser();
        await browser.Open("FK_ADMIN/Web/A_income.aspx?Action=Add");
        await browser.Submit(Fields("income_pay_name", "", "income_pay_text", "说明", "submit_save", "保存"));
        Assert.Contains("alert('请输入收支方式！');history.go(-1);", browser.Html);
    }
}
