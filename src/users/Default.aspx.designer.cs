public partial class users_Default
{
    protected global::System.Web.UI.WebControls.TextBox txtAlarmNo;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.Label lblNote;
}
