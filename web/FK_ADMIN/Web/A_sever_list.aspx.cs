/*
 * Lists the jxc_sever records 15 per page in an HTML table and deletes them, either one at a time
 * through the query string or in bulk through posted checkboxes. Page_Load first sends anyone for
 * whom Cookie.YongHu returns an empty string to the login page. It then handles any delete request
 * and finally calls Ye, which reads the whole table and adds the current page of rows to the
 * FK_HTML cell. The checkboxes that Ye renders post back as the Id form field that the bulk delete
 * reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public class shop_A_sever_list : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.HtmlControls.HtmlTableCell FK_HTML;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    
    protected void Page_Load(object sender, System.EventArgs e) {
        Cookie yhq = new Cookie();
        if (yhq.YongHu() == "") {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }
        if (Request.QueryString["Action"] == "Del") {
            SQL_Data SqlHelper = new SQL_Data();
            int delId;
            // TryParse means that only a parsed integer reaches the SQL text. The success alert
            // and redirect appear only when exactly one row was deleted; otherwise the page just
            // renders the list again.
            if (int.TryParse(Request.QueryString["Id"], out delId)
                        && SqlHelper.ACC_SQL("Delete From jxc_sever Where sever_ID=" + delId) == 1) {
                Response.Write("<script language='javascript'>alert('删除 ID:[" + delId + "] 信息成功！');window.location.href=\"A_sever_list.aspx\"</script>");
            }
        }
        else {
            if (Request.Form["Id"] != null) {
                SQL_Data SqlHelper = new SQL_Data();
                string cStr = "";
                bool bl = false;
                // A posted Id field with no value (the form was submitted but no checkbox was
                // ticked) shows an alert and sends the browser back one page.
                if (Request.Form["Id"] == "") {
                    cStr = "请选择要删除的对象！";
                    bl = true;
                }
                if (bl) {
                    Response.Write("<script language='javascript'>alert('" + cStr + "');history.go(-1);</script>");
                }
                else if (IsIdList(Request.Form["Id"])
                            && SqlHelper.ACC_SQL("Delete From jxc_sever Where sever_Id in (" + Request.Form["Id"] + ")") > 0) {
                    Response.Write("<script language='javascript'>alert('删除成功！');window.location.href=\"A_sever_list.aspx\"</script>");
                }
            }
        }
        // The list is built after any delete, so a deleted row is already gone from it.
        this.Ye();
    }
    
    private static string LinkTarget(string url) {
        string value = url.Trim();
        int colon = value.IndexOf(':');
        if (colon >= 0 && value.IndexOfAny(new char[] { '/', '?', '#' }, 0, colon) < 0) {
            string scheme = value.Substring(0, colon);
            if (!string.Equals(scheme, "http", StringComparison.OrdinalIgnoreCase)
                        && !string.Equals(scheme, "https", StringComparison.OrdinalIgnoreCase)) {
                return "#";
            }
        }
        return value;
    }
    
    /// <summary>
    /// Splits on commas and rejects the list if any part fails int.TryParse. An empty part, as in
    /// "3,,7", fails; a part with surrounding spaces, as in "3, 7", passes.
    /// </summary>
    private static bool IsIdList(string value) {
        int id;
        foreach (string part in value.Split(',')) {
            if (!int.TryParse(part, out id)) {
                return false;
            }
        }
        return true;
    }
    
    public void Ye() {
        HtmlTable hTable = new HtmlTable();
        hTable.Width = "100%";
        HtmlTableRow tr = new HtmlTableRow();
        HtmlTableCell td = new HtmlTableCell();
        td.InnerHtml = "联系人";
        tr.Controls.Add(td);
        td = new HtmlTableCell();
        td.InnerHtml = "单位名称";
        tr.Controls.Add(td);
        td = new HtmlTableCell();
        td.InnerHtml = "网站地址";
        tr.Controls.Add(td);
        td = new HtmlTableCell();
        td.InnerHtml = "企业税号信息 ";
        tr.Controls.Add(td);
        td = new HtmlTableCell();
        td.InnerHtml = "操作";
        tr.Cells.Add(td);
        hTable.Rows.Add(tr);
        HtmlAnchor anchor;
        SQL_Data SqlHelper = new SQL_Data();
        Cycle cy = new Cycle();
        DataTable dt = SqlHelper.ReadTable("Select * From Jxc_Sever");
        int page = 0;
        // The page number is zero-based and stays 0 unless the query value passes cy.IsNumber.
        if (Request.QueryString["page"] != null && cy.IsNumber(Request.QueryString["page"])) {
            page = System.Convert.ToInt16(Request.QueryString["page"]);
        }
        int count = dt.Rows.Count;
        string ye = cy.page(count, 15, page, "A_Sever_list.aspx?");
        for (int i = 0; i < 15; i++) {
            // Maps the page to absolute row indexes; page 2 covers rows 30 to 44, and the loop
            // stops early when fewer rows remain.
            int row = page * 15 + i;
            if (row >= count) {
                break;
            }
            DataRow drR = dt.Rows[row];
            tr = new HtmlTableRow();
            tr.Attributes["class"] = "list_tdD";
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(drR["Sever_name"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(drR["Sever_company"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            string weburl = drR["Sever_weburl"].ToString();
            // The href uses the filtered, attribute-encoded target, while the visible link text
            // shows the stored address HTML-encoded.
            td.InnerHtml = "<A HREF=\"" + HttpUtility.HtmlAttributeEncode(LinkTarget(weburl)) + "\" target=_blank>" + HttpUtility.HtmlEncode(weburl) + "</A>";
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            td.InnerHtml = HttpUtility.HtmlEncode(drR["Sever_dutyparagraph"].ToString());
            tr.Controls.Add(td);
            td = new HtmlTableCell();
            anchor = new HtmlAnchor();
            anchor.InnerHtml = "<A HREF=A_sever.aspX?Action=Edit&Id=" + drR["sever_ID"].ToString() + ">修改</A> | <A HREF=A_sever_list.aspX?Action=Del&Id=" + drR["sever_ID"].ToString() + " onclick='{if(confirm(\"删除后将无法恢复，您真的要删除么？\")){return true;}return false;}'>删除</A> | ";
            // Each checkbox is named Id, so ticking several and submitting feeds the bulk delete
            // in Page_Load.
            anchor.InnerHtml = anchor.InnerHtml + "<INPUT TYPE=checkbox  NAME=Id VALUE=" + drR["sever_ID"] + ">";
            td.Controls.Add(anchor);
            tr.Cells.Add(td);
            hTable.Rows.Add(tr);
        }
        tr = new HtmlTableRow();
        tr.Attributes["class"] = "list_tdD";
        td = new HtmlTableCell();
        // The pager HTML from cy.page fills a single spanning cell in the last row.
        td.InnerHtml = ye;
        td.Height = "30";
        td.ColSpan = 7;
        tr.Cells.Add(td);
        hTable.Rows.Add(tr);
        this.FK_HTML.Controls.Add(hTable);
    }
}
