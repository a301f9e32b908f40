/*
 * Serves an admin page that records one ledger entry in jxc_account and shows the latest entries
 * beneath the form. Page_Load checks the login cookie and rebuilds the listing on every request.
 * The chained drop-downs are refilled by their change handlers: income type fills the method list,
 * and client-or-provider fills the company list, which in turn fills the name list. The submit
 * button calls Add or Edit depending on the Action query value. Both methods check the same fields
 * in the same order and build the same 12 column/value pairs for SQL_Data.
 */
using System;
using System.Data;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class web_A_account : System.Web.UI.Page
{
    protected TextBox account_name;
    protected TextBox account_shuliang;
    protected TextBox account_danwei;
    protected TextBox account_danjia;
    protected TextBox account_price;
    protected DropDownList income_pays;
    protected DropDownList income_pays1;
    protected DropDownList CS_ID;
    protected DropDownList cs_company;
    protected DropDownList cs_name;
    protected Button submit_save;
    protected HtmlTableCell FK_HTML;
    protected HtmlForm Form1;

    /// <summary>
    /// Runs on every request, postbacks included, before any click or change handler. The listing
    /// is therefore built before Add runs, which is why Add calls Ye again after a successful
    /// insert. The redirect uses the single-argument Response.Redirect, which ends the response, so
    /// no listing is built for a visitor without a login cookie.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie cookie = new Cookie();
        if (cookie.YongHu() == "")
        {
            //验证 转向
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }
        string ps = "";
        // Only the 10 newest rows are read, so the 60-row paging in Ye never reaches beyond page 0
        // for this query.
        string Sql = "Select top 10 * from jxc_account order by account_Id desc";
        Ye(Sql, ps);
    }
    /// <summary>
    /// Any Action value other than Add or Edit, including none at all, makes the button do nothing
    /// beyond the listing already built in Page_Load.
    /// </summary>
    protected void submit_save_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["Action"] == "Add")
        {
            Add();
        }
        else if (Request.QueryString["Action"] == "Edit")
        {
            //修改内容



            Edit();
        }
    }
    //记录修改
    public void Edit()
    {

        // Checks stop at the first failure, so only one message is shown. The "无" tests compare
        // against the placeholder item that list_typelist, list_typelist1 and
        // cs_company_SelectedIndexChanged put first in each list. On a DropDownList, Text returns
        // the selected value.
        SQL_Data db = new SQL_Data();
        String errmsg = "";
        bool err = false;
        if (account_name.Text == "")
        {
            errmsg = "请输入摘要";
        err = true;
        }
        else if (account_price.Text == "")
        {
            errmsg = "请输入价格";
        err = true;
        }
        else if (income_pays.Text == "") { errmsg = "请选择收入还是支出"; err = true; }
        else if (income_pays1.SelectedItem.Text == "无") { errmsg = "请选择支出收入方式"; err = true; }
      
        else if (cs_company.SelectedItem.Text == "无") { errmsg = "请选择单位"; err = true; }
        
        else if (cs_name.SelectedItem != null && cs_name.SelectedItem.Text == "无") { errmsg = "请选择名称"; err = true; }
        if (err)
        {

            // history.go(-1) sends the browser back to the previous page.
            Response.Write("<script language='javascript'>alert('" + errmsg + "');history.go(-1);</script>");

        }
        else
        {

            // Both arrays hold 12 entries, and position n of Value belongs to position n of
            // FieldName. The count passed to UpRow must stay equal to their length.
            string[] FieldName = new string[12];
            string[] Value = new string[12];
            FieldName[0] = "account_name";       //账目描述
            Value[0] = account_name.Text;           //账目描述

            FieldName[1] = "account_price";      //账目总价格
            Value[1] = account_price.Text;          //账目总价格

            FieldName[2] = "account_income_pay"; //收入还是支出
            Value[2] = income_pays.SelectedItem.Text;

            FieldName[3] = "account_income_pay_name"; //收入还是支出名称
            Value[3] = income_pays1.SelectedItem.Text;

            FieldName[4] = "cs_company";        //客户名称
            Value[4] = cs_company.SelectedItem.Text;

            FieldName[5] = "cs_name";      //客户姓名
            Value[5] = cs_name.SelectedItem.Text;

            FieldName[6] = "cs_s";         //是服务商还是客户
            Value[6] = CS_ID.SelectedItem.Text;

            FieldName[7] = "account_data";  //记账时间
            // The entry time is set to the current server time on every save. This includes edits,
            // so an edited row takes the edit time.
            Value[7] = System.DateTime.Now.ToString();

            FieldName[8] = "account_status"; //状态
            // The status is set to 0 whether the row is new or edited. Ye shows 0 as 未结算.
            Value[8] = "0";

            FieldName[9] = "account_danjia"; //单价
            Value[9] = account_danjia.Text;
            FieldName[10] = "account_shuliang"; //数量
            Value[10] = account_shuliang.Text;
            FieldName[11] = "account_danwei"; //单位
            Value[11] = account_danwei.Text;

            // A missing or non-numeric Id fails TryParse, so UpRow is never called and the generic
            // failure alert is shown. Only the parsed long is placed in the SQL.
            long accountId;
                if (long.TryParse(Request.QueryString["Id"], out accountId) && db.UpRow(FieldName, Value, 12, "Select top 1 * From jxc_account where account_Id=" + accountId))
            {
                // The entry name is JavaScript-encoded so that quotes in it cannot end the alert
                // string early. After the alert the browser goes to the list page.
                Response.Write("<script language='javascript'>alert('账目：[" + HttpUtility.JavaScriptStringEncode(account_name.Text) + "] 修改成功！');window.location.href=\"A_accout_list.aspx\";</script>");
            }
            else { Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>"); }
        }
    }
    //页面
    public void Ye(string Sql, string pps)
    {
        HtmlTable Main = new HtmlTable();
        Main.Width = "100%";
        //表头
        HtmlTableRow tr = new HtmlTableRow();
        HtmlTableCell td = new HtmlTableCell();
        td.Height = "23";
        // There are 13 header cells, and the footer's ColSpan of 13 relies on that count.
        td.Width = "6% "; td.InnerHtml = "收支id";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "收支名称";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "客服/服务商";
        tr.Controls.Add(td);
       
        td = new HtmlTableCell(); td.InnerHtml = "单位名称";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "帐户/称呼";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "描述";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "单价";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "数量";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "单位";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "小计价格";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "记帐时间";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "结算时间";
        tr.Controls.Add(td);
        td = new HtmlTableCell(); td.InnerHtml = "状态";
        tr.Cells.Add(td);
        Main.Rows.Add(tr);
        //-------------
        SQL_Data DBC = new SQL_Data();
        Cycle C = new Cycle();
        DataTable DT = DBC.ReadTable(Sql);
        //--------------页面控制
        int Pages = 0;
        // A page value that is missing or fails C.IsNumber leaves Pages at 0, the first page.
        if (Request.QueryString["page"] != null && C.IsNumber(Request.QueryString["page"]))
        {
            Pages = System.Convert.ToInt16(Request.QueryString["page"]);
        }
        int i = DT.Rows.Count;
        // There are 60 rows per page. C.Page_FY gets the total row count, page size, current page
        // and base link, and returns the pager markup used in the footer row.
        String Page_Fy = C.Page_FY(i, 60, Pages, "A_accout_list.aspx?" + pps);
        //--------------
        for (int s = 0; s < 60; s++)
        {
            // j is the absolute row index. For example, page 2 covers rows 120 to 179. The loop
            // stops early at the last row, and a page past the end adds no data rows.
            int j = Pages * 60 + s;
            if (j >= i) { break; }
            DataRow row = DT.Rows[j];
            //----											
            tr = new HtmlTableRow();
            tr.Attributes["class"] = "list_tdD";
            td = new HtmlTableCell();
            // The checkbox named Id carries the row's id, so a form posting several checked boxes
            // sends them all under that one name.
            td.InnerHtml = row["account_Id"].ToString() + "<INPUT TYPE=checkbox  NAME=Id VALUE=" + row["account_Id"] + ">";
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            // Column values are HTML-encoded before being placed in the cells.
            td.InnerHtml = HttpUtility.HtmlEncode(row["account_income_pay_name"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["cs_s"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["cs_company"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["cs_name"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["account_name"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["account_danjia"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["account_shuliang"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["account_danwei"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["account_price"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["account_data"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(row["account_balance_data"].ToString());
            tr.Controls.Add(td);
            String lbs = "";
            // Status 0 shows green 未结算, 1 shows red 己结算 and 3 shows red 己作废. Any other value
            // leaves the cell empty.
            if (row["account_status"].ToString() == "0") { lbs = "<FONT COLOR=006600>未结算</FONT>"; }
            else if (row["account_status"].ToString() == "1") { lbs = "<FONT COLOR=ff0000>己结算</FONT>"; }
            else if (row["account_status"].ToString() == "3") { lbs = "<FONT COLOR=ff0000>己作废</FONT>"; }
            td = new HtmlTableCell();
            td.InnerHtml = lbs;
            tr.Controls.Add(td);
            Main.Rows.Add(tr);
        }

        //-------------------------------

        tr = new HtmlTableRow();
        tr.Attributes["class"] = "list_tdD";
        // The footer holds the pager markup across all 13 columns and is added even when the page
        // has no data rows.
        td = new HtmlTableCell();
        td.InnerHtml = Page_Fy;
        td.Height = "30";
        td.ColSpan = 13;
        tr.Cells.Add(td);
        Main.Rows.Add(tr);
        //输出
        FK_HTML.Controls.Clear();
        FK_HTML.Controls.Add(Main);
    }
    //录入数据
    public void Add()
    {
        // Uses the same checks as Edit. On failure the alert has no history.go(-1), so the
        // postback page stays with the user's entries still in the form.
        SQL_Data db = new SQL_Data();
        String errmsg = "";
        bool err = false;
        if (account_name.Text == "")
        {
            errmsg = "请输入摘要";
        err = true;
        }
        else if (account_price.Text == "")
        {
            errmsg = "请输入价格";
        err = true;
        }
        else if (income_pays.Text == "") { errmsg = "请选择收入还是支出"; err = true; }
        else if (income_pays1.SelectedItem.Text == "无") { errmsg = "请选择支出收入方式"; err = true; }

        else if (cs_company.SelectedItem.Text == "无") { errmsg = "请选择单位"; err = true; }
        
        else if (cs_name.SelectedItem != null && cs_name.SelectedItem.Text == "无") { errmsg = "请选择名称"; err = true; }
        if (err)
        {

            Response.Write("<script language='javascript'>alert('" + errmsg + "');</script>");

        }
        else
        {

            string[] FieldName = new string[12];
            string[] Value = new string[12];
            FieldName[0] = "account_name";       //账目描述
            Value[0] = account_name.Text;           //账目描述

            FieldName[1] = "account_price";      //账目总价格
            Value[1] = account_price.Text;          //账目总价格

            FieldName[2] = "account_income_pay"; //收入还是支出
            Value[2] = income_pays.SelectedItem.Text;

            FieldName[3] = "account_income_pay_name"; //收入还是支出名称
            Value[3] = income_pays1.SelectedItem.Text;

            FieldName[4] = "cs_company";        //客户名称
            Value[4] = cs_company.SelectedItem.Text;

            FieldName[5] = "cs_name";      //客户姓名
            Value[5] = cs_name.SelectedItem.Text;

            FieldName[6] = "cs_s";         //是服务商还是客户
            Value[6] = CS_ID.SelectedItem.Text;

            FieldName[7] = "account_data";  //记账时间
            Value[7] = System.DateTime.Now.ToString();

            FieldName[8] = "account_status"; //状态
            Value[8] = "0";

            FieldName[9] = "account_danjia"; //单价
            Value[9] = account_danjia.Text;
            FieldName[10] = "account_shuliang"; //数量
            Value[10] = account_shuliang.Text;
            FieldName[11] = "account_danwei"; //单位
            Value[11] = account_danwei.Text;
            // AddRow gets the same 12 pairs as Edit's UpRow, with a query that names jxc_account.
            // The count 12 must stay equal to the array length here as well.
            if (db.AddRow(FieldName, Value, 12, "Select top 1 * From jxc_account"))
            {
                Response.Write("<script language='javascript'>alert('账目：[" + HttpUtility.JavaScriptStringEncode(account_name.Text) + "] 登记成功！');</script>");
                //清空页面
                account_name.Text = "";
                account_price.Text = "";
                account_danjia.Text = "";
                account_shuliang.Text = "";
                account_danwei.Text = "";
                string cszp = "";
                string Sql = "Select top 10 * from jxc_account order by account_Id desc";
                // Page_Load has already built the listing before this insert ran, so it is rebuilt
                // here to show the new row.
                Ye(Sql, cszp);
            }
            else { Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>"); }
        }

    }
    /// <summary>
    /// The selected text, not the value, is passed on, and the method list is filtered by that
    /// text.
    /// </summary>
    protected void income_pays_SelectedIndexChanged(object sender, EventArgs e)
    {
        list_typelist(income_pays.SelectedItem.Text);

    }
    /// <summary>
    /// Refills income_pays1 with a placeholder "无" item whose value is "0", followed by one item
    /// per matching jxc_income_pay row in income_id order. Single quotes in the filter are doubled
    /// so that they stay inside the SQL string literal.
    /// </summary>
    private void list_typelist(string income_pay)
    {
        SQL_Data DB = new SQL_Data();
        DataTable DT = DB.ReadTable("select * from jxc_income_pay where income_pay='" + income_pay.Replace("'", "''") + "' order by income_id");
        income_pays1.Items.Clear();
        ListItem liz;
        liz = new ListItem();
        liz.Value = "0";
        liz.Text = "无";
        income_pays1.Items.Add(liz);
        // i runs from 1 to the row count and reads row i-1, so each row is added once. An empty
        // table leaves only the placeholder.
        for (int i = 1; i < DT.Rows.Count + 1; i++)
        {
            liz = new ListItem();
            DataRow DR = DT.Rows[i - 1];
            liz.Value = DR["income_id"].ToString();
            liz.Text = DR["income_pay_name"].ToString();
            income_pays1.Items.Add(liz);
        }

    }
    protected void CS_ID_SelectedIndexChanged(object sender, EventArgs e)
    {
        list_typelist1(CS_ID.SelectedItem.Text);
    }
    /// <summary>
    /// The choice is made on the drop-down's text. "客户" loads every company from jxc_client and
    /// "服务商" loads every company from jxc_Sever. Any other text leaves cs_company and cs_name as
    /// they were.
    /// </summary>
    private void list_typelist1(string cs)
    {
        SQL_Data DB = new SQL_Data();
        DataTable DT;
        if (cs == "客户")
        {
            DT = DB.ReadTable("select * from jxc_client  order by client_ID");
            cs_company.Items.Clear();
            ListItem liz;
            liz = new ListItem();
            liz.Value = "0";
            liz.Text = "无";
            cs_company.Items.Add(liz);
            for (int i = 1; i < DT.Rows.Count + 1; i++)
            {
                liz = new ListItem();
                DataRow DR = DT.Rows[i - 1];
                // The item value is the row id and the text is the company name. The name lookup
                // that follows filters by this text, not by the id.
                liz.Value = DR["client_ID"].ToString();
                liz.Text = DR["client_company"].ToString();
                cs_company.Items.Add(liz);
            }
        }
        else if (cs == "服务商")
        {
            DT = DB.ReadTable("select * from jxc_Sever  order by Sever_ID");
            cs_company.Items.Clear();
            ListItem liz;
            liz = new ListItem();
            liz.Value = "0";
            liz.Text = "无";
            cs_company.Items.Add(liz);
            for (int i = 1; i < DT.Rows.Count + 1; i++)
            {
                liz = new ListItem();
                DataRow DR = DT.Rows[i - 1];
                liz.Value = DR["Sever_ID"].ToString();
                liz.Text = DR["Sever_company"].ToString();
                cs_company.Items.Add(liz);
            }
        }

    }
    /// <summary>
    /// Refills cs_name with the names of the rows whose company field equals the selected company
    /// text. The table is chosen by the current CS_ID text, as in list_typelist1. The list starts
    /// with the same "无"/"0" placeholder that Add and Edit reject.
    /// </summary>
    protected void cs_company_SelectedIndexChanged(object sender, EventArgs e)
    {
        SQL_Data DB = new SQL_Data();
        DataTable DT;
        if (CS_ID.SelectedItem.Text == "客户")
        {
            // Quotes in the company name are doubled so that the name stays inside the SQL
            // literal. A company shared by several rows therefore gives several name items.
            DT = DB.ReadTable("select * from jxc_client  where client_company='" + cs_company.SelectedItem.Text.Replace("'", "''") + "' order by client_ID");
            cs_name.Items.Clear();
            ListItem liz;
            liz = new ListItem();
            liz.Value = "0";
            liz.Text = "无";
            cs_name.Items.Add(liz);
            for (int i = 1; i < DT.Rows.Count + 1; i++)
            {
                liz = new ListItem();
                DataRow DR = DT.Rows[i - 1];
                liz.Value = DR["client_ID"].ToString();
                liz.Text = DR["client_name"].ToString();
                cs_name.Items.Add(liz);
            }
        }
        else if (CS_ID.SelectedItem.Text == "服务商")
        {
            // This does the same as the client branch, but against jxc_Sever, using Sever_name for
            // the text and Sever_ID for the value.
            DT = DB.ReadTable("select * from jxc_Sever where Sever_company='" + cs_company.SelectedItem.Text.Replace("'", "''") + "' order by Sever_ID");
            cs_name.Items.Clear();
            ListItem liz;
            liz = new ListItem();
            liz.Value = "0";
            liz.Text = "无";
            cs_name.Items.Add(liz);
            for (int i = 1; i < DT.Rows.Count + 1; i++)
            {
                liz = new ListItem();
                DataRow DR = DT.Rows[i - 1];
                liz.Value = DR["Sever_ID"].ToString();
                liz.Text = DR["Sever_name"].ToString();
                cs_name.Items.Add(liz);
            }
        }
    }
}
