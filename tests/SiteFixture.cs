/*
 * Starts the site once for every test of the "site" collection. It copies web/ to a temporary
 * folder, builds App_Data/backoffice.db from db/schema.sql, runs start.sh on two free loopback
 * ports and waits until Login.aspx answers. Sql and Scalar reach the same database file the site
 * uses. Browser keeps cookies and posts forms back with their hidden fields, and Html pulls rows
 * and counts out of the pages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

/// <summary>
/// Serves a copy of web/ with a fresh database through start.sh on free loopback ports, for all
/// the tests of the "site" collection, and stops it afterwards.
/// </summary>
public sealed class SiteFixture : IDisposable
{
    public readonly string Root;
    public readonly string BaseUrl;
    readonly string web;
    readonly Process host;

    public SiteFixture()
    {
        // Four levels above the test output folder, where web/, db/schema.sql and start.sh are
        // looked for.
        Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        // A new folder for each fixture, so the copied site and its database never clash with
        // another run.
        web = Path.Combine(Path.GetTempPath(), "backoffice-" + Guid.NewGuid().ToString("N"));
        Copy(Path.Combine(Root, "web"), web);
        string appData = Path.Combine(web, "App_Data");
        // Any App_Data that came with the copy is dropped, so the database is always built fresh
        // from the schema.
        if (Directory.Exists(appData)) Directory.Delete(appData, true);
        Directory.CreateDirectory(appData);
        using (var db = new SqliteConnection("Data Source=" + Path.Combine(appData, "backoffice.db")))
        {
            db.Open();
            var create = db.CreateCommand();
            create.CommandText = File.ReadAllText(Path.Combine(Root, "db/schema.sql"));
            create.ExecuteNonQuery();
        }
        // start.sh gets both ports and the web root through the environment.
        int port = FreePort(), fcgiPort = FreePort();
        BaseUrl = "http://127.0.0.1:" + port + "/";
        var start = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh")) { RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["PORT"] = port.ToString();
        start.Environment["FCGI_PORT"] = fcgiPort.ToString();
        start.Environment["WEB_ROOT"] = web;
        host = Process.Start(start);
        // Both streams are read and thrown away, so the redirected pipes cannot fill up and stall
        // the host.
        host.OutputDataReceived += (s, e) => { };
        host.ErrorDataReceived += (s, e) => { };
        host.BeginOutputReadLine();
        host.BeginErrorReadLine();
        var client = new HttpClient();
        // Polls every 500 ms until Login.aspx answers OK. Connection errors are swallowed for the
        // first 120 tries, about a minute, and after that they fail the fixture.
        for (int i = 0; ; i++)
        {
            try
            {
                if (client.GetAsync(BaseUrl + "Login.aspx").Result.StatusCode == HttpStatusCode.OK) break;
            }
            catch (AggregateException) when (i < 120) { }
            Thread.Sleep(500);
        }
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Runs SQL on the site's database with @p0, @p1... bound to the values.</summary>
    public List<object[]> Sql(string sql, params object[] values)
    {
        // Default Timeout=10 lets a command wait up to ten seconds on a lock that the running site
        // holds.
        using var db = new SqliteConnection("Data Source=" + Path.Combine(web, "App_Data/backoffice.db") + ";Default Timeout=10");
        db.Open();
        var command = db.CreateCommand();
        command.CommandText = sql;
        // A null value is bound as DBNull, so SQL receives NULL.
        for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        var rows = new List<object[]>();
        using var reader = command.ExecuteReader();
        // sql may hold several statements. Rows of every result set go into one list, and
        // statements without rows add none.
        do
        {
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
        } while (reader.NextResult());
        return rows;
    }

    /// <summary>
    /// The first column of the first row, or null when the query returns no row.
    /// </summary>
    public object Scalar(string sql, params object[] values) => Sql(sql, values).FirstOrDefault()?[0];

    public Browser NewBrowser() => new Browser(BaseUrl);

    /// <summary>A browser signed in as the administrator, or as a manager of Seed (password "pw").</summary>
    public Browser SignedIn(string adminId = "admin")
    {
        var browser = NewBrowser();
        // Seed's managers all use "pw", and only admin has a password of its own.
        browser.SignIn(adminId, adminId == "admin" ? "admin123" : "pw");
        return browser;
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree that bash started. A host that has already exited
        // throws InvalidOperationException, which is ignored.
        try { host.Kill(true); host.WaitForExit(10000); } catch (InvalidOperationException) { }
        Directory.Delete(web, true);
    }
}

/// <summary>
/// Classes marked [Collection("site")] share one SiteFixture and are not run in parallel with each
/// other by xUnit, so database state carries from one test to the next.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

/// <summary>A browser of the site: keeps the cookies, follows no redirect, posts back forms.</summary>
public sealed class Browser
{
    readonly HttpClient client;
    public HttpResponseMessage Last;

    public Browser(string baseUrl)
    {
        // Cookies stay in the handler's container for the browser's lifetime, and redirects come
        // back as they are.
        client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(baseUrl) };
    }

    public string Get(string path, string referrer = null)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, path);
        if (referrer != null) request.Headers.Referrer = new Uri(referrer);
        Last = client.SendAsync(request).Result;
        return Last.Content.ReadAsStringAsync().Result;
    }

    /// <summary>Posts the form of the page at path back with its hidden fields and these fields.</summary>
    public string PostBack(string path, params (string name, string value)[] fields) => PostForm(path, Get(path), fields);

    /// <summary>Posts the form of page, got from path earlier, back with these fields.</summary>
    public string PostForm(string path, string page, params (string name, string value)[] fields)
    {
        var form = new Dictionary<string, string>();
        // Only hidden inputs written as type, then name, then value are picked up. Their values
        // are HTML-decoded before being posted again, and the given fields overwrite them.
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (var (name, value) in fields) form[name] = value;
        Last = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        return Last.Content.ReadAsStringAsync().Result;
    }

    public string SignIn(string adminId = "admin", string pwd = "admin123") =>
        PostBack("Login.aspx", ("TxtAdminId", adminId), ("TxtPwd", pwd), ("ButLogin", "登录"));
}

public static class Html
{
    /// <summary>The texts of the cells of the first table row that holds text, tags stripped.</summary>
    public static string[] Row(string html, string text)
    {
        // Rows match lazily, up to the first </tr>, and text is searched in the row's raw HTML,
        // tags included. A cell's inner tags become spaces and are trimmed, and null comes back
        // when no row matches.
        foreach (Match row in Regex.Matches(html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
            if (row.Value.Contains(text))
                return Regex.Matches(row.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
                    .Select(c => Regex.Replace(c.Groups[1].Value, "<[^>]*>", " ").Trim()).ToArray();
        return null;
    }

    /// <summary>The number of data rows (class m_rig) of a report.</summary>
    public static int DataRows(string html) => Regex.Matches(html, "class=\"m_rig\"").Count;
}
