public partial class users_userSchool
{
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Label lblCurrentPage;
}
