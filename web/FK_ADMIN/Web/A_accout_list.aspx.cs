/*
 * Lists jxc_account records to a signed-in admin as an HTML table, newest id first, sixty per
 * page, with a checkbox on each row. Page_Load sends anyone without a login value to the login
 * page. On a post-back, it marks the checked ids as voided (status 3) before calling Ye, so the
 * redrawn table shows the change. Ye reads the whole result set, takes the slice for the page
 * number in the query string, HTML-encodes each field, and adds the table with a pager row to
 * FK_HTML.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class web_A_accout_list : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie ck = new Cookie();
        // An empty string from YongHu means no login, and Response.Redirect with one argument ends
        // the response, so nothing below runs for such a request.
        if (ck.YongHu() == "")
        {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }

        // so is passed to Ye as the text after "?" in the pager links; it is empty here.
        string so = "";
        string qur = "Select * from jxc_account order by account_Id desc";
        if (!this.Page.IsPostBack)
        {
           // The table is built here on the first request, and after the void post-back below, so
           // that it shows the new status.
           Ye(qur, so);//第一次 
        }
        //--------------作废选中的记录
        if (Request.Form["Id"] != null)
        {
            // Every row's checkbox is named Id, so the form posts one Id field per checked box and
            // Request.Form joins their values with commas, e.g. "12,7"; with no box checked the
            // field is absent and this block is skipped.
            SQL_Data DB = new SQL_Data();
            string ErrorString;
            bool error = false;
            ErrorString = "";
            if (Request.Form["Id"] == "")
            {
                // Reached only when an Id field is posted with an empty value; the alert shows
                // this message and the browser steps back one page.
                ErrorString = "请选择要结算的对象！";
                error = true;
            }

            //-------如有错误
            if (error)
            {
                Response.Write("<script language='javascript'>alert('" + ErrorString + "');history.go(-1);</script>");
                // Returning here means no table is built for this response, which holds only the
                // alert script.
                return;
            }
            //---------------作废记录
            string ids = "";
            // Each part is trimmed and kept only if it parses as a long, so the IN list holds only
            // numbers; "12, x,7" becomes "12,7".
            foreach (string part in Request.Form["Id"].Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id))
                {
                    ids += (ids == "" ? "" : ",") + id;
                }
            }
            // If no part parsed, no update runs, but the table below is still redrawn.
            if (ids != "")
            {
                // Ye shows status 3 as voided.
                qur = "update jxc_account set account_status=3 where account_Id in (" + ids + ")";
                DB.ACC_SQL(qur);
            }
        }
        // On a post-back the table is built after the update, so voided rows show their new
        // status.
        if (this.Page.IsPostBack)
        {
            Ye("Select * from jxc_account order by account_Id desc", so);
        }
        
    }
    /// <summary>
    /// Sql is run in full and paged in memory; pps follows "?" in the link base given to Page_FY.
    /// </summary>
    public void Ye(string Sql, string pps)
    {
        //表格宽度
        HtmlTable tb = new HtmlTable();
        tb.Width = "100%";
        //第一行-----不要改 
        HtmlTableRow tr = new HtmlTableRow();
        // Header cells, thirteen in all, matching the ColSpan of the pager row at the end.
        HtmlTableCell tc = new HtmlTableCell();
        tc.Height = "23";
        tc.Width = "6% ";
        tc.InnerHtml = "收支id";
        tr.Controls.Add(tc);
        //------------要显示来标题
        tc = new HtmlTableCell();
        tc.InnerHtml = "收支名称";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "客服/服务商";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "单位名称";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "帐户/称呼";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "描述";
        tr.Controls.Add(tc);

        tc = new HtmlTableCell();
        tc.InnerHtml = "单价";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "数量";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "单位";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "小计价格";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "记帐时间";
        tr.Controls.Add(tc);

        tc = new HtmlTableCell();
        tc.InnerHtml = "结算时间";
        tr.Controls.Add(tc);
        tc = new HtmlTableCell();
        tc.InnerHtml = "状态";
        tr.Cells.Add(tc);

        tb.Rows.Add(tr);

        int i;

        SQL_Data DB = new SQL_Data();
        Cycle cle = new Cycle();

        DataTable DT = DB.ReadTable(Sql);
        int pageid;
        pageid = 0;

        // pageid stays 0, the first page, when page is missing or IsNumber rejects it.
        if (Request.QueryString["page"] != null)
        {
            if (cle.IsNumber(Request.QueryString["page"]))
            {
                pageid = Convert.ToInt16(Request.QueryString["page"]);
            }
        }
        int count;
        count = DT.Rows.Count;
        string cls;
        // Page_FY gets the row count, page size 60, current page and link base; the HTML it
        // returns goes in the last row.
        cls = cle.Page_FY(count, 60, pageid, "A_accout_list.aspx?" + pps);
        for (i = 0; i < 60; i++)
        {
            // Rows start at index pageid*60; for page=2 that is rows 120 to 179, and the loop
            // stops early at the end of the data, so a page past the end shows only the header and
            // pager.
            int rs = pageid * 60 + i;
            if (rs >= count)
            {
                break;
            }

            DataRow DR = DT.Rows[rs];
            //-------------数据行
            tr = new HtmlTableRow();
            tr.Attributes["class"] = "list_tdD";
            tc = new HtmlTableCell();
            // The checkbox value is the record id, which the void post-back reads back from the Id
            // field.
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_Id"].ToString()) + "<INPUT TYPE=checkbox  NAME=Id VALUE=\"" + HttpUtility.HtmlAttributeEncode(DR["account_Id"].ToString()) + "\">";
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            // Fields are HTML-encoded so their text is shown as stored rather than parsed as
            // markup.
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_income_pay_name"].ToString());
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["cs_s"].ToString());
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["cs_company"].ToString());
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["cs_name"].ToString());
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_name"].ToString());
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_danjia"].ToString());
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_shuliang"].ToString());
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_danwei"].ToString());
            tr.Controls.Add(tc);

            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_price"].ToString());
            tr.Controls.Add(tc);
            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_data"].ToString());
            tr.Controls.Add(tc);

            tc = new HtmlTableCell();
            tc.InnerHtml = HttpUtility.HtmlEncode(DR["account_balance_data"].ToString());
            tr.Controls.Add(tc);
            string ss;
            ss = "";
            // Status 0 shows as unsettled, 1 as settled and 3 as voided; any other value leaves
            // the cell empty.
            if (DR["account_status"].ToString() == "0")
            {
                ss = "<FONT COLOR=006600>未结算</FONT>";
            }
            else if (DR["account_status"].ToString() == "1")
            {
                ss = "<FONT COLOR=ff0000>己结算</FONT>";
            }
            else if (DR["account_status"].ToString() == "3")
            {
                ss = "<FONT COLOR=ff0000>己作废</FONT>";
            }
            tc = new HtmlTableCell();
            tc.InnerHtml = ss;
            tr.Controls.Add(tc);
            tb.Rows.Add(tr);
        }

        tr = new HtmlTableRow();
        tr.Attributes["class"] = "list_tdD";
        tc = new HtmlTableCell();
        tc.InnerHtml = cls;
        tc.Height = "30";
        // Spans all thirteen header columns.
        tc.ColSpan = 13;
        tr.Cells.Add(tc);
        tb.Rows.Add(tr);

        //页码

        FK_HTML.Controls.Add(tb);


    }    
}
