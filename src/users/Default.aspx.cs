/*
 * Signs a citizen in by comparing the typed password with the one stored for the account and
 * configured licence type. On a match it stores the account, connection string and three settings
 * in the session and redirects to CitizenMain.aspx.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;

public partial class users_Default : System.Web.UI.Page
{
    protected void btnSignIn_Click(object sender, EventArgs e)
    {
        string mAlarmNo = txtAlarmNo.Text.Trim();
        string connectionString = ConfigurationManager.ConnectionStrings["AlarmData"].ConnectionString;
        myDataAccess myData = new myDataAccess(connectionString);
        string mPassword = myData.getPassword(mAlarmNo, ConfigurationManager.AppSettings["LicType"], "");
        // The exact, case-sensitive match is required; an unknown account gives "" and is refused.
        if (mPassword.Equals("") || !mPassword.Equals(txtPassword.Text))
        {
            lblNote.Text = "The account number or password is not correct";
            return;
        }
        Session["AlarmNo"] = mAlarmNo;
        Session["connectionString"] = connectionString;
        foreach (string mKey in new string[] { "LicType", "AllowUserDrilldownToInvoices", "AgencyLettersFolder" })
        {
            Session[mKey] = ConfigurationManager.AppSettings[mKey];
        }
        Response.Redirect("CitizenMain.aspx");
    }
}
