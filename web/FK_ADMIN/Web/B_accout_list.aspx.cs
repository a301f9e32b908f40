/*
 * Lists account entries as an HTML table and marks the ticked ones as settled. Page_Load checks
 * login, fills the company list on first load, and handles the settle post by updating the chosen
 * rows and then showing them. The filter button and the two radio buttons build a query and pass
 * it to Ye, which renders up to 60 rows per page, the grand total and the pager. Ye saves its
 * query in session under the page path, so a later pager link can re-run the same query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class web_B_accout_list : System.Web.UI.Page
{
    /// <summary>
    /// Holds the query for the entries just settled in this request, which is then rendered by Ye.
    /// </summary>
    string Sql1 = "";

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {

        // Unless the login check below passes, the redirect to the login page ends the response,
        // so nothing after it runs for that request.
        Cookie Coo = new Cookie();
        if (Coo.YongHu() == "")
        {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }
        // The company list is filled only on first load; on postbacks the list keeps its items and
        // selection through view state, so the selection the filter handlers read is not lost.
        if (!Page.IsPostBack)
        {
            list_typelist1();
            // A pager link shows another page of the list this page showed last.
            if (Request.QueryString["page"] != null && Session[Request.Path] != null)
            {
                // The second argument is empty, so the pager links rebuilt here carry only the
                // page number.
                Ye(Session[Request.Path].ToString(), "");
            }
        }
        // Ticked checkboxes all share the name Id, so the form posts their values as one
        // comma-joined string; the settle button's post settles those entries.
        if (Request.Form["Id"] != null && Request.Form["Button2"] != null)
        {
            //开始验证用户输入的相关信息
            String ErrorString = "";
            Boolean IsError = false;
            // Only the comma-separated parts that parse as whole numbers survive, so the id list
            // is built only from digits, an optional minus sign and commas.
            String Ids = SafeIds(Request.Form["Id"]);

            if (Ids == "")
            {
                ErrorString = ErrorString + "请选择要结算的对象！";
                IsError = true;
            }


            //如果上面产生任何错误信息,则退出返回上一页
            if (IsError == true)
            {
                // The alert sends the browser back one page, and the return skips both updates.
                Response.Write("<script language='javascript'>alert('" + ErrorString + "');history.go(-1);</script>");
                return;
            }
            SQL_Data SQL = new SQL_Data();
            // Status 1 marks an entry as settled, which Ye shows as 己结算.
            String Sql = "update jxc_account set account_status=1  where account_Id in (" + Ids + ")";
            SQL.ACC_SQL(Sql);
            // Stamps the server's current time, as text, into the settlement time column of the
            // same entries.
            Sql = "update jxc_account set account_balance_data='" + Q(System.DateTime.Now.ToString()) + "' where account_Id in (" + Ids + ")";
            SQL.ACC_SQL(Sql);
            Sql1 = "select * from jxc_account where account_Id in (" + Ids + ")";


            // Shows only the entries just settled, and adds Action=js to the pager links.
            Ye(Sql1, "Action=js");
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds a comma-joined id list from numbers only, e.g. "12, 7,abc" gives "12,7"; null or no
    /// valid part gives an empty string.
    /// </summary>
    private static string SafeIds(string ids)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        if (ids == null)
        {
            return "";
        }
        foreach (string part in ids.Split(','))
        {
            long n;
            if (long.TryParse(part.Trim(), out n))
            {
                list.Add(n.ToString());
            }
        }
        return string.Join(",", list.ToArray());
    }

    /// <summary>
    /// Doubles each single quote so text placed inside a quoted SQL literal stays one literal, e.g.
    /// O'Neil becomes O''Neil.
    /// </summary>
    private static string Q(string s)
    {
        return s.Replace("'", "''");
    }

    #region 页面数据
    /// <summary>
    /// Runs Sql, renders the requested page of rows into FK_HTML, and saves Sql so pager links can
    /// replay it; pps is appended to the pager's base URL.
    /// </summary>
    public void Ye(string Sql, string pps)
    {
        
        HtmlTable Hta = new HtmlTable();
        Hta.Width = "100%";
        HtmlTableRow Htr = new HtmlTableRow();
        HtmlTableCell Htd = new HtmlTableCell();
        Htd.Height = "23";
        Htd.Width = "6% ";
        Htd.InnerHtml = "收支id";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "收支名称";
        Htr.Controls.Add(Htd);

        Htd = new HtmlTableCell();
        Htd.InnerHtml = "客服/服务商";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "单位名称";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "帐户/称呼";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "描述";
        Htr.Controls.Add(Htd);

        Htd = new HtmlTableCell();
        Htd.InnerHtml = "单价";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "数量";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "单位";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "小计";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "记帐时间";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "结算时间";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = "状态";
        Htr.Cells.Add(Htd);
        Hta.Rows.Add(Htr);

        SQL_Data SQL = new SQL_Data();
        Cycle Ab = new Cycle();


        DataTable dt = SQL.ReadTable(Sql);  //数据集
        // The pager reload in Page_Load reads this entry, so whichever query ran last on this path
        // is the one the pager pages through.
        Session[Request.Path] = Sql;

        // Pages are zero-based: page 0 shows rows 0 to 59; a missing or non-numeric value stays at
        // 0.
        int page = 0;                                                                                //定义页数 默认为0
        if (Request.QueryString["page"] != null)
        {
            if (Ab.IsNumber(Request.QueryString["page"]))
            {
                page = Convert.ToInt16(Request.QueryString["page"]);                      //获取当前页数

            }
        }
        int all = dt.Rows.Count;                                                                      //获取记录总数
        int num = 60;                                                                               //单页显示记录个数
        // The pager markup is built from the row count, page size, current page and a base URL
        // ending in "?" plus pps, and is placed in the last row.
        string Fy = Ab.Page_FY(all, num, page, Request.Path + "?" + pps);
        decimal Total = 0;
        for (int i = 0; i < num; i++)
        {

            // With page 2 and 130 rows, ip runs from 120 and the loop breaks at 130, so 10 rows
            // show.
            int ip = (page * num) + i;                                                                //获取当前记录下标id
            if (ip >= all)
            {
                break;                                                                                 //超界退出
            }

            DataRow dr = dt.Rows[ip];                                                                 //取记录行

            Htr = new HtmlTableRow();
            Htr.Attributes["class"] = "list_tdD";



            Htd = new HtmlTableCell();
            // The checkbox value is the row's id; ticking boxes and posting with Button2 sends
            // these values back as the Id field that Page_Load settles.
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_Id"].ToString()) + "<INPUT TYPE=checkbox  NAME=Id VALUE=\"" + HttpUtility.HtmlAttributeEncode(dr["account_Id"].ToString()) + "\">";
            Htr.Controls.Add(Htd);


            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_income_pay_name"].ToString());
            Htr.Controls.Add(Htd);
            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["cs_s"].ToString());
            Htr.Controls.Add(Htd);
            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["cs_company"].ToString());
            Htr.Controls.Add(Htd);
            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["cs_name"].ToString());
            Htr.Controls.Add(Htd);
            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_name"].ToString());
            Htr.Controls.Add(Htd);

            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_danjia"].ToString());
            Htr.Controls.Add(Htd);
            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_shuliang"].ToString());
            Htr.Controls.Add(Htd);
            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_danwei"].ToString());
            Htr.Controls.Add(Htd);

            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_price"].ToString());
            Htr.Controls.Add(Htd);
            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_data"].ToString());
            Htr.Controls.Add(Htd);
            Htd = new HtmlTableCell();
            Htd.InnerHtml = HttpUtility.HtmlEncode(dr["account_balance_data"].ToString());
            Htr.Controls.Add(Htd);
            string txt="";
            // Status 0 shows as unsettled, 1 as settled and 3 as void; any other value leaves the
            // status cell empty.
            if(dr["account_status"].ToString()=="0")
            {
                txt="<FONT COLOR=006600>未结算</FONT>";
            }
            else if(dr["account_status"].ToString()=="1")
            {
                 txt="<FONT COLOR=ff0000>己结算</FONT>";
            }
            else if(dr["account_status"].ToString()=="3")
            {
                 txt="<FONT COLOR=ff0000>己作废</FONT>";
            }
            Htd = new HtmlTableCell();
            Htd.InnerHtml =txt;
            Htr.Controls.Add(Htd);
            Hta.Rows.Add(Htr);

        }
        // The total adds up every entry of the list, not only this page's.
        foreach (DataRow dr in dt.Rows)
        {
            Total += Convert.ToDecimal(dr["account_price"]);
        }
        Htr = new HtmlTableRow();
        Htr.Attributes["class"] = "list_tdD";



        Htd = new HtmlTableCell();
        Htd.InnerHtml = "总计";
        Htr.Controls.Add(Htd);

        Htd = new HtmlTableCell();
        Htd.InnerHtml = Total+"元";
        Htr.Controls.Add(Htd);
        Htd = new HtmlTableCell();
        Htd.InnerHtml = Fy;
        Htd.Height = "30";
        // Two cells plus a span of 11 match the 13 header columns.
        Htd.ColSpan =11;
        Htr.Cells.Add(Htd);
        Hta.Rows.Add(Htr);
        FK_HTML.Controls.Add(Hta);
    }
    #endregion
    #region 单位列表


    private void list_typelist1()
    {




        SQL_Data SQL = new SQL_Data();
        // The list starts with the 无 item, value 0, followed by one item per client in client_ID
        // order.
        DataTable dt = SQL.ReadTable("select * from jxc_client  order by client_ID");
        cs_company.Items.Clear();
        ListItem LI_L = new ListItem();
        LI_L.Value = "0";
        LI_L.Text = "无";
        cs_company.Items.Add(LI_L);
        for (var i = 1; i < dt.Rows.Count + 1; i++)
        {
            LI_L = new ListItem();
            DataRow dr = dt.Rows[i - 1];
            LI_L.Value = dr["client_ID"].ToString();
            LI_L.Text = dr["client_company"].ToString();
            cs_company.Items.Add(LI_L);
        }



    }
    #endregion
    #region 选择单位
    protected void cs_company_SelectedIndexChanged(object sender, EventArgs e)
    {
        SQL_Data SQL = new SQL_Data();
        // Clients are matched on the selected company's text, not its value, and the second list
        // is refilled with their names after its own 无 item.
        DataTable dt = SQL.ReadTable("select * from jxc_client  where client_company='"+Q(cs_company.SelectedItem.Text)+"' order by client_ID");
        cs_name.Items.Clear();
        ListItem LI_L = new ListItem();
        LI_L.Value = "0";
        LI_L.Text = "无";
        cs_name.Items.Add(LI_L);
        for (var i = 1; i < dt.Rows.Count + 1; i++)
        {
            LI_L = new ListItem();
            DataRow dr = dt.Rows[i - 1];
            LI_L.Value = dr["client_ID"].ToString();
            LI_L.Text = dr["client_name"].ToString();
            cs_name.Items.Add(LI_L);
        }



    }
    #endregion

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Matches on the shown texts of both lists and orders by id, newest first; with 无 selected
        // it matches only entries whose field holds that text.
        string Sql = "Select * from jxc_account where cs_company='" + Q(cs_company.SelectedItem.Text) + "' and cs_name='" + Q(cs_name.SelectedItem.Text) + "' order by account_Id desc";
        Ye(Sql, "");
    }
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {


        // When either list has no selected item, reading SelectedItem throws, and the catch falls
        // back to all unsettled entries of every client.
        try
        {
            string Sql = "Select * from jxc_account where cs_company='" + Q(cs_company.SelectedItem.Text) + "' and cs_name='" + Q(cs_name.SelectedItem.Text) + "' and account_status=0 order by account_Id desc";
            Ye(Sql, "");
        }
        catch
        {
            string Sql = "Select * from jxc_account where  account_status=0 order by account_Id desc";
            Ye(Sql, "");
        }
    }
    protected void RadioButton2_CheckedChanged(object sender, EventArgs e)
    {


        // Same fallback as above, but for settled entries, status 1.
        try
        {
             string Sql = "Select * from jxc_account where cs_company='" + Q(cs_company.SelectedItem.Text) + "' and cs_name='" + Q(cs_name.SelectedItem.Text) + "' and account_status=1 order by account_Id desc";
            Ye(Sql, "");
        }
        catch
        {
            string Sql = "Select * from jxc_account where  account_status=1 order by account_Id desc";
            Ye(Sql, "");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {

    }
}
