/*
 * Loads and edits ten site settings kept as one ‖-separated string in the WEB_Config column of
 * jxc_Config. On the first non-postback request, once() splits that string into the text boxes
 * Const_0 to Const_9. Const_save_Click joins the boxes back in the same order and writes the
 * string back through SQL_Data.UpRow, then answers with a script alert.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
public partial class web_Z_Config : System.Web.UI.Page
{


    public void once()
    {
        SQL_Data sql = new SQL_Data();
        DataRow dr = sql.ReadRow("select * from jxc_Config");
        // The stored value must split into at least ten parts, because indexes 0 to 9 are read
        // with no length check.
        string[] sArray = Regex.Split(dr["WEB_Config"].ToString(), "‖", RegexOptions.IgnoreCase);
        Const_0.Text = sArray[0];
        Const_1.Text = sArray[1];
        Const_2.Text = sArray[2];
        Const_3.Text = sArray[3];
        Const_4.Text = sArray[4];
        Const_5.Text = sArray[5];
        Const_6.Text = sArray[6];
        Const_7.Text = sArray[7];
        Const_8.Text = sArray[8];
        Const_9.Text = sArray[9];
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie cookie = new Cookie();
        // Response.Redirect ends the request here, so anonymous users never reach once().
        if ((cookie.YongHu() == ""))
        {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }

        // Filling only on first load keeps postbacks from overwriting the user's edits before the
        // save handler reads them.
        if (this.Page.IsPostBack == false)
        {
            once();
        }

    }
    protected void Const_save_Click(object sender, EventArgs e)
    {
        string Message = "";
        bool Error = false;
        // With else-if, only the first empty required field is reported.
        if (Const_0.Text == "")
        {
            Message = "请输入网站（单位）名称！";
            Error = true;
        }
        else if (Const_1.Text == "")
        {
            Message = "请输入网站地址！";
            Error = true;
        }
        if (Error)
        {
            Response.Write("<script language='javascript'>alert('" + Message + "');history.go(-1);</script>");
            return;
        }
        string[] fieldarr = new string[1];
        string[] valuearr = new string[1];
        // The join order must match the split order in once(), so that part i always maps back to
        // Const_i.
        string Config = Const_0.Text + "‖" + Const_1.Text + "‖" + Const_2.Text + "‖" + Const_3.Text + "‖" + Const_4.Text + "‖" + Const_5.Text + "‖" + Const_6.Text + "‖" + Const_7.Text + "‖" + Const_8.Text + "‖" + Const_9.Text;
        fieldarr[0] = "WEB_Config";
        valuearr[0] = Config;
        SQL_Data data = new SQL_Data();
        if (data.UpRow(fieldarr, valuearr, 1, "Select top 1 * From jxc_Config") == true)
        {
            fieldarr = null;
            valuearr = null;
            data.Dispose();
            Response.Write("<script language='javascript'>alert('修改成功');history.go(-1);</script>");
            return;
        }
        // Reached only when UpRow does not return true.
        Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
    }
}
