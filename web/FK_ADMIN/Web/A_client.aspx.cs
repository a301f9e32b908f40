/*
 * Admin page for adding or editing one row of the jxc_client table. The Action query value (Add or
 * Edit) picks the mode, and for Edit the Id value picks the row. Page_Load sends visitors to the
 * login page when the Cookie helper's YongHu() gives an empty result. On the first load of an Edit
 * request it copies the row's nine columns into the Const_0 to Const_8 text boxes. The save
 * button's handler reads Action again and calls Add or Edit, which both check two required boxes,
 * build parallel column-name and value arrays in the same order, hand them to SQL_Data, and report
 * the outcome as an inline script alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Data.SqlClient;

public partial class web_A_client : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie CK = new Cookie();
        if (CK.YongHu() == "")
        {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
            return;
        }
        // Filling the boxes only on the first load keeps the user's typed values on postback;
        // refilling here would overwrite them before the save handler reads the boxes.
        if (!Page.IsPostBack)
        {
            // Add needs no preloading, so the boxes start empty; any Action other than Add or Edit
            // goes to the error page below.
            if (Request.QueryString["Action"] == "Add")
            {

            }
            else if (Request.QueryString["Action"] == "Edit")
            {
                int Client_Id;
                int.TryParse(Request.QueryString["Id"], out Client_Id);
                SQL_Data Fol_Data = new SQL_Data();
                // Client_Id stays 0 when the Id query value is missing or not a number, so a
                // missing row gets the error page rather than an empty form.
                DataTable Fol_Db = Fol_Data.ReadTable("select * from jxc_client where client_Id=" + Client_Id);
                if (Fol_Db.Rows.Count == 0)
                {
                    Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
                }
                // Response.Redirect with one argument ends the response, so these reads run only
                // when the query found a row.
                Const_0.Text = Fol_Db.Rows[0]["client_name"].ToString();
                Const_1.Text = Fol_Db.Rows[0]["client_company"].ToString();
                Const_2.Text = Fol_Db.Rows[0]["client_weburl"].ToString();
                Const_3.Text = Fol_Db.Rows[0]["client_address"].ToString();
                Const_4.Text = Fol_Db.Rows[0]["client_zipcode"].ToString();
                Const_5.Text = Fol_Db.Rows[0]["client_email"].ToString();
                Const_6.Text = Fol_Db.Rows[0]["client_telephone"].ToString();
                Const_7.Text = Fol_Db.Rows[0]["client_portraiture"].ToString();
                Const_8.Text = Fol_Db.Rows[0]["client_dutyparagraph"].ToString();

            }
            else
            {
                Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
            }
        }

    }
    protected void Const_save_Click(object sender, EventArgs e)
    {
        // Action still comes from the query string on postback; with any other value the click
        // does nothing.
        if (Request.QueryString["Action"] == "Add")
        {
            Add();

        }
        else if (Request.QueryString["Action"] == "Edit")
        {
            Edit();
        }
    }
    public void Add()
    {
        SQL_Data Fol_Data = new SQL_Data();
        string Alert_message = "";
        Boolean Alert_tag = false;
        // The else-if reports only the first missing field: with both name and web address empty,
        // only the name message is shown.
        if (Const_0.Text == "")
        {
            Alert_message = "请输入联系人名称！"; Alert_tag = true;
        }
        else if (Const_2.Text == "")
        {
            Alert_message = "请输入网站地址！"; Alert_tag = true;
        }
        if (Alert_tag)
        {
            // history.go(-1) sends the browser back to the previous page instead of showing this
            // form again.
            string str = "<script language='javascript'>alert('" + Alert_message + "');history.go(-1);</script>";
            Response.Write(str);
            return;
        }
        // Index i of the name array pairs with index i of the value array, and the count 9 passed
        // below equals both lengths; adding a column means a slot in each array and a larger
        // count.
        string[] FolDBColName = new string[9];
        string[] FolDBColValue = new string[9];
        FolDBColName[0] = "client_name";
        FolDBColValue[0] = Const_0.Text;
        FolDBColName[1] = "client_company";
        FolDBColValue[1] = Const_1.Text;
        FolDBColName[2] = "client_weburl";
        FolDBColValue[2] = Const_2.Text;
        FolDBColName[3] = "client_address";
        FolDBColValue[3] = Const_3.Text;
        FolDBColName[4] = "client_zipcode";
        FolDBColValue[4] = Const_4.Text;
        FolDBColName[5] = "client_email";
        FolDBColValue[5] = Const_5.Text;
        FolDBColName[6] = "client_telephone";
        FolDBColValue[6] = Const_6.Text;
        FolDBColName[7] = "client_portraiture";
        FolDBColValue[7] = Const_7.Text;
        FolDBColName[8] = "client_dutyparagraph";
        FolDBColValue[8] = Const_8.Text;
        // AddRow receives the columns, their values, the pair count and a select over jxc_client;
        // its boolean result picks the success or failure script.
        if (Fol_Data.AddRow(FolDBColName, FolDBColValue, 9, "Select * From jxc_client"))
        {
            // JavaScriptStringEncode escapes quotes and backslashes in the entered name so it
            // cannot end the alert's string literal early.
            Response.Write("<script language='javascript'>alert('服务商：[" + HttpUtility.JavaScriptStringEncode(Const_0.Text) + "] 添加成功！');;window.location.href=\"A_client_list.aspx\"</script>");
        }
        else
        {
            string str = "<script language='javascript'>alert('未知的失败');history.go(-1);</script>";
            Response.Write(str);
        }

    }
    /// <summary>
    /// Edit repeats Add's required-field checks and column order; only the final SQL_Data call and
    /// its query differ.
    /// </summary>
    public void Edit()
    {
        SQL_Data Fol_Data = new SQL_Data();
        string Alert_message = "";
        Boolean Alert_tag = false;
        if (Const_0.Text == "")
        {
            Alert_message = "请输入联系人名称！"; Alert_tag = true;
        }
        else if (Const_2.Text == "")
        {
            Alert_message = "请输入网站地址！"; Alert_tag = true;
        }
        if (Alert_tag)
        {
            string str = "<script language='javascript'>alert('" + Alert_message + "');history.go(-1);</script>";
            Response.Write(str);
            return;
        }
        string[] FolDBColName = new string[9];
        string[] FolDBColValue = new string[9];
        FolDBColName[0] = "client_name";
        FolDBColValue[0] = Const_0.Text;
        FolDBColName[1] = "client_company";
        FolDBColValue[1] = Const_1.Text;
        FolDBColName[2] = "client_weburl";
        FolDBColValue[2] = Const_2.Text;
        FolDBColName[3] = "client_address";
        FolDBColValue[3] = Const_3.Text;
        FolDBColName[4] = "client_zipcode";
        FolDBColValue[4] = Const_4.Text;
        FolDBColName[5] = "client_email";
        FolDBColValue[5] = Const_5.Text;
        FolDBColName[6] = "client_telephone";
        FolDBColValue[6] = Const_6.Text;
        FolDBColName[7] = "client_portraiture";
        FolDBColValue[7] = Const_7.Text;
        FolDBColName[8] = "client_dutyparagraph";
        FolDBColValue[8] = Const_8.Text;

        // The Id is parsed again from the query string because nothing is kept from Page_Load; a
        // missing or non-numeric Id gives 0.
        int Client_Id;
        int.TryParse(Request.QueryString["Id"], out Client_Id);
        // The select narrows jxc_client to the one client_Id row that UpRow is given along with
        // the nine column values.
        if (Fol_Data.UpRow(FolDBColName, FolDBColValue, 9, "Select * From jxc_client where client_Id=" + Client_Id))
        {
            Response.Write("<script language='javascript'>alert('服务商：[" + HttpUtility.JavaScriptStringEncode(Const_0.Text) + "] 更新成功！');;window.location.href=\"A_client_list.aspx\"</script>");
        }
        else
        {
            string str = "<script language='javascript'>alert('未知的失败');history.go(-1);</script>";
            Response.Write(str);
        }

    }
}
