/*
 * Checks sign-in through Login.aspx: the administrator reaches the open bet list, and a wrong
 * password, a frozen manager and a request made without signing in are each turned away.
 */
using System.Net;
using Xunit;

[Collection("site")]
public class SignInTests
{
    readonly SiteFixture site;
    public SignInTests(SiteFixture site) { this.site = site; }

    [Fact]
    public void ManagerSignsInAndOpensTheOpenBetList()
    {
        var browser = site.NewBrowser();
        string home = browser.SignIn();
        Assert.Contains("adminZ/MWebLh/ztoday_chip_list.aspx", home);
        string list = browser.Get("adminZ/MWebLh/ztoday_chip_list.aspx");
        // OK rather than a redirect shows that the session cookie set by SignIn was accepted.
        Assert.Equal(HttpStatusCode.OK, browser.Last.StatusCode);
        Assert.Contains("总计", list);
        Assert.DoesNotContain("alert(", list);
    }

    [Fact]
    public void WrongPasswordIsRefused()
    {
        string page = site.NewBrowser().SignIn("admin", "wrong");
        Assert.Contains("用户名或密码错误", page);
        Assert.DoesNotContain("ztoday_chip_list.aspx", page);
    }

    [Fact]
    public void FrozenManagerIsRefused()
    {
        // The test relies on unpass = 1 to make the sign-in refuse this manager.
        site.Sql("INSERT INTO v_ManageAdmin_login (AdminId, Adminname, pwd, CoNo, class_id, AdminLevel, unpass) VALUES ('frozen', 'F', 'pw', '123', '0101', 1, 1)");
        Assert.Contains("冻结", site.NewBrowser().SignIn("frozen", "pw"));
    }

    [Fact]
    public void PageAskedForWithoutSigningInSendsTheBrowserToLogin()
    {
        var browser = site.NewBrowser();
        browser.Get("adminZ/MWebLh/ztoday_chip_list.aspx");
        // Browser follows no redirects, so the 302 and its Location header can be checked
        // directly.
        Assert.Equal(HttpStatusCode.Found, browser.Last.StatusCode);
        Assert.EndsWith("/Login.aspx", browser.Last.Headers.Location.ToString());
    }
}
