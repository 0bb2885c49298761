public partial class users_FISJump
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PostTop;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PostMiddle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PostBottom;
}
