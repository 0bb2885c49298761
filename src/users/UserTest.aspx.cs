/*
 * Runs a randomly drawn multiple-choice quiz from the FAQuiz.mdb Access file and records the
 * outcome against the session's account. On the first request Page_Load picks distinct question
 * ids and stores them in session as QuestionsToCall. On every request, postbacks included, it
 * rebuilds the question table from that list with the same control IDs. This lets btnSubmit_Click,
 * which runs after Page_Load, find each radio list and hidden id label in Panel1 and score the
 * answers against the stored correct responses. A pass adds a notes record, every scoring adds an
 * action record, and the quiz is then replaced by the results.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class users_UserTest : System.Web.UI.Page
{
    /// <summary>
    /// Number of questions to draw: the smaller of the NumberOfQuestions setting and the questions
    /// available; it stays 0 if MainSettings has no row, so nothing is drawn.
    /// </summary>
    protected int iMax;

    protected void Page_Load(object sender, EventArgs e)
    {
        System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection();
        string mDBPath = Server.MapPath("../App_Data/FAQuiz.mdb");
        cn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mDBPath + ";Persist Security Info=False";
        System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand();
        cmd.Connection = cn;
        cn.Open();
        // Questions are drawn only on the first request; postbacks reuse the session list, so the
        // same questions come back for scoring.
        if (!IsPostBack)
        {
            try
            {
                cmd.CommandText = "SELECT COUNT(*) As tCnt FROM FalseAlarmQuestions";
                System.Data.OleDb.OleDbDataReader myReader = cmd.ExecuteReader();
                if (myReader.Read())
                {
                    int mQcount = Convert.ToInt32(myReader["tCnt"].ToString());
                    myReader.Close();
                    cmd.CommandText = "SELECT NumberOfQuestions FROM MainSettings";
                    myReader = cmd.ExecuteReader();
                    if (myReader.Read())
                    {
                        // Example: 25 stored questions and a setting of 10 give iMax 10; a setting
                        // of 40 gives 25.
                        iMax = Math.Min(Convert.ToInt32(myReader["NumberOfQuestions"].ToString()), mQcount);
                    }
                    myReader.Close();
                    cmd.CommandText = "SELECT AutoCount1 FROM FalseAlarmQuestions";
                    myReader = cmd.ExecuteReader();
                    int mCount2 = 0;
                    // The array is sized from the count just read, and slot i holds the i-th
                    // AutoCount1 id in reader order, so random indices 0 to mQcount - 1 map to
                    // ids.
                    string[] mList = new string[mQcount];
                    while (myReader.Read())
                    {
                        mList[mCount2] = myReader["AutoCount1"].ToString();
                        mCount2++;
                    }
                    myReader.Close();
                    mQuestionsToCall = "";
                    // Seeded from the current second, a value from 0 to 59.
                    System.Random myrandom = new System.Random(System.DateTime.Now.Second);
                    // Slots start at -1, which no drawn index can be, so unfilled slots never
                    // count as already drawn.
                    int[] UsedList = new int[iMax];
                    for (int i = 0; i < iMax; i++)
                    {
                        UsedList[i] = -1;
                    }
                    for (int i = 0; i < iMax; i++)
                    {
                        // Each draw repeats until the index is not yet in UsedList, which ends
                        // because iMax never exceeds mQcount; with 4 and 9 already drawn, a new 4
                        // is rejected and drawn again.
                        int iTemp = myrandom.Next(0, mQcount);
                        while (Array.IndexOf(UsedList, iTemp) != -1)
                        {
                            iTemp = myrandom.Next(0, mQcount);
                        }
                        UsedList[i] = iTemp;
                        if (mQuestionsToCall.Equals(""))
                        {
                            mQuestionsToCall = mList[iTemp];
                        }
                        else
                        {
                            mQuestionsToCall = mQuestionsToCall + "," + mList[iTemp];
                        }
                    }
                }
                // Stored even when the count query returns no row, in which case the list is
                // empty.
                Session["QuestionsToCall"] = mQuestionsToCall;
            }
            catch (Exception Err)
            {
                // Response.End stops the request here, so the table below is not built after this
                // failure.
                cn.Close();
                Response.Write("An error occurred initializing the alarm school test<br />" + Err.Message);
                Response.End();
            }
        }
        System.Data.OleDb.OleDbDataReader mDataReader = null;
        try
        {
            cmd.Connection = cn;
            // Reloading from session on every request also fills the field that btnSubmit_Click
            // later splits to count the questions.
            mQuestionsToCall = Session["QuestionsToCall"].ToString();
            // Rows come back ordered by AutoCount1, so the questions appear in id order, not the
            // order drawn, and the on-page numbers follow that order.
            cmd.CommandText = "SELECT AutoCount1, Question, Answer1, Answer2, Answer3, Answer4, Answer5, Answer6, Answer7, Answer8, Answer9, Answer10 FROM FalseAlarmQuestions WHERE AutoCount1 IN (" + mQuestionsToCall + ") ORDER By AutoCount1";
            mDataReader = cmd.ExecuteReader();
            // When none of the ids match a row, no table is added and the panel stays empty.
            if (mDataReader.HasRows)
            {
                int mCount1 = 1;
                System.Web.UI.WebControls.Table myTABLE = new Table();
                myTABLE.CellPadding = 0;
                myTABLE.CellSpacing = 0;
                myTABLE.BorderWidth = 0;
                while (mDataReader.Read())
                {
                    TableRow myRow1 = new TableRow();
                    TableCell myCell1 = new TableCell();
                    TableCell myCell2 = new TableCell();
                    TableRow myRow2 = new TableRow();
                    TableCell myCell3 = new TableCell();
                    TableCell myCell4 = new TableCell();
                    Label myLabel1 = new Label();
                    myLabel1.Text = mCount1.ToString();
                    myLabel1.Visible = true;
                    Label myLabel2 = new Label();
                    // The hidden label keeps the question's id as lblQuestion_N beside
                    // RadioList_N, with N the on-page number from 1; btnSubmit_Click finds both by
                    // these names.
                    myLabel2.ID = "lblQuestion_" + mCount1.ToString();
                    myLabel2.Text = mDataReader["AutoCount1"].ToString().Trim();
                    myLabel2.Visible = false;
                    myCell1.Width = Unit.Pixel(30);
                    myCell1.Text = mCount1.ToString();
                    myCell1.Controls.Add(myLabel1);
                    myCell1.Controls.Add(myLabel2);
                    myCell2.Text = mDataReader["Question"].ToString();
                    RadioButtonList myRadioButtonList = new RadioButtonList();
                    myRadioButtonList.ID = "RadioList_" + mCount1.ToString();
                    // Only non-blank answers among Answer1 to Answer10 become items, kept in
                    // column order.
                    for (int i = 1; i < 11; i++)
                    {
                        string mAnswerNo = "Answer" + i.ToString();
                        if (!mDataReader[mAnswerNo].ToString().Trim().Equals(""))
                        {
                            ListItem myItem = new ListItem();
                            myItem.Text = mDataReader[mAnswerNo].ToString();
                            myRadioButtonList.Items.Add(myItem);
                        }
                    }
                    // Odd-numbered questions get a blue background on both of their rows with
                    // white first cells.
                    if (mCount1 % 2 == 1)
                    {
                        myRow1.BackColor = System.Drawing.Color.LightSkyBlue;
                        myRow2.BackColor = System.Drawing.Color.LightSkyBlue;
                        myCell1.BackColor = System.Drawing.Color.White;
                        myCell3.BackColor = System.Drawing.Color.White;
                    }
                    // Each question takes three table rows: number and question text, a blank cell
                    // beside the answer list, and an empty spacer row.
                    myCell3.Text = " ";
                    myCell4.Controls.Add(myRadioButtonList);
                    myRow1.Cells.Add(myCell1);
                    myRow1.Cells.Add(myCell2);
                    myTABLE.Rows.Add(myRow1);
                    myRow2.Cells.Add(myCell3);
                    myRow2.Cells.Add(myCell4);
                    myTABLE.Rows.Add(myRow2);
                    myTABLE.Rows.Add(new TableRow());
                    mCount1++;
                }
                Panel1.EnableViewState = true;
                Panel1.Controls.Add(myTABLE);
            }
            mDataReader.Close();
            cn.Close();
        }
        catch (Exception Err)
        {
            cn.Close();
            Response.Write("An error occurred preparing the alarm school test<br />" + Err.Message);
            Response.End();
        }
        mDataReader = null;
        cn = null;
        cmd = null;
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        System.Data.OleDb.OleDbConnection cn = null;
        try
        {
            myDataAccess myData = new myDataAccess(Session["connectionString"].ToString());
            cn = new System.Data.OleDb.OleDbConnection();
            string mDBPath = Server.MapPath("../App_Data/FAQuiz.mdb");
            cn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mDBPath + ";Persist Security Info=False";
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand();
            cmd.Connection = cn;
            cmd.CommandText = "SELECT NumberOfQuestions, PassingScore FROM MainSettings";
            cn.Open();
            System.Data.OleDb.OleDbDataReader myReader = cmd.ExecuteReader();
            System.Text.StringBuilder sbResults = new System.Text.StringBuilder("");
            // Stays 10 only when MainSettings has no row.
            int iNumOfQuestions = 10;
            int mCorrect = 0;
            double mPassingScore = 0.0;
            if (myReader.Read())
            {
                mPassingScore = Convert.ToDouble(myReader["PassingScore"].ToString());
                // Capped by the number of ids in the drawn list that Page_Load reloaded from
                // session earlier in this same request; a setting of 10 with 8 ids drawn gives 8.
                iNumOfQuestions = Math.Min(Convert.ToInt16(myReader["NumberOfQuestions"].ToString()), mQuestionsToCall.Split(',').Length);
            }
            myReader.Close();
            for (int i = 1; i <= iNumOfQuestions; i++)
            {
                string mControlName1 = "RadioList_" + i.ToString();
                string mControlName2 = "lblQuestion_" + i.ToString();
                System.Web.UI.Control myControl1 = Panel1.FindControl(mControlName1);
                System.Web.UI.Control myControl2 = Panel1.FindControl(mControlName2);
                // A question whose controls are not found adds nothing to mCorrect but still
                // counts in the total, so it scores as wrong.
                if (myControl1 != null && myControl2 != null)
                {
                    System.Web.UI.WebControls.RadioButtonList myRadioButtonList = (System.Web.UI.WebControls.RadioButtonList)myControl1;
                    // SelectedIndex is -1 when nothing was chosen, giving 0 here; otherwise the
                    // answer number is the item position plus one.
                    int mSelectedAnswer = myRadioButtonList.SelectedIndex + 1;
                    string mQuestionNo = ((System.Web.UI.WebControls.Label)myControl2).Text;
                    cmd.CommandText = "SELECT CorrectResponse FROM FalseAlarmQuestions WHERE AutoCount1 = " + mQuestionNo;
                    myReader = cmd.ExecuteReader();
                    if (myReader.Read())
                    {
                        int mCorrectResponse = Convert.ToInt32(myReader["CorrectResponse"].ToString());
                        if (mCorrectResponse.Equals(mSelectedAnswer))
                        {
                            mCorrect++;
                        }
                        else
                        {
                            // For a wrong answer the question and the correct answer's column are
                            // read, e.g. CorrectResponse 3 reads Answer3, and added to the review
                            // shown under the results.
                            string mCorrectItem = "Answer" + mCorrectResponse.ToString();
                            myReader.Close();
                            cmd.CommandText = "SELECT Question, " + mCorrectItem + " FROM FalseAlarmQuestions WHERE AutoCount1 = " + mQuestionNo;
                            myReader = cmd.ExecuteReader();
                            if (myReader.Read())
                            {
                                sbResults.Append("The Correct Response for question: <br /><b>Q" + i.ToString() + ". " + myReader["Question"].ToString() + "</b><br />");
                                sbResults.Append("&nbsp;&nbsp;&nbsp;(A&nbsp;#" + mCorrectResponse.ToString() + ") " + myReader[mCorrectItem].ToString() + "<br /><br />");
                            }
                        }
                    }
                    myReader.Close();
                }
            }
            cmd = null;
            cn.Close();
            cn = null;
            string mResultsOut = "";
            bool bPassedTest = false;
            string mTransType = "Alarm School (Failed)";
            // Example: 7 correct out of 10 gives 70.0, which passes when PassingScore is 70 or
            // less; the "#00.0" format shows 70 as "70.0" and 5 as "05.0".
            double mPassingRate = ((double)mCorrect / iNumOfQuestions) * 100.00;
            if (mPassingRate >= mPassingScore)
            {
                bPassedTest = true;
            }
            if (bPassedTest)
            {
                mResultsOut = "<p style='font-size: 24px; color: #008000'>Congratulations!</p>";
                mResultsOut = mResultsOut + "<p>You have passed the alarm school with a score of " + mPassingRate.ToString("#00.0") + ". Passing the test will be noted in your account history. If any questions were missed during this test, the question(s) and correct responses will be noted below.</p>";
                mTransType = "Alarm School (Passed)";
                // Only a pass adds a notes record; its remarks are the account number followed by
                // its name and address, and it is given tomorrow's and today's dates.
                string mNoteRemarks = Session["AlarmNo"].ToString() + " " + myData.getNameAndAddress(Session["AlarmNo"].ToString(), "AR");
                myData.addNotesRecord("<Default>", "<All>", "", System.DateTime.Today.AddDays(1).ToShortDateString(), mTransType, System.DateTime.Today.ToShortDateString(), mNoteRemarks, false);
            }
            else
            {
                mResultsOut = "<p style='font-size: 18px;'>Test Results</p>";
                mResultsOut = mResultsOut + "<p>Your score of " + mPassingRate.ToString("#00.0") + ", was not sufficient to pass the test. You can review the questions you missed below.</p>";
            }
            // The action record with the score is written for both outcomes, and mTransType tells
            // a pass from a fail.
            myData.addActionRecord("<Default>", Session["AlarmNo"].ToString(), "AR", mTransType, "0", "0", "0", "0", false, "", "", 0, 0, 0, "", "", 0, "", "Alarm School score: " + mPassingRate.ToString("#00.0"), "", "", 0, 0, 0);
            // Clearing the panel removes the quiz controls, leaving only the result text and the
            // review of missed questions.
            Panel1.Controls.Clear();
            Panel1.Controls.Add(new LiteralControl(mResultsOut + "<br /><br /><hr>" + sbResults.ToString()));
            btnOK1.Visible = false;
            lblLabel1.Text = "Alarm School Results";
        }
        catch (Exception Err)
        {
            if (cn != null) { cn.Close(); }
            Response.Write("An error occurred scoring the test results\r\n" + Err.Message);
            Response.End();
        }
    }
    /// <summary>
    /// Comma-separated AutoCount1 ids, placed directly in the IN list of the question query; being
    /// a field, it starts empty and is refilled in Page_Load on each request.
    /// </summary>
    protected string mQuestionsToCall = "";
}
