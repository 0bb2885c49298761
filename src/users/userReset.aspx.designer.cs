public partial class users_userReset
{
    protected global::System.Web.UI.WebControls.TextBox txtAccount;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtNewPassword;
    protected global::System.Web.UI.WebControls.TextBox txtNewPassword2;
    protected global::System.Web.UI.WebControls.Label lblNote;
    protected global::System.Web.UI.WebControls.Label lblDone;
    protected global::System.Web.UI.WebControls.Label lblPWText;
}
