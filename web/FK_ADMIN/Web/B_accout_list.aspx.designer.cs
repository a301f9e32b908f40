public partial class web_B_accout_list
{
    protected global::System.Web.UI.WebControls.DropDownList cs_company;
    protected global::System.Web.UI.WebControls.DropDownList cs_name;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell FK_HTML;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
