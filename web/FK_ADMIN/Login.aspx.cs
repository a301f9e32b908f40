/*
 * Admin sign-in page. Page_Load ends the session when reached with Action=Logout. The submit
 * handler requires all three fields and a code that matches Session["YZM"] ignoring case. It then
 * scans every jxc_config row for a matching account name and MD5 password hash. A match stores the
 * login cookie and sends the whole frameset to ../Default.aspx; any failure alerts and steps the
 * browser back one page.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

public class Admin_Login : System.Web.UI.Page
{
    protected TextBox YongHu;
    protected TextBox MiMa;
    protected TextBox YZM;
    protected Button submit_save;

    protected void Page_Load(object sender, EventArgs e)
    {
        // 退出: Left's link ends the session before the form is shown again.
        if (!Page.IsPostBack && Request.QueryString["Action"] == "Logout")
        {
            new Cookie().Cookie_del();
        }
    }

    protected void submit_save_Click(object sender, EventArgs e)
    {
        string ErrorString = "";
        if (YongHu.Text == "" || MiMa.Text == "" || YZM.Text == "")
        {
            ErrorString = "请输入帐号、密码和验证码！";
        }
        else if (!string.Equals(YZM.Text, Convert.ToString(Session["YZM"]), StringComparison.OrdinalIgnoreCase))
        {
            ErrorString = "验证码不正确！";
        }
        // Both input checks stop here, so the database is read only when every field is filled and
        // the code matched.
        if (ErrorString != "")
        {
            Response.Write("<script language='javascript'>alert('" + ErrorString + "');history.go(-1);</script>");
            return;
        }
        Cycle cyc = new Cycle();
        // The first matching row wins; if no row matches, the loop ends and the shared failure
        // message below is written.
        foreach (DataRow dr in new SQL_Data().ReadTable("Select * from jxc_config").Rows)
        {
            // The cookie keeps the MD5 of the stored MD5, which Cookie.YongHu checks on every page.
            if (dr["WEB_Admin"].ToString() == YongHu.Text && dr["WEB_Password"].ToString() == cyc.MD5(MiMa.Text))
            {
                new Cookie().Cookie_Cun(YongHu.Text, cyc.MD52(MiMa.Text));
                Response.Write("<script language='javascript'>top.location.href=\"../Default.aspx\";</script>");
                return;
            }
        }
        Response.Write("<script language='javascript'>alert('帐号或密码不正确！');history.go(-1);</script>");
    }
}
