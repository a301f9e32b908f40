/*
 * Runs the add and edit form for records in the jxc_income_pay table, behind a login check.
 * Page_Load reads the Action query value: "Add" leaves the form empty, and "Edit" fills it from
 * the row with the given Id. On submit, submit_save_Click reads Action again and calls Add or
 * Edit. Both validate the two text boxes, build the same three column/value pairs, report the
 * outcome with a script alert, and go to A_income_list.aspx on success.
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

public partial class web_A_income : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie cookie = new Cookie();
        // An empty result from cookie.YongHu() sends the visitor to the login page before any form
        // logic runs.
        if (cookie.YongHu() == "")
        {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }
        // The form is filled only on the first request, so a postback keeps what the user typed
        // instead of reloading the stored values.
        if (!this.Page.IsPostBack)
        {
            if (Request.QueryString["Action"] == "Add")
            {
                return;
            }
            else if (Request.QueryString["Action"] == "Edit")
            {
                SQL_Data SQL = new SQL_Data();
                int Id;
                // A missing or non-numeric Id leaves Id at 0, so the query below still gets a
                // plain integer.
                int.TryParse(Request.QueryString["Id"], out Id);
                DataTable Dt = SQL.ReadTable("select * from jxc_income_pay where income_id=" + Id);
                // An Id that matches no record gets the error page.
                if (Dt.Rows.Count == 0)
                {
                    // Redirect ends the response by default, so the row reads below are not
                    // reached when no row matched.
                    Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
                }
                this.income_pay_name.Text = Dt.Rows[0]["income_pay_name"].ToString();
                this.income_pay_text.Text = Dt.Rows[0]["income_pay_text"].ToString();
                // The dropdown item is matched by its display text, because Add and Edit store
                // SelectedItem.Text rather than the item value.
                for (int i = 0; i < income_pay.Items.Count; i++)
                {
                    if (income_pay.Items[i].Text == Dt.Rows[0]["income_pay"].ToString())
                    {
                        this.income_pay.Items[i].Selected = true;
                    }
                }
                return;
            }
            else
            {
                // Any Action other than Add or Edit, including none, gets the error page.
                Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
            }
        }
    }
    protected void submit_save_Click(object sender, EventArgs e)
    {
        // The Action from the page's own URL is still present on postback, so the same value picks
        // the save path.
        if (Request.QueryString["Action"] == "Add")
        {
            Add();
        }
        else if (Request.QueryString["Action"] == "Edit")
        {
            Edit();
        }
        else
        {
            Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
        }
    }
    public void Add()
    {
        SQL_Data SQL = new SQL_Data();
        String Message = "";
        Boolean Flag = false;
        // The name is checked before the second field, so only the first empty field is reported.
        if (this.income_pay_name.Text == "")
        {
            Message = "请输入收支方式！";
            Flag = true;
        }
        else if (this.income_pay_text.Text == "")
        {
            Message = "请输入链接地址！";
            Flag = true;
        }
        if (Flag)
        {
            // Message is one of two fixed strings, and history.go(-1) returns the user to the
            // form.
            Response.Write("<script language='javascript'>alert('" + Message + "');history.go(-1);</script>");
            return;
        }

        // 备注：[第一种方法]。传值 + 约定列顺序 = 添加记录

        // 用数组传值
        string[] Strings = new string[5];
        string[] Value = new string[5];
        // Only the first three array slots are filled, which matches the count of 3 passed to
        // AddRow.
        Strings[0] = "income_pay_name";
        Value[0] = this.income_pay_name.Text;
        Strings[1] = "income_pay";
        Value[1] = this.income_pay.SelectedItem.Text;
        Strings[2] = "income_pay_text";
        Value[2] = this.income_pay_text.Text;
        // 执行 添加记录
        if (SQL.AddRow(Strings, Value, 3, "Select top 1 * From jxc_income_pay"))
        {
            // JavaScriptStringEncode escapes the user's name so that it cannot close the alert's
            // quoted string.
            Response.Write("<script language='javascript'>alert('收支方式：[" + HttpUtility.JavaScriptStringEncode(this.income_pay_name.Text) + "] 添加成功！');window.location.href=\"A_income_list.aspx\";</script>");
        }
        else
        {
            Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
        }
    }
    public void Edit()
    {
        SQL_Data SQL = new SQL_Data();
        String Message = "";
        Boolean Flag = false;
        if (this.income_pay_name.Text == "")
        {
            Message = "请输入收支方式！";
            Flag = true;
        }
        else if (this.income_pay_text.Text == "")
        {
            Message = "请输入链接地址！";
            Flag = true;
        }
        if (Flag)
        {
            Response.Write("<script language='javascript'>alert('" + Message + "');history.go(-1);</script>");
            return;
        }

        // 备注：[第一种方法]。传值 + 约定列顺序 = 更新记录

        // 用数组传值
        string[] Strings = new string[5];
        string[] Value = new string[5];
        Strings[0] = "income_pay_name";
        Value[0] = this.income_pay_name.Text;
        Strings[1] = "income_pay";
        Value[1] = this.income_pay.SelectedItem.Text;
        Strings[2] = "income_pay_text";
        Value[2] = this.income_pay_text.Text;
        // 执行 更新记录
        int Id;
        int.TryParse(Request.QueryString["Id"], out Id);
        // The query names the record by income_id, so the same parsed Id selects the row to
        // update.
        if (SQL.UpRow(Strings, Value, 3, "Select top 1 * From jxc_income_pay where income_id=" + Id))
        {
            Response.Write("<script language='javascript'>alert('收支方式：[" + HttpUtility.JavaScriptStringEncode(this.income_pay_name.Text) + "] 更新成功！');window.location.href=\"A_income_list.aspx\";</script>");
        }
        else
        {
            Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
        }
    }
}
