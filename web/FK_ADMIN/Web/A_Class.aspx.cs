/*
 * Serves an admin form that adds or edits rows of the JXC_SHOP_CLASS menu table, with the mode
 * chosen by the Action query value: Add, Edit, or Add_D, which adds under the parent whose
 * Class_ID is in Id. Page_Load first redirects to the login page when Cookie.YongHu returns an
 * empty string. On the first request only, it then fills the form for the mode, and any other
 * Action goes to the error page. On postback, submit_save_Click reads the same Action and calls
 * the matching save method. Each save method checks the name and link, finds the next Class_PaiXu
 * number among the siblings, and writes five column/value pairs through SQL_Data.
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

public class web_A_Class : System.Web.UI.Page
{
    protected TextBox Menu_Name;
    /// <summary>
    /// ParentID is the parent dropdown filled by list_typelist. ParentIDT is shown instead, as
    /// disabled text holding the parent's name, only in Add_D mode.
    /// </summary>
    protected DropDownList ParentID;
    protected TextBox ParentIDT;
    protected TextBox Menu_Url;
    /// <summary>
    /// Edit sets this pair as opposites. When saving, only FlagA is read: checked stores
    /// Class_Quanxin "1", otherwise "0".
    /// </summary>
    protected RadioButton Menu_FlagA;
    protected RadioButton Menu_FlagB;
    protected Button submit_save;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie cookie = new Cookie();
        if (cookie.YongHu() == "")
        {
            // Response.Redirect with one argument ends the response, so nothing below runs for a
            // visitor without a login value.
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }
        // Controls are filled only on the first request. On postback their values and the dropdown
        // items come back from view state, so the user's input is not overwritten before
        // submit_save_Click runs.
        if (!this.Page.IsPostBack)
        {
            if (Request.QueryString["Action"] == "Add")
            {
                // Add starts from the dropdown's first item, 0, so the new entry is top level
                // unless another parent is picked.
                ParentID.Visible = true;
                ParentIDT.Visible = false;
                list_typelist();
            }
            else if (Request.QueryString["Action"] == "Edit")
            {
                var ReadSql = new SQL_Data();
                // ToSqlInt reduces the Id to digits before it is joined into the query. If no row
                // matches (for example Id 0 from a bad value), the error page says so.
                DataTable Dt = ReadSql.ReadTable("select * from JXC_SHOP_CLASS where Class_ID=" + ToSqlInt(Request.QueryString["Id"]) + "");
                if (Dt.Rows.Count == 0)
                {
                    // The redirect ends the response, so Rows[0] below is never read for a missing
                    // row.
                    Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
                }
                Menu_Name.Text = Dt.Rows[0]["Class_MingCheng"].ToString();
                Menu_Url.Text = Dt.Rows[0]["Class_Url"].ToString();
                ParentID.Visible = true;
                ParentIDT.Visible = false;
                list_typelist();
                // The entry's own parent and 属性 are shown, so that saving keeps them.
                ListItem Parent = ParentID.Items.FindByValue(Dt.Rows[0]["Class_JiChengID"].ToString());
                // FindByValue returns null when the stored parent is not among the top-level rows
                // listed. The first item, 0, then stays selected, so saving would make the entry
                // top level.
                if (Parent != null)
                {
                    Parent.Selected = true;
                }
                Menu_FlagA.Checked = Dt.Rows[0]["Class_Quanxin"].ToString() == "1";
                Menu_FlagB.Checked = !Menu_FlagA.Checked;
            }
            else if (Request.QueryString["Action"] == "Add_D")
            {
                var ReadSql = new SQL_Data();
                DataTable Dt = ReadSql.ReadTable("select * from JXC_SHOP_CLASS where Class_ID=" + ToSqlInt(Request.QueryString["Id"]) + "");
                if (Dt.Rows.Count == 0)
                {
                    Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
                }
                // Add_D fixes the parent: its name goes in a disabled text box and the dropdown is
                // hidden. For this reason Add_D takes the parent from the query Id rather than
                // from ParentID.
                ParentIDT.Visible = true;
                ParentIDT.Text = Dt.Rows[0]["Class_MingCheng"].ToString();
                ParentIDT.Enabled = false;
                ParentID.Visible = false;
                list_typelist();
            }
            else
            {
                Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
            }
        }
    }

    /// <summary>
    /// Dispatches on the same Action value Page_Load used. The postback keeps the query string in
    /// the URL, so Id is still there for Edit and Add_D.
    /// </summary>
    protected void submit_save_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["Action"] == "Add")
        {
            Add();
        }
        else if (Request.QueryString["Action"] == "Edit")
        {
            Edit();
        }
        else if (Request.QueryString["Action"] == "Add_D")
        {
            Add_D();
        }
        else
        {
            Response.Redirect("/tool/error.aspx?title=\"页面不存在\"");
        }
    }

    /// <summary>
    /// TryParse leaves number at 0 on failure, so null, empty, "abc" or a value beyond int range
    /// all give "0". "42" gives "42" and "-7" gives "-7".
    /// </summary>
    private static string ToSqlInt(string value)
    {
        int number;
        int.TryParse(value, out number);
        return number.ToString();
    }

    private void list_typelist()
    {
        var ReadSql = new SQL_Data();
        // Only rows with Class_JiChengID 0 become choices, so the dropdown offers only top-level
        // parents, in Class_PaiXu order.
        DataTable Dt = ReadSql.ReadTable("select * from JXC_SHOP_CLASS where Class_JiChengID=0 order by Class_PaiXu");
        // Clearing first keeps repeated calls from stacking duplicate items.
        ParentID.Items.Clear();
        var ddlItem = new ListItem();
        ddlItem.Value = "0";
        ddlItem.Text = "无（作为一级菜单）";
        ParentID.Items.Add(ddlItem);
        // j runs from 1 to Rows.Count and reads row j - 1, so each row is added once after the 0
        // item. With no rows, only the 0 item remains.
        for (int j = 1; j < Dt.Rows.Count + 1; j++)
        {
            ddlItem = new ListItem();
            DataRow Dr = Dt.Rows[j - 1];
            ddlItem.Value = Dr["Class_ID"].ToString();
            ddlItem.Text = Dr["Class_MingCheng"].ToString();
            ParentID.Items.Add(ddlItem);
        }
    }

    public void Add()
    {
        var SaveSql = new SQL_Data();
        string ErrorString = "";
        bool Error = false;
        // The name is checked before the link, so when both are empty only the name message
        // appears. history.go(-1) returns the browser to the filled form.
        if (Menu_Name.Text == "")
        {
            ErrorString = "请输入菜单名称！";
            Error = true;
        }
        else if (Menu_Url.Text == "")
        {
            ErrorString = "请输入链接地址！";
            Error = true;
        }
        if (Error)
        {
            Response.Write("<script language='javascript'>alert('" + ErrorString + "');history.go(-1);</script>");
            return;
        }

        int PaiXu;
        // Siblings are sorted by Class_PaiXu descending, so row 0 holds the highest number and the
        // new row gets that plus one. For example, siblings at 1, 2 and 5 give 6, and no siblings
        // give 0 + 1 = 1.
        DataTable OrderTable = SaveSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_JiChengID=" + ToSqlInt(ParentID.SelectedValue) + " order by Class_PaiXu desc");
        if (OrderTable.Rows.Count == 0)
        {
            PaiXu = OrderTable.Rows.Count;
        }
        else
        {
            // Convert.ToInt16 throws for text that is empty, non-numeric or above 32767, which
            // ends the save with an exception.
            PaiXu = Convert.ToInt16(OrderTable.Rows[0]["Class_PaiXu"].ToString());
        }

        string[] FieldName = new string[5];
        string[] FieldData = new string[5];
        FieldName[0] = "Class_MingCheng";
        FieldData[0] = Menu_Name.Text;
        FieldName[1] = "Class_Url";
        FieldData[1] = Menu_Url.Text;
        FieldName[2] = "Class_JiChengID";
        FieldData[2] = ParentID.SelectedValue;
        FieldName[3] = "Class_Quanxin";
        if (Menu_FlagA.Checked)
        {
            FieldData[3] = "1";
        }
        else
        {
            FieldData[3] = "0";
        }
        FieldName[4] = "Class_PaiXu";
        FieldData[4] = Convert.ToString(PaiXu + 1);
        // AddRow receives both arrays, the count 5 and a select over the whole table. A false
        // return shows a generic failure message and goes back.
        if (SaveSql.AddRow(FieldName, FieldData, 5, "Select * From JXC_SHOP_CLASS"))
        {
            // The name is escaped with JavaScriptStringEncode because it sits inside a
            // single-quoted script string. After the alert, the browser opens A_Class_list.aspx.
            Response.Write("<script language='javascript'>alert('菜单：[" + HttpUtility.JavaScriptStringEncode(Menu_Name.Text) + "] 添加成功！');window.location.href=\"A_Class_list.aspx\";</script>");
        }
        else
        {
            Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
        }
    }

    public void Edit()
    {
        var SaveSql = new SQL_Data();
        string ErrorString = "";
        bool Error = false;
        if (Menu_Name.Text == "")
        {
            ErrorString = "请输入菜单名称！";
            Error = true;
        }
        else if (Menu_Url.Text == "")
        {
            ErrorString = "请输入链接地址！";
            Error = true;
        }
        if (Error)
        {
            Response.Write("<script language='javascript'>alert('" + ErrorString + "');history.go(-1);</script>");
            return;
        }

        int PaiXu;
        // In Edit, the number comes from the siblings under the parent now selected, and these can
        // include the row being edited.
        DataTable OrderTable = SaveSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_JiChengID=" + ToSqlInt(ParentID.SelectedValue) + " order by Class_PaiXu desc");
        if (OrderTable.Rows.Count == 0)
        {
            PaiXu = OrderTable.Rows.Count;
        }
        else
        {
            PaiXu = Convert.ToInt16(OrderTable.Rows[0]["Class_PaiXu"].ToString());
        }

        string[] FieldName = new string[5];
        string[] FieldData = new string[5];
        FieldName[0] = "Class_MingCheng";
        FieldData[0] = Menu_Name.Text;
        FieldName[1] = "Class_Url";
        FieldData[1] = Menu_Url.Text;
        FieldName[2] = "Class_JiChengID";
        FieldData[2] = ParentID.SelectedValue;
        FieldName[3] = "Class_Quanxin";
        if (Menu_FlagA.Checked)
        {
            FieldData[3] = "1";
        }
        else
        {
            FieldData[3] = "0";
        }
        FieldName[4] = "Class_PaiXu";
        FieldData[4] = Convert.ToString(PaiXu + 1);
        // UpRow targets the row chosen by the Id query value passed through ToSqlInt. A false
        // return gives the generic failure message.
        if (SaveSql.UpRow(FieldName, FieldData, 4, "Select * From JXC_SHOP_CLASS where Class_ID=" + ToSqlInt(Request.QueryString["Id"])))
        {
            Response.Write("<script language='javascript'>alert('菜单：[" + HttpUtility.JavaScriptStringEncode(Menu_Name.Text) + "] 更新成功！');window.location.href=\"A_Class_list.aspx\";</script>");
        }
        else
        {
            Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
        }
    }

    public void Add_D()
    {
        var SaveSql = new SQL_Data();
        string ErrorString = "";
        bool Error = false;
        if (Menu_Name.Text == "")
        {
            ErrorString = "请输入菜单名称！";
            Error = true;
        }
        else if (Menu_Url.Text == "")
        {
            ErrorString = "请输入链接地址！";
            Error = true;
        }
        if (Error)
        {
            Response.Write("<script language='javascript'>alert('" + ErrorString + "');history.go(-1);</script>");
            return;
        }

        int PaiXu;
        // Siblings are the rows already under the fixed parent Id, so the new child is numbered
        // after the last of them.
        DataTable OrderTable = SaveSql.ReadTable("Select * From JXC_SHOP_CLASS where Class_JiChengID=" + ToSqlInt(Request.QueryString["Id"]) + " order by Class_PaiXu desc");
        if (OrderTable.Rows.Count == 0)
        {
            PaiXu = OrderTable.Rows.Count;
        }
        else
        {
            PaiXu = Convert.ToInt16(OrderTable.Rows[0]["Class_PaiXu"].ToString());
        }

        string[] FieldName = new string[5];
        string[] FieldData = new string[5];
        FieldName[0] = "Class_MingCheng";
        FieldData[0] = Menu_Name.Text;
        FieldName[1] = "Class_Url";
        FieldData[1] = Menu_Url.Text;
        FieldName[2] = "Class_JiChengID";
        // The parent column takes the Id query value as given; this is the row Page_Load looked up
        // to show the parent's name.
        FieldData[2] = Request.QueryString["Id"];
        FieldName[3] = "Class_Quanxin";
        if (Menu_FlagA.Checked)
        {
            FieldData[3] = "1";
        }
        else
        {
            FieldData[3] = "0";
        }
        FieldName[4] = "Class_PaiXu";
        FieldData[4] = Convert.ToString(PaiXu + 1);
        if (SaveSql.AddRow(FieldName, FieldData, 5, "Select * From JXC_SHOP_CLASS"))
        {
            Response.Write("<script language='javascript'>alert('菜单：[" + HttpUtility.JavaScriptStringEncode(Menu_Name.Text) + "] 添加成功！');window.location.href=\"A_Class_list.aspx\";</script>");
        }
        else
        {
            Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
        }
    }
}
