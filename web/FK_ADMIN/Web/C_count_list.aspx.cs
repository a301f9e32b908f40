/*
 * Account report page. It lists jxc_account entries whose account_data falls in a date range
 * picked with two sets of year, month and day lists. Each handler builds an Access-style SQL query
 * with # date literals, filters by type and status, and hands it to Ye. Ye renders 60 rows per
 * page into the FK_HTML cell and adds a grand total. Ye also saves the query in the session under
 * the page path, so a later GET with a page number can re-run it without the form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Security;

public class web_Count : System.Web.UI.Page
{
    #region 变量

    protected DropDownList YList1;
    protected DropDownList YList2;
    protected DropDownList YList3;
    protected DropDownList ZList1;
    protected DropDownList ZList2;
    protected DropDownList ZList3;
    protected Button Button1;
    protected RadioButton count3;
    protected RadioButton count1;
    protected RadioButton count2;
    protected HtmlTableCell FK_HTML;
    protected HtmlForm Form1;

    #endregion

    #region 基本事件

    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie Coo = new Cookie();
        if (Coo.YongHu() == "")
        {
            // An empty name from Cookie.YongHu means no one is signed in, so the visitor goes to
            // the login page.
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }
        if (!this.Page.IsPostBack)
        {
            // The date lists are filled only on the first request. On postbacks their items and
            // selections are the ones posted back.
            alist();
            // A pager link shows another page of the list this page showed last.
            if (Request.QueryString["page"] != null && Session[Request.Path] != null)
            {
                Ye(Session[Request.Path].ToString(), "");
            }
        }

    }
    #endregion

    #region 页面积累


    /// <summary>
    /// Sql is the full query to list and pps is text placed after the ? of the pager's base URL.
    /// Every caller here passes an empty pps.
    /// </summary>
    public void Ye(string Sql,string pps)
    {
        HtmlTable T1 = new HtmlTable();
        T1.Width = "100%";
        HtmlTableRow Rw1 = new HtmlTableRow();
        HtmlTableCell C0 = new HtmlTableCell();
        C0.Height = "23";
        C0.Width = "6% ";
        C0.InnerHtml = "收支id";
        Rw1.Controls.Add(C0);

        C0 = new HtmlTableCell();
        C0.InnerHtml = "收支名称";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = "客服/服务商";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = "单位名称";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = "帐户/称呼";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = "描述";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = "价格";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = "记帐时间";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = "结算时间";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = "状态";
        // The header row ends up with ten cells: id, name, customer, company, account,
        // description, price, booked date, settled date and status.
        Rw1.Cells.Add(C0);
        T1.Rows.Add(Rw1);
        SQL_Data SData = new SQL_Data();
        Cycle Cy = new Cycle();
        DataTable Dt1 = SData.ReadTable(Sql);
        // The session slot is keyed by Request.Path, so each page keeps only its latest query per
        // user. Page_Load reads it back when a page link is followed.
        Session[Request.Path] = Sql;
        int PP = 0;
        if (Request.QueryString["page"] != null)
        {
            if (Cy.IsNumber(Request.QueryString["page"]))
            {
                // PP stays 0 when the page value is missing or not numeric. Page 0 shows rows 0 to
                // 59.
                PP = Convert.ToInt16(Request.QueryString["page"]);
            }

        }
        //分页代码

        int Sums = Dt1.Rows.Count;

        // Page_FY gets the total row count, the page size of 60, the current page and the base URL
        // for its links. Its result goes into the footer row.
        string Fy = Cy.Page_FY(Sums, 60, PP, "C_count_list.aspx?" + pps);

        decimal Total = 0;
        // Walks at most 60 rows starting at PP*60. With 130 rows and PP=2, P runs 120 to 129 and
        // then hits the break.
        for (int I = 0; I < 60; I++)
        {
            int P = PP * 60 + I;
            if (P >= Sums)
            {
                break;
            }

            DataRow Dr = Dt1.Rows[P];
            Rw1 = new HtmlTableRow();
            Rw1.Attributes["class"] = "list_tdD";
            C0 = new HtmlTableCell();
            C0.InnerText = Dr["account_Id"].ToString();
            Rw1.Controls.Add(C0);

            C0 = new HtmlTableCell();
            C0.InnerText = Dr["account_income_pay_name"].ToString();
            Rw1.Controls.Add(C0);

            C0 = new HtmlTableCell();
            C0.InnerText = Dr["cs_s"].ToString();
            Rw1.Controls.Add(C0);

            C0 = new HtmlTableCell();
            C0.InnerText = Dr["cs_company"].ToString();
            Rw1.Controls.Add(C0);

            C0 = new HtmlTableCell();
            C0.InnerText = Dr["cs_name"].ToString();
            Rw1.Controls.Add(C0);

            C0 = new HtmlTableCell();
            C0.InnerText = Dr["account_name"].ToString();
            Rw1.Controls.Add(C0);

            C0 = new HtmlTableCell();
            C0.InnerText = Dr["account_price"].ToString();
            Rw1.Controls.Add(C0);
            C0 = new HtmlTableCell();
            C0.InnerText = Dr["account_data"].ToString();
            Rw1.Controls.Add(C0);

            C0 = new HtmlTableCell();
            C0.InnerText = Dr["account_balance_data"].ToString();
            Rw1.Controls.Add(C0);

            string Flo = "";
            // Status 0 shows 未结算, 1 shows 己结算 and 3 shows 己作废. Any other value leaves the status
            // cell empty.
            if (Dr["account_status"].ToString() == "0")
            {
                Flo = "<FONT COLOR=006600>未结算</FONT>";
            }
            else if (Dr["account_status"].ToString() == "1")
            {
                Flo = "<FONT COLOR=ff0000>己结算</FONT>";
            }
            else if (Dr["account_status"].ToString() == "3")
            {
                Flo = "<FONT COLOR=ff0000>己作废</FONT>";
            }


            C0 = new HtmlTableCell();

            C0.InnerHtml = Flo;

            Rw1.Controls.Add(C0);

            T1.Rows.Add(Rw1);
        }
        // The total covers every entry of the range, not only this page's.
        foreach (DataRow Dr in Dt1.Rows)
        {
            Total += Convert.ToDecimal(Dr["account_price"]);
        }
        // The footer row holds the 总计 label, the grand total and the pager. The pager cell spans 8
        // columns, so the three cells together cover the table's ten columns.
        Rw1 = new HtmlTableRow();
        Rw1.Attributes["class"] = "list_tdD";
        C0 = new HtmlTableCell();
        C0.InnerHtml = "总计";
        Rw1.Controls.Add(C0);

        C0 = new HtmlTableCell();
        C0.InnerHtml = Total +"元";
        Rw1.Controls.Add(C0);
        C0 = new HtmlTableCell();
        C0.InnerHtml = Fy;
        C0.Height = "30";
        C0.ColSpan = 8;
        Rw1.Cells.Add(C0);
        T1.Rows.Add(Rw1);
        FK_HTML.Controls.Add(T1);
    }
    #endregion

    /// <summary>
    /// Fills both date pickers with the same choices: years from 2020 up to the current year,
    /// months 1 to 12 and days 1 to 31. Both pickers then default to today, so the first search
    /// covers today only.
    /// </summary>
    public void alist()
    {
        //存放年
        int YearNum1 = 2020;
        // The year list grows by one item each year without any change here.
        while (YearNum1 <= DateTime.Now.Year)
        {
            ListItem S = new ListItem();
            S.Value = YearNum1.ToString();
            S.Text = YearNum1.ToString();
            YList1.Items.Add(S);
            YearNum1 = YearNum1 + 1;
        }
        for (int I = 1; I <= 12; I++)
        {
            ListItem S = new ListItem();
            S.Value = I.ToString();
            S.Text = I.ToString();
            YList2.Items.Add(S);
        }
        for (int I = 1; I <= 31; I++)
        {
            ListItem S = new ListItem();
            S.Value = I.ToString();
            S.Text = I.ToString();
            YList3.Items.Add(S);
        }
        //存放年
        int YearNum2 = 2020;
        while (YearNum2 <= DateTime.Now.Year)
        {
            ListItem S = new ListItem();
            S.Value = YearNum2.ToString();
            S.Text = YearNum2.ToString();
            ZList1.Items.Add(S);
            YearNum2 = YearNum2 + 1;
        }
        for (int I = 1; I <= 12; I++)
        {
            ListItem S = new ListItem();
            S.Value = I.ToString();
            S.Text = I.ToString();
            ZList2.Items.Add(S);
        }
        for (int I = 1; I <= 31; I++)
        {
            ListItem S = new ListItem();
            S.Value = I.ToString();
            S.Text = I.ToString();
            ZList3.Items.Add(S);
        }
        //设置见面显示时候时间
        YList1.Text = DateTime.Now.Date.Year.ToString();
        YList2.Text = DateTime.Now.Date.Month.ToString();
        YList3.Text = DateTime.Now.Date.Day.ToString();
        ZList1.Text = DateTime.Now.Date.Year.ToString();
        ZList2.Text = DateTime.Now.Date.Month.ToString();
        ZList3.Text = DateTime.Now.Date.Day.ToString();
    }

    /// <summary>
    /// Lists every entry in the chosen range, of any type and status, newest id first.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string Sql = "";
        string Data1 = "";
        string Data2 = "";
        // A day past the end of the chosen month counts as the month's last day.
        Data1 = YList1.SelectedValue + "-" + YList2.SelectedValue + "-" + Math.Min(Convert.ToInt32(YList3.SelectedValue), DateTime.DaysInMonth(Convert.ToInt32(YList1.SelectedValue), Convert.ToInt32(YList2.SelectedValue)));
        Data2 = ZList1.SelectedValue + "-" + ZList2.SelectedValue + "-" + Math.Min(Convert.ToInt32(ZList3.SelectedValue), DateTime.DaysInMonth(Convert.ToInt32(ZList1.SelectedValue), Convert.ToInt32(ZList2.SelectedValue)));
        // Data2 is parsed with Convert.ToDateTime. A day past the month's end has already been
        // clamped above, for example day 31 in a 30-day month becomes 30.
        DateTime RQ = Convert.ToDateTime(Data2);
        DateTime RQ1;
        // The end bound is moved to the start of the following day. BETWEEN is inclusive, so
        // entries stamped at any time on the chosen end day are still matched.
        RQ1 = RQ.AddDays(1);

        // Data1 is written as year-month-day, while RQ1 is concatenated as a DateTime and takes
        // its text form from the server's culture.
        Sql = "select * from jxc_account where account_data between #" + Data1 + "# and  #" + RQ1 + "#  order by account_Id desc";
        Ye(Sql,"");
    }
    /// <summary>
    /// Same date range as the search button, limited to entries whose account_income_pay is '收入'
    /// and whose account_status is 0.
    /// </summary>
    protected void count3_CheckedChanged(object sender, EventArgs e)
    {
        string Sql = "";
        string Data1 = "";
        string Data2 = "";
        Data1 = YList1.SelectedValue + "-" + YList2.SelectedValue + "-" + Math.Min(Convert.ToInt32(YList3.SelectedValue), DateTime.DaysInMonth(Convert.ToInt32(YList1.SelectedValue), Convert.ToInt32(YList2.SelectedValue)));
        Data2 = ZList1.SelectedValue + "-" + ZList2.SelectedValue + "-" + Math.Min(Convert.ToInt32(ZList3.SelectedValue), DateTime.DaysInMonth(Convert.ToInt32(ZList1.SelectedValue), Convert.ToInt32(ZList2.SelectedValue)));
        DateTime RQ = Convert.ToDateTime(Data2);
        DateTime RQ1;
        RQ1 = RQ.AddDays(1);
        // Status 0 is the value Ye shows as 未结算.
        Sql = "select * from jxc_account where account_data between #" + Data1 + "# and  #" + RQ1 + "# and account_income_pay='收入' and account_status=0 order by account_Id desc";
        Ye(Sql, "");
    }
    /// <summary>
    /// Same range and the '收入' type, but only entries with account_status 1, shown by Ye as 己结算.
    /// </summary>
    protected void count1_CheckedChanged(object sender, EventArgs e)
    {
        string Sql = "";
        string Data1 = "";
        string Data2 = "";
        Data1 = YList1.SelectedValue + "-" + YList2.SelectedValue + "-" + Math.Min(Convert.ToInt32(YList3.SelectedValue), DateTime.DaysInMonth(Convert.ToInt32(YList1.SelectedValue), Convert.ToInt32(YList2.SelectedValue)));
        Data2 = ZList1.SelectedValue + "-" + ZList2.SelectedValue + "-" + Math.Min(Convert.ToInt32(ZList3.SelectedValue), DateTime.DaysInMonth(Convert.ToInt32(ZList1.SelectedValue), Convert.ToInt32(ZList2.SelectedValue)));
        DateTime RQ = Convert.ToDateTime(Data2);
        DateTime RQ1;
        RQ1 = RQ.AddDays(1);
        Sql = "select * from jxc_account where account_data between #" + Data1 + "# and  #" + RQ1 + "#  and account_income_pay='收入' and account_status=1 order by account_Id desc";
        Ye(Sql, "");

    }
    /// <summary>
    /// Same range, limited to entries whose account_income_pay is '支出', with no status filter.
    /// </summary>
    protected void count2_CheckedChanged(object sender, EventArgs e)
    {
        string Sql = "";
        string Data1 = "";
        string Data2 = "";
        Data1 = YList1.SelectedValue + "-" + YList2.SelectedValue + "-" + Math.Min(Convert.ToInt32(YList3.SelectedValue), DateTime.DaysInMonth(Convert.ToInt32(YList1.SelectedValue), Convert.ToInt32(YList2.SelectedValue)));
        Data2 = ZList1.SelectedValue + "-" + ZList2.SelectedValue + "-" + Math.Min(Convert.ToInt32(ZList3.SelectedValue), DateTime.DaysInMonth(Convert.ToInt32(ZList1.SelectedValue), Convert.ToInt32(ZList2.SelectedValue)));
        DateTime RQ = Convert.ToDateTime(Data2);
        DateTime RQ1;
        RQ1 = RQ.AddDays(1);
        Sql = "select * from jxc_account where account_data between #" + Data1 + "# and  #" + RQ1 + "# and account_income_pay='支出'  order by account_Id desc";
        Ye(Sql, "");
    }
}
