/*
 * Shows study pages from the TestPages table of FAQuiz.mdb one at a time, in PageNo order, with
 * first, previous, next and last buttons and a button that leads to UserTest.aspx. loadPage runs
 * the query it is given and puts the first row's PageText into Panel1 as raw HTML. It also stores
 * that row's PageNo in lblCurrentPage, whose text the previous and next handlers read on the
 * following postback. The panel content is not rebuilt on later requests, so each request shows
 * only the page it loads.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class users_userSchool : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnFirst_Click(new object(), new System.EventArgs());
        }
    }
    protected void btnFirst_Click(object sender, EventArgs e)
    {
        // With no pages at all, the request ends with a message instead of an empty viewer.
        if (loadPage("SELECT TOP 1 * FROM TestPages ORDER By PageNo").Equals(false))
        {
            Response.Write("No test pages where found for viewing at this time");
            Response.End();
        }
    }
    protected void btnPrevious_Click(object sender, EventArgs e)
    {
        string mCurrentPage = lblCurrentPage.Text;
        bool bFound = false;
        if (!mCurrentPage.Equals(""))
        {
            // Loads the nearest lower PageNo; on the first page none is found, and the first page
            // is shown again.
            bFound = loadPage("SELECT TOP 1 * FROM TestPages WHERE PageNo < " + mCurrentPage + " ORDER By PageNo DESC");
            if (bFound.Equals(false))
            {
                btnFirst_Click(sender, e);
            }
        }
        else
        {
            btnFirst_Click(sender, e);
        }
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        string mCurrentPage = lblCurrentPage.Text;
        bool bFound = false;
        if (!mCurrentPage.Equals(""))
        {
            // Example: with pages 1, 2, 3 and 5 and current page 3, this loads 5; from 5 nothing
            // is found, and the last page is loaded again.
            bFound = loadPage("SELECT TOP 1 * FROM TestPages WHERE PageNo > " + mCurrentPage + " ORDER By PageNo");
            if (bFound.Equals(false))
            {
                btnLast_Click(sender, e);
            }
        }
        else
        {
            btnLast_Click(sender, e);
        }
    }
    protected void btnLast_Click(object sender, EventArgs e)
    {
        loadPage("SELECT TOP 1 * FROM TestPages ORDER By PageNo DESC");
    }
    protected void btnTakeSchool_Click(object sender, EventArgs e)
    {
        Response.Redirect("UserTest.aspx");
    }
    public bool loadPage(string mSQL)
    {
        if (mSQL.Equals(""))
        {
            return false;
        }
        string mDBPath = "";
        // iLine names the step reached, and the error message reports it together with the
        // database path and the query.
        string iLine = "1 Connect";
        try
        {
            System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection();
            mDBPath = Server.MapPath("../App_Data/FAQuiz.mdb");
            string mUseAceDriver = System.Configuration.ConfigurationManager.AppSettings["UseAceMDBDriver"].ToString();
            // A setting of "True" in any case selects the ACE provider; any other value uses Jet.
            if (mUseAceDriver.Equals("True", StringComparison.InvariantCultureIgnoreCase))
            {
                cn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + mDBPath + ";Persist Security Info=False";
            }
            else
            {
                cn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mDBPath + ";Persist Security Info=False";
            }
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand();
            cmd.Connection = cn;
            cmd.CommandText = mSQL;
            iLine = "2 open";
            cn.Open();
            // CloseConnection makes closing the reader also close the connection, which covers the
            // no-row path, where only the reader is closed.
            System.Data.OleDb.OleDbDataReader myReader = cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            iLine = "3 Read";
            if (myReader.Read())
            {
                lblCurrentPage.Text = myReader["PageNo"].ToString();
                Panel1.Controls.Add(new LiteralControl(myReader["PageText"].ToString()));
                iLine = "4 Close";
                myReader.Close();
                cn.Close();
                cn = null;
                return true;
            }
            myReader.Close();
            myReader = null;
            cn = null;
            // False means the query returned no row; the navigation handlers respond by loading
            // the first or last page.
            return false;
        }
        catch (Exception Err)
        {
            Response.Write("An error occurred loading the alarm school<br />" + Err.Message + "<br />Path=" + mDBPath + "<br />" + iLine + "<br />" + mSQL);
            Response.End();
            return false;
        }
    }
}
