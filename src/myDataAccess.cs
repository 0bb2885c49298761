/*
 * Runs parameterised SQL against the alarm database through OleDb, making a new connection from
 * the stored string for each call. openCommand binds the values in order and opens the connection.
 * Readers close that connection when they are closed, and UpdateRecord closes it after running.
 * getXXFields turns the first row of a query into strings; the single-field, password and address
 * lookups build on it, and the two add methods insert through UpdateRecord.
 */
using System;
using System.Data;
using System.Data.OleDb;

public class myDataAccess
{
    private string mConnectionString;

    public myDataAccess(string connectionString)
    {
        mConnectionString = connectionString;
    }
    /// <summary>
    /// Each value becomes a positional ? parameter, so mValues must follow the order of the
    /// placeholders in mSQL; the connection is left open for the caller to close.
    /// </summary>
    private OleDbCommand openCommand(string mSQL, object[] mValues)
    {
        OleDbCommand cmd = new OleDbCommand(mSQL, new OleDbConnection(mConnectionString));
        foreach (object mValue in mValues)
        {
            cmd.Parameters.AddWithValue("?", mValue);
        }
        cmd.Connection.Open();
        return cmd;
    }
    public OleDbDataReader myDataReader(string mSQL, params object[] mValues)
    {
        // CloseConnection ties the connection to the reader, so a caller must Close the reader to
        // release the connection.
        return openCommand(mSQL, mValues).ExecuteReader(CommandBehavior.CloseConnection);
    }
    public OleDbDataAdapter myDataAdapter(string mSQL)
    {
        // The connection is not opened here; the adapter's Fill opens and closes it.
        return new OleDbDataAdapter(mSQL, new OleDbConnection(mConnectionString));
    }
    public string[] getXXFields(string mSQL, int mFieldCount, params object[] mValues)
    {
        string[] strArray = new string[mFieldCount];
        OleDbDataReader myReader = myDataReader(mSQL, mValues);
        // Only the first row is read. With no row every field is "", and a null column also gives
        // "" because DBNull's ToString is empty: mFieldCount 2 on an empty result gives {"", ""}.
        bool bFound = myReader.Read();
        for (int i = 0; i < mFieldCount; i++)
        {
            strArray[i] = bFound ? myReader.GetValue(i).ToString() : "";
        }
        myReader.Close();
        return strArray;
    }
    public string getOneField(string mSQL, bool bTrim, params object[] mValues)
    {
        string mField = getXXFields(mSQL, 1, mValues)[0];
        return bTrim ? mField.Trim() : mField;
    }
    public void UpdateRecord(string mSQL, params object[] mValues)
    {
        OleDbCommand cmd = openCommand(mSQL, mValues);
        cmd.ExecuteNonQuery();
        cmd.Connection.Close();
    }
    public string getPassword(string mAlarmNo, string mLicType, string mDefaultPassword)
    {
        string mPassword = getOneField("SELECT [Password] FROM ALARM_LICENSES WHERE AlarmNo = ? AND LicType = ?", false, mAlarmNo, mLicType);
        // A missing account and an empty stored password both come back as "", so both fall back
        // to mDefaultPassword.
        return mPassword.Equals("") ? mDefaultPassword : mPassword;
    }
    public string getNameAndAddress(string mAlarmNo, string mLicType)
    {
        string[] strArray = getXXFields("SELECT LastName, FirstName, StrNum + ' ' + FullStreet, City, State, Zip FROM ALARM_LICENSES WHERE AlarmNo = ? AND LicType = ?", 6, mAlarmNo, mLicType);
        // Fields run last name, first name, street, city, state, zip; with no row only the
        // separators remain.
        return strArray[0] + ", " + strArray[1] + " " + strArray[2] + " " + strArray[3] + ", " + strArray[4] + " " + strArray[5];
    }
    public void addNotesRecord(string mAgency, string mAssignedTo, string mCreatedBy, string mDueDate, string mSubject, string mNoteDate, string mRemarks, bool bCompleted)
    {
        UpdateRecord("INSERT INTO ALARM_NOTES (Agency, AssignedTo, CreatedBy, DueDate, Subject, NoteDate, Remarks, Completed) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
            mAgency, mAssignedTo, mCreatedBy, mDueDate, mSubject, mNoteDate, mRemarks, bCompleted);
    }
    // Writes an action on the account: the transaction type as its letter type, with its four amounts and remarks.
    public void addActionRecord(string mAgency, string mAlarmNo, string mLicType, string mTransType, string mCharge, string mPayment, string mRefund, string mAdjudication,
        bool bIsOutstanding, string mInvoiceNo, string mCheckNo, int mResponseID, int mLetterNo, int mDaysToPay, string mPaymentType, string mReceiptNo, int mBatchNo,
        string mDueDate, string mRemarks, string mPaidDate, string mUserName, int mFalseAlarmNo, int mPrinted, int mVoided)
    {
        UpdateRecord("INSERT INTO ALARM_ACTIONS (AlarmNo, LicType, ActionDate, LetterType, InvoiceNo, Charge, payment, refund, adjudication, IsOutstanding, Remarks) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
            mAlarmNo, mLicType, DateTime.Now, mTransType, mInvoiceNo, Convert.ToDouble(mCharge), Convert.ToDouble(mPayment), Convert.ToDouble(mRefund), Convert.ToDouble(mAdjudication), bIsOutstanding, mRemarks);
    }
}
