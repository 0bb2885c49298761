/*
 * Shows a signed-in account holder their name, address, false alarm count, total balance and
 * outstanding invoices, and lets them tick invoices to pay. Page_Load fills the labels and grid
 * only on the first request. On submit, btnSubmit_Click rereads the outstanding invoices from the
 * database and matches each ticked grid row to one through findOutstandingInvoice. It sums the
 * amounts owed from those database rows, not from the grid. The invoice list and total are left in
 * session as InvoicesPaid and AmountPaid for the payment page chosen by the WhichOnlinePayment
 * setting.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class users_CitizenMain : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["AlarmNo"] == null || Session["AlarmNo"].ToString().Equals(""))
        {
            Response.Redirect("Default.aspx");
        }
        if (!IsPostBack)
        {
            myDataAccess myData = new myDataAccess(Session["connectionString"].ToString());
            // Single quotes are doubled so the account number stays inside the quoted SQL literals
            // below; for example A'1 becomes A''1.
            string mAlarmNo = Session["AlarmNo"].ToString().Replace("'", "''");
            // The second argument matches the number of columns selected; the title is "LastName,
            // FirstName", or just the last name when the first name is blank.
            string[] strArray = myData.getXXFields("SELECT LastName, FirstName FROM ALARM_LICENSES WHERE AlarmNo = '" + mAlarmNo + "'", 2);
            string strTitle = strArray[0];
            if (!strArray[1].Equals(""))
            {
                strTitle = strTitle + ", " + strArray[1];
            }
            strArray = myData.getXXFields("SELECT StrNum + ' ' + FullStreet As tAddress, City, State, Zip FROM ALARM_LICENSES WHERE AlarmNo = '" + mAlarmNo + "'", 4);
            lblAccount.Text = Session["AlarmNo"].ToString();
            lblNameAddress.Text = strTitle + "<br>" + strArray[0] + "<br>" + strArray[1] + ", " + strArray[2] + " " + strArray[3];
            // Only responses with IgnoreAlarm = 0 are counted.
            lblFAs.Text = myData.getOneField("SELECT COUNT(*) As tCnt FROM ALARM_RESPONSES WHERE IgnoreAlarm = 0 AND AlarmNo = '" + mAlarmNo + "'", true);
            // Each invoice owes its charge less net payments (payment minus refund) and
            // adjudication; a charge of 100 with payment 60, refund 10 and adjudication 20 leaves
            // 100 - (50 + 20) = 30.
            string strOwed = myData.getOneField("SELECT SUM(Charge - ((payment - refund) + adjudication)) As tOwed FROM ALARM_ACTIONS WHERE Charge > 0 AND AlarmNo = '" + mAlarmNo + "'", true);
            // An empty result is shown as a zero balance instead of being passed to the number
            // conversion, which would fail on it.
            if (strOwed.Equals(""))
            {
                strOwed = "0";
            }
            lblOwed.Text = Convert.ToDouble(strOwed).ToString("C");
            // This reader only tests whether any outstanding AR invoice exists; the grid is filled
            // from a second run of the same query below.
            OleDbDataReader myReader = myData.myDataReader("SELECT InvoiceNo, LetterType, Charge, charge - ((payment - refund) + adjudication) As tOwed, ActionDate FROM ALARM_ACTIONS WHERE Charge > 0 AND IsOutstanding <> 0 AND LicType = 'AR' AND AlarmNo = '" + mAlarmNo + "'");
            if (!myReader.HasRows)
            {
                lblNote.Text = "No outstanding Invoices found at this time";
                btnSubmit.Enabled = false;
                myReader.Close();
                return;
            }
            myReader.Close();
            lblNote.Text = "Select one or more Invoices to pay at this time";
            OleDbDataAdapter myAdapter = myData.myDataAdapter("SELECT InvoiceNo, LetterType, Charge, charge - ((payment - refund) + adjudication) As tOwed, ActionDate FROM ALARM_ACTIONS WHERE Charge > 0 AND IsOutstanding <> 0 AND LicType = 'AR' AND AlarmNo = '" + mAlarmNo + "'");
            DataSet myDataSet = new DataSet();
            myAdapter.Fill(myDataSet, "data");
            if (!myDataSet.Tables[0].Rows.Count.Equals(0))
            {
                grdOwed.DataSource = myDataSet;
                grdOwed.DataMember = "data";
                grdOwed.DataBind();
            }
            btnSubmit.Enabled = true;
        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        lblNote.Text = "";
        myDataAccess myData = new myDataAccess(Session["connectionString"].ToString());
        string mAlarmNo = Session["AlarmNo"].ToString().Replace("'", "''");
        // Amounts are read from the database again, so the total reflects current balances rather
        // than anything posted back from the page.
        OleDbDataAdapter myAdapter = myData.myDataAdapter("SELECT InvoiceNo, charge - ((payment - refund) + adjudication) As tOwed FROM ALARM_ACTIONS WHERE Charge > 0 AND IsOutstanding <> 0 AND LicType = 'AR' AND AlarmNo = '" + mAlarmNo + "'");
        DataSet myOutstanding = new DataSet();
        myAdapter.Fill(myOutstanding, "data");
        GridViewRow[] gridRows = new GridViewRow[grdOwed.Rows.Count];
        grdOwed.Rows.CopyTo(gridRows, 0);
        System.Text.StringBuilder sbInvoicesPaid = new System.Text.StringBuilder("");
        double mAmountPaid = 0.0;
        foreach (GridViewRow myRow in gridRows)
        {
            CheckBox myCheckBox = (CheckBox)myRow.FindControl("ckPayNow");
            if (myCheckBox.Checked)
            {
                // The second grid cell's text is the key, and ticked rows whose invoice is no
                // longer outstanding are skipped and add nothing. Example: ticking 101 (owes 30)
                // and 102 (owes 12.5) gives "101,102" and 42.5.
                DataRow myInvoice = findOutstandingInvoice(myOutstanding.Tables[0], myRow.Cells[1].Text);
                if (myInvoice == null)
                {
                    continue;
                }
                string mInvoiceNo = myInvoice["InvoiceNo"].ToString().Trim();
                if (sbInvoicesPaid.ToString().Equals(""))
                {
                    sbInvoicesPaid.Append(mInvoiceNo);
                }
                else
                {
                    sbInvoicesPaid.Append("," + mInvoiceNo);
                }
                mAmountPaid += Convert.ToDouble(myInvoice["tOwed"].ToString());
            }
        }
        if (sbInvoicesPaid.ToString().Equals(""))
        {
            lblNote.Text = "One or more Invoices must be selected before continuing";
            return;
        }
        Session["InvoicesPaid"] = sbInvoicesPaid.ToString();
        Session["AmountPaid"] = mAmountPaid.ToString();
        // The setting is compared without regard to case; any other value leads to
        // UserOnline2.aspx.
        if (System.Configuration.ConfigurationManager.AppSettings["WhichOnlinePayment"].ToString().ToUpper().Equals("LINK2GOVPOST"))
        {
            Response.Redirect("FISJump.aspx");
        }
        else
        {
            Response.Redirect("UserOnline2.aspx");
        }
    }
    private static DataRow findOutstandingInvoice(DataTable mTable, string mInvoiceText)
    {
        // The cell text is HTML-decoded and trimmed, with null treated as empty, so it can equal
        // the trimmed InvoiceNo; the first matching row is returned, or null when none matches.
        string mKey = HttpUtility.HtmlDecode(mInvoiceText ?? "").Trim();
        foreach (DataRow mRow in mTable.Rows)
        {
            if (mRow["InvoiceNo"].ToString().Trim().Equals(mKey))
            {
                return mRow;
            }
        }
        return null;
    }
}
