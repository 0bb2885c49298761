// Stand-in for the third-party report window control (c1rpt on History2.aspx), which no registry serves:
// it shows the report at ContentUrl in an iframe.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Stubs
{
    public class ReportWindow : WebControl
    {
        public string ContentUrl { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<iframe src=\"" + System.Web.HttpUtility.HtmlAttributeEncode(ContentUrl) + "\" width=\"100%\" height=\"800\"></iframe>");
        }
    }
}
