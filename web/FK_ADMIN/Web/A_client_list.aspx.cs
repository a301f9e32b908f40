/*
 * Serves an admin page that lists jxc_client rows fifteen to a page and deletes them. Page_Load
 * redirects to the login page when ck.YongHu() returns an empty string. It then handles either a
 * single delete from the Action=Del query string or a bulk delete from posted Id checkbox values,
 * answering each with an alert script. After either branch, Ye builds the listing table and adds
 * it to the FK_HTML cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class web_A_client_list : System.Web.UI.Page
{
protected HtmlTableCell FK_HTML;
protected HtmlForm Form1;

protected void Page_Load(object sender, EventArgs e)
{
Cookie ck = new Cookie();
if(ck.YongHu()=="")
Response.Redirect("~/FK_ADMIN/Login.aspx");
if(Request.QueryString["Action"]=="Del")
{
SQL_Data db=new SQL_Data();
int delId;
// The Id must parse as an int before it goes into the SQL text; the success alert is written only
// when ACC_SQL returns 1, otherwise the list renders as usual.
if(int.TryParse(Request.QueryString["Id"], out delId) && db.ACC_SQL("Delete From jxc_client Where client_ID="+delId)==1)
{Response.Write("<script language='javascript'>alert('删除 ID:["+delId+"] 信息成功！');window.location.href=\"A_client_list.aspx\"</script>");}
}
else
{
// A post of the checked boxes, which all share the name Id, arrives here as one comma-joined
// string; without a post the field is null and this branch is skipped.
if(Request.Form["Id"]!=null)
{
SQL_Data db=new SQL_Data();
string msg="";
bool Error=false;
if (Request.Form["Id"] == "")
{msg = "请选择要删除的对象！"; Error = true;}
if(Error)
{Response.Write("<script language='javascript'>alert('" + msg + "');history.go(-1);</script>");}
else
{
// When no part survives SafeIdList, no delete runs and no alert is written.
string ids = SafeIdList(Request.Form["Id"]);
if(ids != "" && db.ACC_SQL("Delete From jxc_client Where client_Id in (" + ids + ")") > 0 )
{Response.Write("<script language='javascript'>alert('删除成功！');window.location.href=\"A_client_list.aspx\"</script>");}
}
}
}
Ye();
}

/// <summary>
/// Keeps only parts that parse as int, in canonical form: " 3, x,07" becomes "3,7", and input with
/// no valid number gives an empty string.
/// </summary>
private static string SafeIdList(string raw)
{
List<string> ids = new List<string>();
foreach (string part in raw.Split(','))
{
int n;
if (int.TryParse(part.Trim(), out n))
ids.Add(n.ToString());
}
return string.Join(",", ids.ToArray());
}

public void Ye()
{
HtmlTable hTable = new HtmlTable();
hTable.Width="100%";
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
td = new HtmlTableCell();td.InnerHtml = "操作";
tr.Cells.Add(td);
hTable.Rows.Add(tr);
SQL_Data QR = new SQL_Data();
Cycle cycle = new Cycle();
// Every client row is read, and paging is then done in memory.
DataTable FM = QR.ReadTable("Select * From Jxc_client");
int LBegin = 0;
// The page value is a zero-based page index, used only when cycle.IsNumber accepts it; otherwise
// the first page shows.
if (Request.QueryString["page"] != null && cycle.IsNumber(Request.QueryString["page"]))
{LBegin = System.Convert.ToInt16(Request.QueryString["page"]);}
int LCount = FM.Rows.Count;
int RPages = 15;
String sPage;
sPage=cycle.page(LCount,RPages,LBegin,"A_client_list.aspx?");
for (int i = 0; i <RPages; i++)
{
// Page 2 at fifteen rows a page covers rows 30 to 44, and the loop stops early once rows run out.
int nID = LBegin * RPages + i;
if (nID >= LCount)
break;
else
{
DataRow mdrow = FM.Rows[nID];
tr = new HtmlTableRow();tr.Attributes["class"]="list_tdD";
td = new HtmlTableCell();td.InnerHtml = HttpUtility.HtmlEncode(mdrow["client_name"].ToString());
tr.Controls.Add(td);
td = new HtmlTableCell();td.InnerHtml =HttpUtility.HtmlEncode(mdrow["client_company"].ToString());
tr.Controls.Add(td);
td = new HtmlTableCell();td.InnerHtml = "<A HREF=\""+HttpUtility.HtmlAttributeEncode(mdrow["client_weburl"].ToString())+"\" target=_blank>"+HttpUtility.HtmlEncode(mdrow["client_weburl"].ToString())+"</A>";
tr.Controls.Add(td);
td = new HtmlTableCell();td.InnerHtml = HttpUtility.HtmlEncode(mdrow["client_dutyparagraph"].ToString());
tr.Controls.Add(td);
td = new HtmlTableCell();
HtmlAnchor anchor = new HtmlAnchor();
anchor.InnerHtml = "<A HREF=A_client.aspX?Action=Edit&Id=" + mdrow["client_ID"].ToString() + ">修改</A> | <A HREF=A_client_list.aspX?Action=Del&Id=" + mdrow["client_ID"].ToString() + " onclick='{if(confirm(\"删除后将无法恢复，您真的要删除么？\")){return true;}return false;}'>删除</A> | ";
anchor.InnerHtml=anchor.InnerHtml + "<INPUT TYPE=checkbox  NAME=Id VALUE=" +mdrow["client_ID"]+ ">";
td.Controls.Add(anchor);
tr.Cells.Add(td);
hTable.Rows.Add(tr);
}
}
tr = new HtmlTableRow();tr.Attributes["class"]="list_tdD";
// The paging links from cycle.page, built from the total row count, fill a closing row spanning
// the table.
td = new HtmlTableCell();td.InnerHtml = sPage;td.Height = "30";td.ColSpan = 7;
tr.Cells.Add(td);
hTable.Rows.Add(tr);
FK_HTML.Controls.Add(hTable);
}
}
