/*
 * Starts the site once for every test class in the "site" collection and offers helpers to run
 * tools and query its SQLite files. Site deletes the databases, picks a free port, runs start.sh
 * and polls until the sign-in page answers; Dispose kills the server. Browser keeps cookies and
 * posts ASP.NET pages back with their hidden state.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// The site started by start.sh on a free port, with its databases made afresh from their .sql files.
public sealed class Site : IDisposable
{
    /// <summary>
    /// Four levels up from the test build folder (tests/bin/&lt;config&gt;/&lt;framework&gt;/) is
    /// the repository root.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly string BaseUrl;
    private readonly Process process;

    public Site()
    {
        // Deleting the .mdb files is what makes start.sh build them again.
        foreach (var db in Directory.GetFiles(Path.Combine(Root, "src/App_Data"), "*.mdb"))
            File.Delete(db);
        // Port 0 lets the system choose a free port, and the listener is stopped so start.sh can
        // bind that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        BaseUrl = $"http://127.0.0.1:{port}";
        process = Process.Start(new ProcessStartInfo("bash", $"start.sh {port}") { WorkingDirectory = Root })!;
        using var http = new HttpClient();
        // Polls once a second for up to five minutes, giving up early if start.sh exits.
        for (var until = DateTime.Now.AddMinutes(5); DateTime.Now < until && !process.HasExited; Thread.Sleep(1000))
        {
            try
            {
                if (http.GetAsync(BaseUrl + "/users/Default.aspx").Result.IsSuccessStatusCode) return;
            }
            catch (AggregateException) { }
        }
        // Kill(true) ends the whole process tree, including the server start.sh launched.
        process.Kill(true);
        throw new TimeoutException("start.sh did not serve the sign-in page");
    }

    public void Dispose() => process.Kill(true);

    public static string Run(string file, string arguments)
    {
        using var p = Process.Start(new ProcessStartInfo(file, arguments) { RedirectStandardOutput = true })!;
        // Standard output is read to the end before WaitForExit, so a full pipe cannot stall the
        // tool; the result is trimmed.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output.Trim();
    }

    /// <summary>
    /// The query is wrapped in double quotes on the command line, so it must not contain any
    /// itself.
    /// </summary>
    public static string Sql(string db, string query) => Run("sqlite3", $"{Path.Combine(Root, "src/App_Data", db)} \"{query}\"");
}

// A browser with cookies: gets pages and posts the page it shows back with its hidden fields and a button.
public class Browser(Site site)
{
    /// <summary>
    /// The cookie container keeps the session cookie between requests, and BaseAddress lets tests
    /// pass paths such as /users/Default.aspx.
    /// </summary>
    private readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.BaseUrl) };
    public string Url = "", Html = "";

    public string Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, url));

    public string Post(string button, Dictionary<string, string>? fields = null)
    {
        // Only hidden inputs written in the order type, name, id, value are matched, the form in
        // which ASP.NET renders its view state fields.
        var form = Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        // ASP.NET tells which button was pressed from its name in the form; fields passed in then
        // override any hidden value.
        form[button] = button;
        foreach (var field in fields ?? new()) form[field.Key] = field.Value;
        return Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(form) });
    }

    public string SignIn(string account, string password)
    {
        Get("/users/Default.aspx");
        return Post("btnSignIn", new() { ["txtAlarmNo"] = account, ["txtPassword"] = password });
    }

    private string Send(HttpRequestMessage request)
    {
        var response = http.Send(request);
        // HttpClient follows redirects, so Url is the final address, which is how tests see
        // CitizenMain.aspx after sign-in.
        Url = response.RequestMessage!.RequestUri!.ToString();
        Html = response.Content.ReadAsStringAsync().Result;
        return Html;
    }
}
