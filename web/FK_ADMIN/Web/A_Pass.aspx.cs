/*
 * Lets a logged-in administrator change the password stored in the matching jxc_Config row.
 * Page_Load sends visitors whose YongHu value is empty to the login page. The save handler checks
 * the new password, compares the old password's MD5 hash with WEB_Password, then writes the new
 * hash through UpRow, reporting each outcome as an alert script.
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
public partial class web_A_Pass : System.Web.UI.Page
{
    protected TextBox YPass;
    protected TextBox EPass;
    protected TextBox EPasstoo;
    protected Button Const_save;
    protected HtmlForm Form1;
    private Cookie ck = new Cookie();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (ck.YongHu()=="")
        {
            Response.Redirect("~/FK_ADMIN/Login.aspx");
        }   
    }
    protected void Const_save_Click(object sender, EventArgs e)
    {
        SQL_Data sdata = new SQL_Data();
        Cycle cyc = new Cycle();
        string strError = "";
        bool isError = false;
        // Null becomes empty and single quotes are doubled, so the name fits inside the quoted SQL
        // literals below.
        string admin = (ck.YongHu() ?? "").Replace("'", "''");
        // Later failures overwrite strError, so only the last failed check is shown: a wrong old
        // password hides a short new one.
        if (EPass.Text.Trim().Length < 6)
        {
            strError = "对不起，密码不能少于6个字符，请重新输入！" ;
            isError = true;
        }
        else if (EPass.Text.Trim() != EPasstoo.Text.Trim())
        {
            strError = "对不起，确认密码和原密码不一致，请重新输入！";
            isError = true;
        }
        DataTable dt0 = sdata.ReadTable("Select * from jxc_Config where WEB_Admin='" + admin + "'");
        DataRow dr0;
        // If no row matches, the old-password check is skipped.
        if (dt0.Rows.Count > 0)
        {
            dr0 =dt0.Rows[0];
            // The old password is hashed untrimmed, while the new one is trimmed before hashing.
            if (dr0["WEB_Password"].ToString() != cyc.MD5(YPass.Text))
            {
                strError = "对不起， 原密码不正确！";
                isError = true;
            }
        }
        if (isError)
        {
            // history.go(-1) returns the browser to the form after the alert.
            Response.Write("<script language='javascript'>alert('" + strError + "');history.go(-1);</script>");
            return;
        }
        string[] aTitle = new string[1];
        string[] aContent = new string[1];
        aTitle[0] = "WEB_Password";
        aContent[0] = cyc.MD5(EPass.Text.Trim());
        if (sdata.UpRow(aTitle, aContent, 1, "Select * from jxc_Config Where WEB_Admin='" + admin + "'"))
        {
            aTitle = null;
            aContent = null;
            sdata.Dispose();
            // On success the page reloads itself instead of going back.
            Response.Write("<script language='javascript'>alert('密码修改成功！');window.location.href=\"A_Pass.aspx\";</script>");
            return;
   
        }
        else
        {
            Response.Write("<script language='javascript'>alert('未知的失败');history.go(-1);</script>");
        }
    }
}
