using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace Jxc.Tests;

// Steps that several tests take through the pages, as the admin would in a browser.
public static class Pages
{
    public static Dictionary<string, string> Fields(params string[] pairs)
    {
        var fields = new Dictionary<string, string>();
        for (int i = 0; i < pairs.Length; i += 2)
        {
            fields[pairs[i]] = pairs[i + 1];
        }
        return fields;
    }

    // A client (A_client.aspx) or supplier (A_sever.aspx) with this contact and company.
    public static async Task Add(Browser browser, string form, string company, string contact)
    {
        await browser.Open("FK_ADMIN/Web/" + form + "?Action=Add");
        await browser.Submit(Fields("Const_0", contact, "Const_1", company, "Const_2", "http://example.com/", "Const_save", "保存"));
        Assert.Contains("[" + contact + "] 添加成功！", browser.Html);
    }

    public static async Task AddIncome(Browser browser, string pay, string name)
    {
        await browser.Open("FK_ADMIN/Web/A_income.aspx?Action=Add");
        await browser.Submit(Fields("income_pay", pay, "income_pay_name", name, "income_pay_text", "说明", "submit_save", "保存"));
        Assert.Contains("[" + name + "] 添加成功！", browser.Html);
    }

    // Fills A_account.aspx as the lists lead (收入/支出, method, 客户/服务商, company, name) and saves;
    // action is "Add" or "Edit&Id=n". Returns the page after saving.
    public static async Task<string> Enter(Browser browser, string action, string pay, string method, string kind, string company, string contact, string summary, string price)
    {
        await browser.Open("FK_ADMIN/Web/A_account.aspx?Action=" + action);
        await browser.Submit(Fields("income_pays", pay), "income_pays");
        await browser.Submit(Fields("income_pays1", browser.OptionValue("income_pays1", method), "CS_ID", kind), "CS_ID");
        await browser.Submit(Fields("cs_company", browser.OptionValue("cs_company", company)), "cs_company");
        return await browser.Submit(Fields("cs_name", browser.OptionValue("cs_name", contact), "account_name", summary,
            "account_danjia", price, "account_shuliang", "1", "account_danwei", "件", "account_price", price, "submit_save", "保存"));
    }

    // An entry for a new client or supplier with a new method; returns its id, the newest on the page.
    public static async Task<string> NewEntry(Browser browser, string kind, string company, string contact, string summary, string price)
    {
        string method = Browser.Unique("方式");
        await AddIncome(browser, "收入", method);
        await Add(browser, kind == "客户" ? "A_client.aspx" : "A_sever.aspx", company, contact);
        await Enter(browser, "Add", "收入", method, kind, company, contact, summary, price);
        Assert.Contains("[" + summary + "] 登记成功！", browser.Html);
        return browser.TickIds()[0];
    }
}
