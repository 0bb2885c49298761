/*
 * Checks the history page: its frame must load a PDF holding the account's name, every expected
 * entry in date order and the amounts per invoice, and an account without history must get a
 * message instead.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class HistoryTests(Site site)
{
    [Fact]
    public async Task HistoryIsAPdfInDateOrder()
    {
        var browser = new Browser(site);
        browser.SignIn("1001", "alarm1");
        browser.Get("/History/History2.aspx");
        // The frame's link is relative (../PDFs/), so it is resolved against the page's own URL.
        string link = Regex.Match(browser.Html, "<iframe src=\"(\\.\\./PDFs/[^\"]+\\.pdf)\"").Groups[1].Value;
        string pdf = Path.GetTempFileName();
        File.WriteAllBytes(pdf, await new HttpClient().GetByteArrayAsync(new Uri(new Uri(browser.Url), link)));
        string text = Site.Run("pdftotext", $"-layout {pdf} -");
        Assert.Contains("Smith, John", text);
        string[] entries = ["R-2601", "Warning Letter", "INV-1001", "INV-1002", "R-2605", "INV-1003", "INV-1004"];
        Assert.All(entries, entry => Assert.Contains(entry, text));
        // Ordering the entries by where they occur in the text must leave the list unchanged.
        Assert.Equal(entries, entries.OrderBy(entry => text.IndexOf(entry)));
        Assert.DoesNotContain("R-2603", text);
        // Charge, paid and owed for one invoice: 100 less 25 paid leaves 75.
        Assert.Matches(@"INV-1003\s+\$100\.00\s+\$25\.00\s+\$75\.00", text);
    }

    [Fact]
    public void AccountWithoutHistoryIsTold()
    {
        var browser = new Browser(site);
        browser.SignIn("1002", "secret2");
        Assert.Contains("No user history generated for account: 1002", browser.Get("/History/History2.aspx"));
    }
}
