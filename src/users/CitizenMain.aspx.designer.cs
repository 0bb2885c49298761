public partial class users_CitizenMain
{
    protected global::System.Web.UI.WebControls.Label lblAccount;
    protected global::System.Web.UI.WebControls.Label lblNameAddress;
    protected global::System.Web.UI.WebControls.Label lblFAs;
    protected global::System.Web.UI.WebControls.Label lblOwed;
    protected global::System.Web.UI.WebControls.Label lblNote;
    protected global::System.Web.UI.WebControls.GridView grdOwed;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
