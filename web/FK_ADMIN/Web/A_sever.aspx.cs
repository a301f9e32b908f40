/*
 * Admin form for adding or editing one row of the jxc_sever table, with the mode taken from the
 * Action query value on both the first load and the save postback. The first load checks
 * Cookie.YongHu, then either leaves the nine Const_ boxes empty (Add), fills them from the row
 * chosen by Id (Edit), or redirects to the error page. The save click sends the request to Add or
 * Edit, and both check the same two required boxes. Each then builds matching name and value
 * arrays for SQL_Data and writes a script that alerts the result and navigates.
 */
using System;
using System.Data;
using System.Web;


using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class web_A_sever : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        Cookie ck = new Cookie();
        // This check runs on every request, postbacks included, before any Action handling.
        if (ck.YongHu() == "") { Response.Redirect("~/FK_ADMIN/Login.aspx"); }
        // The boxes are filled only on first load, so a postback keeps the user's edits instead of
        // reloading database values.
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["Action"] == "Add")
            {

                // Returning here skips the error redirect at the end, leaving an empty form.
                return;

            }
            if (Request.QueryString["Action"] == "Edit")
            {

                SQL_Data sql_list = new SQL_Data();
                int id;
                // TryParse leaves id at 0 when Id is missing or not numeric, so "abc" queries
                // sever_Id=0.
                int.TryParse(Request.QueryString["Id"], out id);
                DataTable dt = sql_list.ReadTable("select * from jxc_sever where sever_Id=" + id);
                if (dt.Rows.Count == 0)
                {
                    // Redirect with its default arguments ends the response, so the Rows[0] reads
                    // below are not reached for an empty result.
                    Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
                }
                // This column-to-box mapping must stay in step with the FieldName arrays in Add
                // and Edit.
                Const_0.Text = dt.Rows[0]["Sever_name"].ToString();
                Const_1.Text = dt.Rows[0]["Sever_company"].ToString();
                Const_2.Text = dt.Rows[0]["Sever_weburl"].ToString();
                Const_3.Text = dt.Rows[0]["Sever_address"].ToString();
                Const_4.Text = dt.Rows[0]["Sever_zipcode"].ToString();
                Const_5.Text = dt.Rows[0]["Sever_email"].ToString();
                Const_6.Text = dt.Rows[0]["Sever_telephone"].ToString();
                Const_7.Text = dt.Rows[0]["Sever_portraiture"].ToString();
                Const_8.Text = dt.Rows[0]["Sever_dutyparagraph"].ToString();
                return;
            }
            // Reached for any other Action value, including none.
            Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");

        }
    }
    protected void Const_save_Click(object sender, EventArgs e)
    {
        // If Action is neither value on postback, the click does nothing.
        if (Request.QueryString["Action"] == "Add") { Add(); return; }
        if (Request.QueryString["Action"] == "Edit") { Edit(); return; }

    }
    public void Add()
    {
        SQL_Data sql_save = new SQL_Data();
        string msg = "";
        Boolean pd = false;

        // Only Const_0 and Const_2 are required, and because of else-if only the first missing one
        // is reported, so both empty shows just the name message.
        if (Const_0.Text == "")
        {

            msg = "请输入联系人名称！";
            pd = true;
        }
        else if (Const_2.Text == "")
        {
            msg = "请输入网站地址！";
            pd=true;
        }

        if (pd == true)
        {

            Response.Write("<script language='javascript'>alert('" + msg + "');history.go(-1);</script>");
            return;
        }

        // Index i of FieldName pairs with index i of FieldValue, and the count 9 passed to AddRow
        // matches both lengths.
        string[] FieldName = new string[9];
        string[] FieldValue = new string[9];
        FieldName[0] = "Sever_name";
        FieldValue[0] = Const_0.Text;
        FieldName[1] = "Sever_company";
        FieldValue[1] = Const_1.Text;
        FieldName[2] = "Sever_weburl";
        FieldValue[2] = Const_2.Text;
        FieldName[3] = "Sever_address";
        FieldValue[3] = Const_3.Text;
        FieldName[4] = "Sever_zipcode";
        FieldValue[4] = Const_4.Text;
        FieldName[5] = "Sever_email";
        FieldValue[5] = Const_5.Text;
        FieldName[6] = "Sever_telephone";
        FieldValue[6] = Const_6.Text;
        FieldName[7] = "Sever_portraiture";
        FieldValue[7] = Const_7.Text;
        FieldName[8] = "Sever_dutyparagraph";
        FieldValue[8] = Const_8.Text;
        if (sql_save.AddRow(FieldName, FieldValue, 9,"Select * From jxc_sever"))
        {

            // JavaScriptStringEncode keeps quotes in the name from ending the alert string.
            Response.Write("<script language='javascript'>alert('服务商：[" + HttpUtility.JavaScriptStringEncode(Const_0.Text) + "] 添加成功！');;window.location.href=\"A_Sever_list.aspx\"</script>");
            
        }
        else
        {
            Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
        }

    }
    /// <summary>
    /// Same validation and arrays as Add; only the UpRow call with an Id-filtered select differs.
    /// </summary>
    public void Edit()
    {
        SQL_Data sql_save = new SQL_Data();

        string msg = "";
        Boolean pd = false;

        if (Const_0.Text == "")
        {

            msg = "请输入联系人名称！";
            pd = true;
        }
        else if (Const_2.Text == "")
        {
            msg = "请输入网站地址！";
            pd = true;
        }

        if (pd == true)
        {

            Response.Write("<script language='javascript'>alert('" + msg + "');history.go(-1);</script>");
            return;
        }
        string[] FieldName = new string[9];
        string[] FieldValue = new string[9];
        FieldName[0] = "Sever_name";
        FieldValue[0] = Const_0.Text;
        FieldName[1] = "Sever_company";
        FieldValue[1] = Const_1.Text;
        FieldName[2] = "Sever_weburl";
        FieldValue[2] = Const_2.Text;
        FieldName[3] = "Sever_address";
        FieldValue[3] = Const_3.Text;
        FieldName[4] = "Sever_zipcode";
        FieldValue[4] = Const_4.Text;
        FieldName[5] = "Sever_email";
        FieldValue[5] = Const_5.Text;
        FieldName[6] = "Sever_telephone";
        FieldValue[6] = Const_6.Text;
        FieldName[7] = "Sever_portraiture";
        FieldValue[7] = Const_7.Text;
        FieldName[8] = "Sever_dutyparagraph";
        FieldValue[8] = Const_8.Text;
        int id;
        // Parsed the same way as in Page_Load; the id selects the row UpRow updates.
        int.TryParse(Request.QueryString["Id"], out id);
        if (sql_save.UpRow(FieldName, FieldValue, 9, "Select * From jxc_sever where sever_Id=" + id))
        {

            Response.Write("<script language='javascript'>alert('服务商：[" + HttpUtility.JavaScriptStringEncode(Const_0.Text) + "] 更新成功！');;window.location.href=\"A_Sever_list.aspx\"</script>");

        }
        else
        {
            Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
        }

    }
}
