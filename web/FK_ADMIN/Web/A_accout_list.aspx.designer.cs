public partial class web_A_accout_list
{
    protected global::System.Web.UI.HtmlControls.HtmlTableCell FK_HTML;
}
