/*
 * Hands the payment to an external payment site by writing a self-submitting HTML form of hidden
 * fields to the browser. Page_Load fills three text blocks from appSettings. btnContinue_Click
 * combines merchant settings with the account number, invoice list and amount that CitizenMain
 * left in session. The fields are first joined as name=value pairs and then split apart again, so
 * their order here is the order the form posts them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class users_FISJump : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                // A missing setting makes ToString throw; the empty catch leaves the remaining
                // text blocks unset and still renders the page.
                string mPostTopText = System.Configuration.ConfigurationManager.AppSettings["Link2GovSitePostTopText"].ToString();
                string mPostMiddleText = System.Configuration.ConfigurationManager.AppSettings["Link2GovSitePostMiddleText"].ToString();
                string mPostBottomText = System.Configuration.ConfigurationManager.AppSettings["Link2GovSitePostBottomText"].ToString();
                PostTop.InnerText = mPostTopText;
                PostMiddle.InnerText = mPostMiddleText;
                PostBottom.InnerText = mPostBottomText;
            }
            catch { }
        }
    }
    protected void btnContinue_Click(object sender, EventArgs e)
    {
        string mQueryString = "";
        mQueryString = mQueryString + "MerchantCode=" + System.Configuration.ConfigurationManager.AppSettings["MerchantCodePost"].ToString();
        mQueryString = mQueryString + "&MerchantPassword=" + System.Configuration.ConfigurationManager.AppSettings["MerchantPasswordPost"].ToString();
        mQueryString = mQueryString + "&SettleCode=" + System.Configuration.ConfigurationManager.AppSettings["MerchantSettlementCodePost"].ToString();
        mQueryString = mQueryString + "&PaymentMethod=" + System.Configuration.ConfigurationManager.AppSettings["PaymentMethodPost"].ToString();
        // The session amount is parsed and written with two decimals, so 42.5 becomes "42.50" and
        // 0.5 becomes "0.50".
        mQueryString = mQueryString + "&PaymentAmount=" + Convert.ToDouble(Session["AmountPaid"].ToString()).ToString("#0.00");
        mQueryString = mQueryString + "&ReturnUrl=" + System.Configuration.ConfigurationManager.AppSettings["ReturnUrlPost"].ToString();
        mQueryString = mQueryString + "&CancelUrl=" + System.Configuration.ConfigurationManager.AppSettings["CancelUrlPost"].ToString();
        mQueryString = mQueryString + "&PostUrl=" + System.Configuration.ConfigurationManager.AppSettings["PostUrlPost"].ToString();
        mQueryString = mQueryString + "&UserPart1=" + Session["AlarmNo"].ToString();
        mQueryString = mQueryString + "&UserPart2=" + Session["InvoicesPaid"].ToString();
        mQueryString = mQueryString + "&UserPart3=" + System.Configuration.ConfigurationManager.AppSettings["Link2GovPostAgencyCode"].ToString();
        // The last three user fields are always posted with empty values.
        mQueryString = mQueryString + "&UserPart4=";
        mQueryString = mQueryString + "&UserPart5=";
        mQueryString = mQueryString + "&UserPart6=";
        string mURL = System.Configuration.ConfigurationManager.AppSettings["Link2GovSitePost"].ToString();
        Response.Clear();
        Response.Write("<html><body onload=\"document.forms[0].submit()\"><form method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(mURL) + "\">");
        foreach (string mField in mQueryString.Split('&'))
        {
            // Splitting at the first '=' only keeps any '=' inside a value, such as in a URL
            // setting, as part of that value; names are written as they are, values are
            // attribute-encoded.
            string[] mPair = mField.Split(new char[] { '=' }, 2);
            Response.Write("<input type=\"hidden\" name=\"" + mPair[0] + "\" value=\"" + HttpUtility.HtmlAttributeEncode(mPair[1]) + "\" />");
        }
        // Browsers without script get a visible Continue button; Response.End stops normal page
        // rendering, so only this form is sent.
        Response.Write("<noscript><input type=\"submit\" value=\"Continue\" /></noscript></form></body></html>");
        Response.End();
    }
}
