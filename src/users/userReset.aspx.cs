/*
 * Lets an alarm account holder change the account password. Page_Load shows the account number
 * from session and the password rules. btnSubmit_Click checks the new entries and the current
 * password, then updates ALARM_LICENSES and tries to email a notice. Both handlers need the
 * session values "AlarmNo" and "connectionString" to be set beforehand.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class users_userReset : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the submit handler reads the session
        // account through txtAccount.Text. If "AlarmNo" is missing from session, ToString throws
        // here.
        txtAccount.Text = Session["AlarmNo"].ToString();
        txtAccount.Enabled = false;
        lblNote.Text = "<font size='4px'><b>Minimum Requirements</b></font><br />" +
            "<font size='2px'>- Length 6-12 Characters<br />" +
            "- One number: 0-9<br />" +
            "- No spaces</font><br />" +
            "<font size='4px'><b>Suggestions</b></font><br />" +
            "<font size='2px'>- At least one UPPER CASE: A-Z<br />" +
            "- At least one lower case: a-z<br />" +
            "- At least one special character: @ $ & # _<br />" +
            "<br />All Passwords are Case SenSiTive</font>";
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Returns early if any validator on the page failed, so none of the checks below run.
        if (!Page.IsValid) { return; }
        try
        {
            string connectionString = Session["connectionString"].ToString();
            lblDone.Text = "";
            lblPWText.Text = "";
            lblPWText.ForeColor = System.Drawing.Color.Black;

            myDataAccess myData = new myDataAccess(connectionString);
            // Doubling single quotes keeps the account value inside the SQL string literal. The
            // stored password is read before any new entry is checked.
            string CurPassword = myData.getOneField("SELECT [Password] FROM ALARM_LICENSES WHERE AlarmNo = '" + txtAccount.Text.Replace("'", "''") + "'", false);
            string pass1 = txtNewPassword.Text.Trim();
            string pass2 = txtNewPassword2.Text.Trim();
            // The checks run in order: blank, mismatch, length, current password. The first one
            // that fails shows a red message and returns, so nothing is written. Entries are
            // trimmed first, so " abc123 " counts as the 6-character "abc123".
            if (pass1.Equals("") || pass2.Equals(""))
            {
                lblPWText.Text = "Blank passwords are not allowed";
                lblPWText.ForeColor = System.Drawing.Color.Red; return;
            }
            if (!pass1.Equals(pass2))
            {
                lblPWText.Text = "New password must match verification";
                lblPWText.ForeColor = System.Drawing.Color.Red; return;
            }
            // For example, "abc12" (5 characters) fails, "abc123" (6) passes, and a 13-character
            // entry fails.
            if (pass1.Length < 6 || pass1.Length > 12)
            {
                lblPWText.Text = "Passwords must be between 6 and 12 Characters long";
                lblPWText.ForeColor = System.Drawing.Color.Red; return;
            }

            // The comparison is exact and case-sensitive, and it uses the current-password box
            // without trimming.
            if (!CurPassword.Equals(txtPassword.Text))
            {
                lblPWText.Text = "Unable to verify current password";
                lblPWText.ForeColor = System.Drawing.Color.Red; return;
            }
            
            // Reached only after every check has passed. The success label is set after the
            // update, so an update that throws never shows it.
            myData.UpdateRecord("UPDATE ALARM_LICENSES Set [Password] = '" + pass1.Replace("'", "''") + "' WHERE AlarmNo = '" + txtAccount.Text.Replace("'", "''") + "'");
            lblDone.Text = "Password Changed";
            lblDone.ForeColor = System.Drawing.Color.Green;
            // The empty catch swallows any notification failure, so "Password Changed" stays on
            // screen.
            try
            {
                string strAccount = Session["AlarmNo"].ToString();
                string TO = myData.getOneField("SELECT email from ALARM_LICENSES WHERE AlarmNo = '" + strAccount.Replace("'", "''") + "'", false);
                if (TO.Equals(""))
                {
                    // Falls back to the Responsible Party's address when the license row has no
                    // email.
                    TO = myData.getOneField("SELECT email from ALARM_RELATED_NAMES WHERE PersonType = 'Responsible Party' AND AlarmNo = '" + strAccount.Replace("'", "''") + "'", false);
                }

                if (!TO.Equals(""))
                {
                    string MailHost = ConfigurationManager.AppSettings["SMTPServer"].ToString();
                    string Juris = ConfigurationManager.AppSettings["JurisdictionName"].ToString();
                    string ContactHead = ConfigurationManager.AppSettings["ContactUsEmail"].ToString();
                    // Uses a fixed sender address when the ContactUsEmail setting is blank.
                    if (ContactHead.Equals("")) { ContactHead = "contact@alarmoffice.example"; }

                    // No mail is sent unless SMTPServer is configured.
                    if (!MailHost.Equals(""))
                    {
                        System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage();
                        mail.From = new System.Net.Mail.MailAddress(ContactHead);
                        mail.To.Add(new System.Net.Mail.MailAddress(TO));
                        mail.Subject = Juris + " Password Change";
                        mail.Body = "The password for Account " + strAccount + " has now been changed."
                            + "\r\n" + "\r\n" + " All passwords are Case SenSiTive";
                        System.Net.Mail.SmtpClient SmtpServer = new System.Net.Mail.SmtpClient();
                        SmtpServer.Host = MailHost;
                        SmtpServer.Send(mail);
                        mail.Dispose();
                        SmtpServer.Dispose();
                    }
                }
            }
            catch { }
        }
        catch (Exception ex)
        {
            // Errors from session, data access or settings end the response with the exception
            // message.
            Response.Write("An error occurred changing password" + "\r\n"+ex.Message);
            Response.End();
        }
    }
}
