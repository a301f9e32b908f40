public partial class web_Z_Config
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
    protected global::System.Web.UI.WebControls.TextBox Const_9;
}
