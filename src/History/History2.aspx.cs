/*
 * Builds a detailed, chronological history PDF for the account number held in session and points
 * the c1rpt control at it. If doHistory returns an empty name, it writes a message and ends the
 * request instead. myReports derives the file name from the account number and the PDF path from
 * the site's web.config location, and myHistory writes the report to that path.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class History_History2 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without an account number the user is redirected to users/Default.aspx, and the redirect
        // ends the request, so the session reads below never run.
        if (Session["AlarmNo"] == null || Session["AlarmNo"].Equals(""))
        {
            Response.Redirect("../users/Default.aspx");
        }
        myDataAccess myData = new myDataAccess(Session["connectionString"].ToString());
        string mAlarmNo = Session["AlarmNo"].ToString();
        string mLicType = Session["LicType"].ToString();
        myHistory myUserHistory = new myHistory(myData);
        if(Session["AllowUserDrilldownToInvoices"].ToString().Equals("TRUE"))
        {
            myUserHistory.mLetterFolder = Session["AgencyLettersFolder"].ToString();
        }
        string mWebConfigPath = Server.MapPath("../web.config");
        myReports myUserReport = new myReports();
        string mFileName = myUserReport.getFileName(mAlarmNo);
        string mPDFPath = myUserReport.getPDFPath(mWebConfigPath, mFileName);
        bool bLinkInvoices = false;
        // Invoice links need a non-empty letters folder and the drilldown flag compared without
        // regard to case, whereas the folder assignment above needs the exact text "TRUE".
        if (!Session["AgencyLettersFolder"].ToString().Equals("") && Session["AllowUserDrilldownToInvoices"].ToString().ToUpper().Equals("TRUE"))
        {
            bLinkInvoices = true;
        }
        string strFileName = myUserHistory.doHistory("<Default>", myHistory.HistoryOrder.ChronologicalOrder, myHistory.HistoryType.DetailedHistory, mAlarmNo, mLicType, null, 0, "", "", true, true, true, false, false, false, false, true, true, true, true, true, true, false, false, 0, mPDFPath, false, bLinkInvoices);
        // The viewer URL reuses the file name the PDF path was built from, relative to this page.
        if (!strFileName.Equals(""))
        {
            string mPDFLink = "../PDFs/" + mFileName + ".pdf";
            c1rpt.ContentUrl = mPDFLink;
        }
        else
        {
            Response.Write("No user history generated for account: " + Session["AlarmNo"].ToString());
            Response.End();
        }
    }
}
