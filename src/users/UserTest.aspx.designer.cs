public partial class users_UserTest
{
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Label lblLabel1;
    protected global::System.Web.UI.WebControls.Button btnOK1;
}
