/*
 * Drives the share page at Page as seeded managers. A test reads the type ids from the PNN cells,
 * posts WagerTxt as "TypeId$share;" for each type, then checks tmWin's PercentNum columns and the
 * totals rows. Every test starts from Seed.Bets, where each bet has A 5, B 3, C 1 and D 1 tenths.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class ShareGoTests
{
    readonly SiteFixture site;
    /// <summary>
    /// xUnit builds a new instance for each test, so every test reseeds the shared database here
    /// and sees none of the other tests' changes.
    /// </summary>
    public ShareGoTests(SiteFixture site) { this.site = site; Seed.Bets(site); }

    const string Page = "adminZ/MWebLh/ztoday_chip_go.aspx";

    [Fact]
    public void ShareholderPassesSharesOfTwoTypesUp()
    {
        var browser = site.SignedIn("S1");
        string list = browser.Get(Page);
        // 159 is the shareholder's 3 tenths of the 530 staked over the five bets.
        Assert.Equal(new[] { "总计", "", "5", "530", "", "7,690", "", "2.65", "", "159", "" }, Html.Row(list, "总计"));
        // what the page's script does: "TmTypeId$PercentNum;" a row, the new share for 01 and 52
        var types = Regex.Matches(list, "id=\"PNN\\d+\"[^>]*>([^<]*)<").Select(m => m.Groups[1].Value).ToList();
        // Types other than 01 and 52 are posted with 3, which is S1's own share, so their rows
        // stay as seeded.
        string wager = string.Concat(types.Select(t => t + "$" + (t == "01" ? "2" : t == "52" ? "1.5" : "3") + ";"));
        string done = browser.PostBack(Page, ("WagerTxt", wager), ("ButOk", "提交走单"));
        Assert.Contains("管理走单提交完成", done);
        // Two bets are of type 01, so max here and min below check both of them at once.
        Assert.Equal(2.0, site.Scalar("SELECT max(PercentNumB) FROM tmWin WHERE TmTypeId = '01'"));
        Assert.Equal(1.5, site.Scalar("SELECT PercentNumB FROM tmWin WHERE TmTypeId = '52'"));
        Assert.Equal(3.0, site.Scalar("SELECT PercentNumB FROM tmWin WHERE TmTypeId = '54'"));
        // 150 at 2 tenths + 200 at 1.5 + 180 at 3: 30 + 30 + 54
        Assert.Equal("114", Html.Row(browser.Get(Page), "总计")[9]);
        // what S1 gave up went to the company: A 5 + 3 - 2 on 01, 5 + 3 - 1.5 on 52; 90 + 130 + 90
        Assert.Equal(6.0, site.Scalar("SELECT min(PercentNumA) FROM tmWin WHERE TmTypeId = '01'"));
        Assert.Equal(6.5, site.Scalar("SELECT PercentNumA FROM tmWin WHERE TmTypeId = '52'"));
        Assert.Equal("310", Html.Row(site.SignedIn().Get("adminZ/MWebLh/ztoday_chip_list.aspx"), "总计")[3]);
    }

    [Fact]
    public void GeneralAgentPassesSharesUpToTheShareholder()
    {
        var browser = site.SignedIn("G1");
        string list = browser.Get(Page);
        var types = Regex.Matches(list, "id=\"PNN\\d+\"[^>]*>([^<]*)<").Select(m => m.Groups[1].Value).ToList();
        // G1 keeps its 1 tenth on every type except 54, where it passes half a tenth up.
        string wager = string.Concat(types.Select(t => t + "$" + (t == "54" ? "0.5" : "1") + ";"));
        Assert.Contains("管理走单提交完成", browser.PostBack(Page, ("WagerTxt", wager), ("ButOk", "提交走单")));
        var big = site.Sql("SELECT PercentNumA, PercentNumB, PercentNumC, PercentNumD FROM tmWin WHERE TmTypeId = '54'")[0];
        // The half tenth that G1 gave up lands on B, one level above, and A stays 5.
        Assert.Equal(new object[] { 5.0, 3.5, 0.5, 1.0 }, big);
        // Whatever is passed up, each bet's four shares still sum to 10.
        Assert.Equal(0L, site.Scalar("SELECT count(*) FROM tmWin WHERE PercentNumA + PercentNumB + PercentNumC + PercentNumD <> 10"));
    }

    [Fact]
    public void AdministratorSeesTheListWithoutShareSelects()
    {
        string list = site.SignedIn("admin").Get(Page);
        Assert.Equal(5, Html.DataRows(list));
        // The administrator gets the list but neither share selects nor the submit button.
        Assert.DoesNotContain("SelectPN0", list);
        Assert.DoesNotContain("id=\"ButOk\"", list);
    }

    [Fact]
    public void ShareOutsideTheManagersOwnIsRefused()
    {
        var browser = site.SignedIn("S1");
        // 5 is more than S1's own 3 tenths and -1 is below zero, so both posts are refused.
        foreach (string wager in new[] { "01$5;", "01$-1;" })
            Assert.Contains("走单成数只能在0至3之间", browser.PostBack(Page, ("WagerTxt", wager), ("ButOk", "提交走单")));
        // A refused post writes nothing, so type 01 keeps A 5 and B 3.
        Assert.Equal(new object[] { 5.0, 3.0 }, site.Sql("SELECT min(PercentNumA), max(PercentNumB) FROM tmWin WHERE TmTypeId = '01'")[0]);
    }

    [Fact]
    public void ManagerWithoutShareOrRightOrOpenPeriodIsRefused()
    {
        // Three refusals in turn: the manager has no share of its own, the ChipGo right is
        // switched off, and the period's end has passed.
        site.Sql("UPDATE v_ManageAdmin_login SET PercentNum = 0 WHERE AdminId = 'S1'");
        Assert.Contains("成数(股份)为零不能走单", site.SignedIn("S1").Get(Page));
        site.Sql("UPDATE v_ManageAdmin_login SET PercentNum = 2, ChipGo = '0' WHERE AdminId = 'G1'");
        Assert.Contains("走单功能被禁用", site.SignedIn("G1").Get(Page));
        site.Sql("UPDATE TmNoWin SET tmwinend = '2020-01-01 00:00:00'");
        string closed = site.SignedIn("A1").Get(Page);
        Assert.Contains("已封盘不能走单", closed);
        Assert.Equal(0, Html.DataRows(closed));
    }
}
