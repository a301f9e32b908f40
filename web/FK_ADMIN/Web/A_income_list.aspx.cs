/*
 * Lists every record of jxc_income_pay in an admin table with edit and delete links, and deletes a
 * record when the request asks for it. Page_Load first redirects to the login page when
 * Cookie.YongHu returns an empty string. It then runs any delete named in the query string. On a
 * first request it calls Ye, which builds the whole HTML document as one string and writes it to
 * the response.
 */
using System;
using System.Data;



  
public partial class web_A_income_list : System.Web.UI.Page
{

    protected void Page_Load(object sender, System.EventArgs e)
    {
        Cookie cokid = new Cookie();
        if (cokid.YongHu() == "")
        {
            // Response.Redirect with one argument ends the response, so nothing below runs for a
            // visitor who is not logged in.
            Response.Redirect("~/FK_ADMIN/Login.aspx"); 
        }
        string Action = Request.QueryString["Action"];
        SQL_Data SE = new SQL_Data();
        int delId;
        // The && chain runs the delete only when Action is "Del" and Id parses as an int, so only
        // digits reach the SQL text. For example, Id=7 runs "Delete From jxc_income_pay Where
        // income_id=7". The alert appears only when ACC_SQL returns 1.
        if (Action == "Del" && int.TryParse(Request.QueryString["Id"], out delId) && SE.ACC_SQL("Delete From jxc_income_pay Where income_id=" + delId) == 1) //删除
        {
           
            // A delete arrives as a plain GET, so IsPostBack is false and the table is still
            // written after this script. The script then reloads the list without the query
            // string, so refreshing the page does not repeat the delete.
            Response.Write("<script language='javascript'>alert('删除 ID:[" + delId + "] 信息成功！');window.location.href=\"A_income_list.aspx\"</script>");
        }

        if (!Page.IsPostBack)
        {
            Ye();
        }
    }


    #region 页面内容

    public void Ye()
    {
       int i= 0;
       string Htm = "";
       Htm += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" >";
       Htm += "<HTML>";
       Htm += "<HEAD>";
       Htm += "<title>menu</title>";
       Htm += "<meta name=\"GENERATOR\" Content=\"Microsoft Visual Studio .NET 7.1\">";
       Htm += "<meta name=\"CODE_LANGUAGE\" Content=\"C#\">";
       Htm += "<meta name=\"vs_defaultClientScript\" content=\"JavaScript\">";
       Htm += "<meta name=\"vs_targetSchema\" content=\"http://schemas.microsoft.com/intellisense/ie5\">";
       Htm += "<LINK href=\"/Skin/Grass_roots.css\" type=\"text/css\" rel=\"stylesheet\">";
       Htm += "</HEAD>";
       Htm += "<body MS_POSITIONING=\"GridLayout\">";
       Htm += "<form id=\"Form1\" method=\"post\" runat=\"server\">";
       Htm += "<TABLE cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"0\">";
       Htm += "<TR>";
       Htm += "<TD height=\"5\"></TD>";
       Htm += "</TR>";
       Htm += "</TABLE>";
       Htm += "<TABLE cellSpacing=\"1\" cellPadding=\"1\" width=\"99%\" align=\"center\" bgColor=\"#4272d5\" border=\"0\">";
       Htm += "<TR>";
       Htm += "<TD bgColor=\"#ffffff\">";

       Htm += "<TABLE cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"0\">";
       Htm += "<TR>";
       Htm += "<TD class=\"A_title\" align=\"center\">收支方式管理</TD>";
       Htm += "</TR>";
       Htm += "</TABLE>";

       Htm += "<TABLE id=\"Table4\" cellSpacing=\"1\" cellPadding=\"0\" width=\"100%\" border=\"0\">";
       Htm += "<TR>";
       Htm += "<TD bgColor=\"#4272d5\" height=\"1\"></TD>";
       Htm += "</TR>";
       Htm += "<TR>";
       Htm += "<TD>";

       Htm += "<table  width=\"100%\" class=A_zone>";
       Htm += "<tr align=\"center\">";
       Htm += "<td>收支id</td>";
       Htm += "<td>收入支付</td>";
       Htm += "<td>收支名称</td>";
       Htm += "<td>描述</td>";
       Htm += "<td>操作</td>";
       Htm += "</tr>";

       SQL_Data sqk = new SQL_Data();
       // Rows come back sorted by income_id. An empty table leaves only the header row.
       DataTable dtk = sqk.ReadTable("Select * From jxc_income_pay  order by income_id");







       foreach (DataRow dr in dtk.Rows)
       {
           i++;

           Htm += "<tr class=\"list_tdD\" align=\"center\">";
           // Each cell value is HTML-encoded before it is added to the markup.
           Htm += "<td>" + Server.HtmlEncode(dr["income_id"].ToString()) + "</td>";
           Htm += "<td>" + Server.HtmlEncode(dr["income_pay"].ToString()) + "</td>";
           Htm += "<td>" + Server.HtmlEncode(dr["income_pay_name"].ToString()) + "</td>";
           Htm += "<td>" + Server.HtmlEncode(dr["income_pay_text"].ToString()) + "</td>";

           // Both links carry income_id. Edit goes to A_income.aspx, and delete comes back to this
           // page with Action=Del. The confirm handler returns false on cancel, which stops the
           // navigation.
           Htm += "<td> <A HREF=A_income.aspx?Action=Edit&Id=" + dr["income_id"].ToString() + ">修改</A> | <A HREF=A_income_list.aspx?Action=Del&Id=" + dr["income_id"].ToString() + " onclick='{if(confirm(\"删除后将无法恢复，您真的要删除么？\")){return true;}return false;}'>删除</A> | </td>";
           Htm += "</tr>";
       
       
       }

        
        // These tags close, from inner to outer, the tables opened at 74, 67 and 57.
        Htm += "</TABLE>";
        Htm += "</TD>";
        Htm += "</TR>";
        Htm += "</TABLE>";
        Htm += "</TD>";
        Htm += "</TR>";
        Htm += "</TABLE>";
        Htm += "<TABLE cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\">";
        Htm += "<TR>";
        Htm += "<TD height=\"5\">";
        Htm += "</TD>";
        Htm += "</TR>";
        Htm += "</TABLE>";
        Htm += "</form>";
        Htm += "</body>";
        Htm += "</HTML>";

        Response.Write(Htm);
    }
    #endregion
}
