/*
 * Redirects to the admin login page when Cookie.YongHu() returns an empty string; otherwise the
 * page loads unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class _Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Cookie _mycook = new Cookie();
        if(_mycook.YongHu() =="")
        {

            // "~" makes the path relative to the application root.
            Response.Redirect("~/FK_ADMIN/Login.aspx");

        }
    
    }


}
