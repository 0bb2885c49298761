/*
 * Checks the account page and the payment hand-off on the shared site, signing in as seeded
 * accounts. The tests cover the name and address, the false alarm count, the amount owed and the
 * listed outstanding invoices. They also cover the route from checked invoices to the payment
 * form, and the refusals when nothing is checked or nothing is owed.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class AccountTests(Site site)
{
    [Fact]
    public void AccountShowsItsDetailsAndOutstandingInvoices()
    {
        var browser = new Browser(site);
        browser.SignIn("1001", "alarm1");
        Assert.Contains("Smith, John<br>12 Oak Street<br>Springfield, IL 62701", browser.Html);
        Assert.Contains("<span id=\"lblFAs\">4</span>", browser.Html);
        Assert.Contains("$300.00", browser.Html);
        Assert.Contains("INV-1002", browser.Html);
        Assert.Contains("INV-1004", browser.Html);
        // An invoice that is in the history but not outstanding must be left out of the list.
        Assert.DoesNotContain("INV-1001", browser.Html);
    }

    [Fact]
    public void CheckedInvoicesGoToThePaymentSite()
    {
        var browser = new Browser(site);
        browser.SignIn("1001", "alarm1");
        // GridView names its header row ctl01, so ctl02 and ctl04 are the first and third invoice
        // rows.
        browser.Post("btnSubmit", new() { ["grdOwed$ctl02$ckPayNow"] = "on", ["grdOwed$ctl04$ckPayNow"] = "on" });
        Assert.EndsWith("/users/FISJump.aspx", browser.Url);
        browser.Post("btnContinue");
        Assert.EndsWith("/users/FISJump.aspx", browser.Url);
        Assert.Contains("<form method=\"post\" action=\"/link2gov/Default.aspx\">", browser.Html);
        // Collects every name and value pair in the page so the form can be posted on as a browser
        // would.
        var fields = Regex.Matches(browser.Html, "name=\"(\\w+)\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // The total of the two checked invoices, listed in UserPart2 in row order.
        Assert.Equal("225.00", fields["PaymentAmount"]);
        Assert.Equal("1001", fields["UserPart1"]);
        Assert.Equal("INV-1002,INV-1004", fields["UserPart2"]);
        Assert.Contains("MerchantPassword", fields.Keys);
        using var http = new HttpClient();
        // Posts the collected fields straight to the payment page, which must echo the amount and
        // report that nothing was paid.
        string payment = http.PostAsync(site.BaseUrl + "/link2gov/Default.aspx", new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
        Assert.Contains("Amount: 225.00", payment);
        Assert.Contains("nothing was paid", payment);
    }

    [Fact]
    public void SubmittingNoInvoiceAsksForOne()
    {
        var browser = new Browser(site);
        browser.SignIn("1001", "alarm1");
        browser.Post("btnSubmit");
        Assert.EndsWith("/users/CitizenMain.aspx", browser.Url);
        Assert.Contains("One or more Invoices must be selected before continuing", browser.Html);
    }

    [Fact]
    public void AccountWithNothingOutstandingCannotPay()
    {
        var browser = new Browser(site);
        browser.SignIn("1002", "secret2");
        Assert.Contains("No outstanding Invoices found at this time", browser.Html);
        // The pay button is rendered disabled.
        Assert.Contains("disabled=\"disabled\"", browser.Html);
    }
}
