/*
 * Checks that a wrong password stays on the sign-in page with a message and gives no access to the
 * account page, while the right one reaches it.
 */
using Xunit;

[Collection("site")]
public class SignInTests(Site site)
{
    [Fact]
    public void RightPasswordReachesTheAccountAndAWrongOneStays()
    {
        var browser = new Browser(site);
        browser.SignIn("1001", "wrong1");
        Assert.EndsWith("/users/Default.aspx", browser.Url);
        Assert.Contains("The account number or password is not correct", browser.Html);
        // Without a signed-in session the account page sends the browser back to sign-in.
        browser.Get("/users/CitizenMain.aspx");
        Assert.EndsWith("/users/Default.aspx", browser.Url);

        browser.SignIn("1001", "alarm1");
        Assert.EndsWith("/users/CitizenMain.aspx", browser.Url);
        Assert.Contains("Smith, John", browser.Html);
    }
}
