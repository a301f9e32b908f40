public partial class web_A_income
{
    protected global::System.Web.UI.WebControls.TextBox income_pay_name;
    protected global::System.Web.UI.WebControls.TextBox income_pay_text;
    protected global::System.Web.UI.WebControls.DropDownList income_pay;
}
