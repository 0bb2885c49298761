using System.Web;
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
        Assert.DoesNotContain("INV-1001", browser.Html);
    }

    [Fact]
    public void CheckedInvoicesGoToThePaymentSite()
    {
        var browser = new Browser(site);
        browser.SignIn("1001", "alarm1");
        browser.Post("btnSubmit", new() { ["grdOwed$ctl02$ckPayNow"] = "on", ["grdOwed$ctl04$ckPayNow"] = "on" });
        Assert.EndsWith("/users/FISJump.aspx", browser.Url);
        browser.Post("btnContinue");
        var query = HttpUtility.ParseQueryString(new Uri(browser.Url).Query);
        Assert.StartsWith(site.BaseUrl + "/link2gov/Default.aspx?", browser.Url);
        Assert.Equal("225.00", query["PaymentAmount"]);
        Assert.Equal("1001", query["UserPart1"]);
        Assert.Equal("INV-1002,INV-1004", query["UserPart2"]);
        Assert.Contains("nothing was paid", browser.Html);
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
        Assert.Contains("disabled=\"disabled\"", browser.Html);
    }
}
