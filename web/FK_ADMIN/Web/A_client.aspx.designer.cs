public partial class web_A_client
{
    protected global::System.Web.UI.WebControls.TextBox Const_0;
    protected global::System.Web.UI.WebControls.TextBox Const_1;
    protected global::System.Web.UI.WebControls.TextBox Const_2;
    protected global::System.Web.UI.WebControls.TextBox Const_3;
    protected global::System.Web.UI.WebControls.TextBox Const_4;
    protected global::System.Web.UI.WebControls.TextBox Const_5;
    protected global::System.Web.UI.WebControls.TextBox Const_6;
    protected global::System.Web.UI.WebControls.TextBox Const_7;
    protected global::System.Web.UI.WebControls.TextBox Const_8;
    protected global::System.Web.UI.WebControls.Button Const_save;
    protected global::System.Web.UI.WebControls.Button Counst_RE;
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
