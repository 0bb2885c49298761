/*
 * Checks the password change page. Bad input must be refused with a message and leave the stored
 * password alone. A good change must be stored, must be announced by mail to the account's address
 * without the new password, and must allow sign-in with the new password.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;

[Collection("site")]
public class PasswordTests(Site site)
{
    private Browser ResetPage(string account, string password)
    {
        var browser = new Browser(site);
        browser.SignIn(account, password);
        browser.Get("/users/userReset.aspx");
        return browser;
    }

    /// <summary>
    /// Posts the current password, the new one and its repeat.
    /// </summary>
    private static string Change(Browser browser, string current, string newPassword, string repeat) => browser.Post("btnSubmit",
        new() { ["txtPassword"] = current, ["txtNewPassword"] = newPassword, ["txtNewPassword2"] = repeat });

    [Theory]
    [InlineData("brown33", "newpass9", "newpass8", "New password must match verification")]
    [InlineData("brown33", "short", "short", "Passwords must be between 6 and 12 Characters long")]
    [InlineData("wrong33", "newpass9", "newpass9", "Unable to verify current password")]
    public void BadChangeIsRefused(string current, string newPassword, string repeat, string message)
    {
        Assert.Contains(message, Change(ResetPage("1003", "brown33"), current, newPassword, repeat));
        // Reads the stored password straight from the database to prove the refusal changed
        // nothing.
        Assert.Equal("brown33", Site.Sql("Alarms.mdb", "SELECT Password FROM ALARM_LICENSES WHERE AlarmNo = '1003'"));
    }

    [Theory]
    [InlineData("1003", "brown33", "abrown@example.com")]
    [InlineData("1004", "green44", "rentals@example.com")]
    public async Task GoodChangeIsStoredAndMailed(string account, string password, string mailedTo)
    {
        // The mail sent after a change is received on loopback port 2525; the listener starts
        // before the change is posted so the connection is there to accept.
        var smtp = new TcpListener(IPAddress.Loopback, 2525);
        smtp.Start();
        var mail = Task.Run(() => Receive(smtp));
        Assert.Contains("Password Changed", Change(ResetPage(account, password), password, "newpass9", "newpass9"));
        // WaitAsync throws a TimeoutException if no message arrives within 30 seconds.
        string conversation = await mail.WaitAsync(TimeSpan.FromSeconds(30));
        smtp.Stop();
        Assert.Contains($"RCPT TO:<{mailedTo}>", conversation);
        Assert.Contains($"Account {account} has now been changed.", conversation);
        // The mail must not carry the new password.
        Assert.DoesNotContain("newpass9", conversation);
        var again = new Browser(site);
        again.SignIn(account, "newpass9");
        Assert.EndsWith("/users/CitizenMain.aspx", again.Url);
    }

    // A small SMTP server: takes one message and returns the whole conversation from the client.
    private static string Receive(TcpListener smtp)
    {
        using var client = smtp.AcceptTcpClient();
        var reader = new StreamReader(client.GetStream());
        var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
        var conversation = new System.Text.StringBuilder();
        bool data = false;
        writer.WriteLine("220 localhost");
        // The loop ends on QUIT or when the client closes the stream; QUIT itself is not recorded.
        for (string? line; (line = reader.ReadLine()) != null && line != "QUIT";)
        {
            conversation.AppendLine(line);
            // Outside a message each command gets 250, except DATA, which gets 354; inside, lines
            // are recorded unanswered until "." ends the message and gets 250. So MAIL, RCPT,
            // DATA, two body lines and "." draw 250, 250, 354, then one 250.
            if (data && line == ".") data = false;
            else if (data) continue;
            else data = line == "DATA";
            writer.WriteLine(data ? "354 go on" : "250 ok");
        }
        writer.WriteLine("221 bye");
        return conversation.ToString();
    }
}
