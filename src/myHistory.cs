/*
 * Writes an account's history as a one-table PDF with iTextSharp. doHistory merges false alarm
 * responses and account actions into six-value rows and sorts them by date. It then writes a
 * title, the name and address from myDataAccess, and a table of date, entry, invoice and three
 * currency amounts. mLetterFolder must be set before the call for invoice links to reach the
 * letters.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

public class myHistory
{
    public enum HistoryOrder { ChronologicalOrder }
    public enum HistoryType { DetailedHistory }

    public string mLetterFolder = "";
    private myDataAccess mData;

    public myHistory(myDataAccess myData)
    {
        mData = myData;
    }
    // Writes the account's history as a PDF at mPDFPath: its false alarm responses and its actions, in date order,
    // each invoice linked to its letter in mLetterFolder where bLinkInvoices. Returns the file's path, or "" when there is no history.
    public string doHistory(string mAgency, HistoryOrder mOrder, HistoryType mType, string mAlarmNo, string mLicType, object mAppendToDocument, int mDaysBack,
        string mFromDate, string mToDate, bool bShowHeader, bool bShowNameAddress, bool bShowResponses, bool bShowNotes, bool bShowRelatedNames, bool bShowPermits,
        bool bShowIgnoredResponses, bool bShowActions, bool bShowInvoices, bool bShowLetters, bool bShowCharges, bool bShowPayments, bool bShowAmountOwed,
        bool bShowRemarks, bool bPrintPreview, int mCopies, string mPDFPath, bool bOpenWhenDone, bool bLinkInvoices)
    {
        // Each row is date, entry, invoice, charge, paid, owed; response rows carry an empty
        // invoice and null amounts, which print as blanks.
        List<object[]> mRows = new List<object[]>();
        // Responses match on AlarmNo alone, and only those with IgnoreAlarm = 0 are kept.
        OleDbDataReader myReader = mData.myDataReader("SELECT ResponseDate, 'False alarm response ' + IncidentNo + ' ' + Disposition FROM ALARM_RESPONSES WHERE IgnoreAlarm = 0 AND AlarmNo = ?", mAlarmNo);
        while (myReader.Read())
        {
            mRows.Add(new object[] { myReader.GetValue(0), myReader.GetValue(1), "", null, null, null });
        }
        myReader.Close();
        // Paid is payment minus refund, and owed is charge minus paid and adjudication: a charge
        // of 100 with 25 paid, no refund and no adjudication gives paid 25, owed 75.
        myReader = mData.myDataReader("SELECT ActionDate, LetterType, InvoiceNo, Charge, payment - refund, Charge - ((payment - refund) + adjudication) FROM ALARM_ACTIONS WHERE AlarmNo = ? AND LicType = ?", mAlarmNo, mLicType);
        while (myReader.Read())
        {
            mRows.Add(new object[] { myReader.GetValue(0), myReader.GetValue(1), myReader.GetValue(2), myReader.GetValue(3), myReader.GetValue(4), myReader.GetValue(5) });
        }
        myReader.Close();
        if (mRows.Count == 0)
        {
            // Returning here comes before the FileStream is made, so an account with no entries
            // gets no file.
            return "";
        }
        // List.Sort is not stable, so entries on the same date may appear in any order.
        mRows.Sort((a, b) => Convert.ToDateTime(a[0]).CompareTo(Convert.ToDateTime(b[0])));
        Document myDocument = new Document(PageSize.Letter);
        PdfWriter.GetInstance(myDocument, new FileStream(mPDFPath, FileMode.Create));
        myDocument.Open();
        myDocument.Add(new Paragraph("Alarm Account History: " + mAlarmNo, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 14)));
        myDocument.Add(new Paragraph(mData.getNameAndAddress(mAlarmNo, mLicType)));
        // Relative widths: the entry column gets 7 of the 19 parts.
        PdfPTable myTable = new PdfPTable(new float[] { 3, 7, 3, 2, 2, 2 });
        myTable.WidthPercentage = 100;
        myTable.SpacingBefore = 12;
        foreach (string mHeader in new string[] { "Date", "Entry", "Invoice", "Charge", "Paid", "Owed" })
        {
            myTable.AddCell(mHeader);
        }
        foreach (object[] mRow in mRows)
        {
            myTable.AddCell(Convert.ToDateTime(mRow[0]).ToShortDateString());
            myTable.AddCell(mRow[1].ToString());
            string mInvoiceNo = mRow[2].ToString();
            if (bLinkInvoices && !mInvoiceNo.Equals(""))
            {
                // The anchor is mLetterFolder, a slash, the invoice number and .pdf: folder
                // "letters" with INV-7 gives "letters/INV-7.pdf".
                myTable.AddCell(new Phrase(new Chunk(mInvoiceNo).SetAnchor(mLetterFolder + "/" + mInvoiceNo + ".pdf")));
            }
            else
            {
                myTable.AddCell(mInvoiceNo);
            }
            for (int i = 3; i < 6; i++)
            {
                // The C format follows the current culture; 75 prints as $75.00 under en-US.
                myTable.AddCell(mRow[i] == null ? "" : Convert.ToDouble(mRow[i]).ToString("C"));
            }
        }
        myDocument.Add(myTable);
        myDocument.Close();
        return mPDFPath;
    }
}
