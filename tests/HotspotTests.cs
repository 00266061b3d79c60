/*
 * Checks the live hotspot pages, which spread today's bets over the 49 numbers, and the supplement
 * and download pages beside them. The data page answers with one line of text, which Parse splits
 * into an entry for each number and a totals part. Other tests post to the supplement page and
 * read the data page again to see the effect, or check that bad input writes no supplement row.
 */
using System.Linq;
using Xunit;

[Collection("site")]
public class HotspotTests
{
    readonly SiteFixture site;
    public HotspotTests(SiteFixture site) { this.site = site; Seed.Bets(site); }

    /// <summary>The answer's 49 entries by number: "rate/stake/rebate/supplement", then the totals.</summary>
    static (System.Collections.Generic.Dictionary<string, string[]> numbers, string totals) Parse(string answer)
    {
        // The answer is GetMessage= followed by 49 number entries and the totals, all separated by
        // ';'. Each entry is number/rate/stake/rebate/supplement, and a field with nothing in it
        // is empty.
        Assert.StartsWith("GetMessage=", answer);
        var parts = answer.Substring("GetMessage=".Length).Split(';');
        Assert.Equal(50, parts.Length);
        // Each entry is keyed by its first field, the number, and keeps the other fields from
        // index 0, so [1] is the stake and [3] the supplement. A repeated number would make
        // ToDictionary throw.
        return (parts.Take(49).ToDictionary(p => p.Split('/')[0], p => p.Split('/').Skip(1).ToArray()), parts[49]);
    }

    [Fact]
    public void HotspotDataSpreadsEachBetOverItsNumbers()
    {
        var (numbers, totals) = Parse(site.SignedIn().Get("adminZ/MWebLh/ztoday_chip_hotspot_data.aspx"));
        // 05 direct 100 + odd 195/24; 49 direct 50 + 1/40 of odd 200, horse 80 and big 100 + horse 78/5
        Assert.Equal(new[] { "41.5", "108", "1", "" }, numbers["05"]);
        Assert.Equal("75", numbers["49"][1]);
        Assert.Equal("24", numbers["01"][1]);
        Assert.Equal("28", numbers["25"][1]);
        Assert.Equal("4", numbers["26"][1]);
        // 02 gets no share of any bet, so its stake field is empty.
        Assert.Equal("", numbers["02"][1]);
        Assert.Equal("530/3/", totals);
    }

    [Fact]
    public void HotspotDataFollowsClassesSharesAndOrder()
    {
        var browser = site.SignedIn();
        // tmclassid lists class ids, each closed by a dot. 01. keeps only the direct-number bets,
        // 100 on 05 and 50 on 49, which make 150.
        var (direct, directTotals) = Parse(browser.Get("adminZ/MWebLh/ztoday_chip_hotspot_data.aspx?tmclassid=01."));
        Assert.Equal("100", direct["05"][1]);
        Assert.Equal("150/2/", directTotals);
        // tmGf=2 halves each stake, so 100 becomes 50.
        var (shares, _) = Parse(browser.Get("adminZ/MWebLh/ztoday_chip_hotspot_data.aspx?tmclassid=01.&tmGf=2"));
        Assert.Equal("50", shares["05"][1]);
        // With tmItem=2 and tmOrder=2 the list starts with 05, whose 108 is the largest stake.
        string sorted = browser.Get("adminZ/MWebLh/ztoday_chip_hotspot_data.aspx?tmItem=2&tmOrder=2");
        Assert.StartsWith("GetMessage=05/41.5/108/", sorted);
    }

    [Fact]
    public void SmallPageChecksTheClassesAsked()
    {
        // 01.15. asks for two classes, whose boxes are Chktm0 and Chktm4; the select-all box stays
        // unchecked.
        string page = site.SignedIn().Get("adminZ/MWebLh/ztoday_chip_hotspot_small.aspx?tmclassid=01.15.");
        Assert.Contains("id=\"Chktm0\" type=\"checkbox\" value=\"01\" checked=\"checked\"", page);
        Assert.Contains("id=\"Chktm4\" type=\"checkbox\" value=\"15\" checked=\"checked\"", page);
        Assert.DoesNotContain("id=\"chkall\" type=\"checkbox\" checked", page);
    }

    [Fact]
    public void SupplementSettingAndBetsAreSavedAndShown()
    {
        var browser = site.SignedIn();
        const string page = "adminZ/MWebLh/ztoday_chip_hotspot.aspx";
        Assert.Contains(">26001</span>", browser.Get(page));
        // The event target alone runs the max-amount save, and 5000 shows in the field afterwards.
        browser.PostBack(page, ("__EVENTTARGET", "ButMaxChipWinMoney"), ("TxtMaxMoney", "5000"));
        Assert.Contains("value=\"5000\"", browser.Get(page));
        // WagerTxt holds number/amount pairs, each closed by ';': here 100 on 05 and 50 on 49.
        string done = browser.PostBack(page, ("WagerTxt", "05/100;49/50;"), ("ButSaveCje", "补货"));
        Assert.Contains("金额提交完成", done);
        // Both are written as supplement bets of class 01 for period 26001, with PercentNumA 10.
        Assert.Equal(2L, site.Scalar("SELECT count(*) FROM tmWin WHERE ChipSupplement = 1 AND TmClassId = '01' AND tmDateNo = 26001 AND PercentNumA = 10"));
        var (numbers, totals) = Parse(browser.Get("adminZ/MWebLh/ztoday_chip_hotspot_data.aspx"));
        // The data page shows them in the supplement field and at the end of the totals: 100 + 50
        // = 150.
        Assert.Equal("100", numbers["05"][3]);
        Assert.Equal("50", numbers["49"][3]);
        Assert.EndsWith("/150", totals);
    }

    [Fact]
    public void BadSupplementNumberOrAmountOrStoppedTypeOrClosedPeriodWritesNothing()
    {
        var browser = site.SignedIn();
        const string page = "adminZ/MWebLh/ztoday_chip_hotspot.aspx";
        // 50 is outside 01 to 49 and abc is no amount, so each post is refused.
        Assert.Contains("号码错误", browser.PostBack(page, ("WagerTxt", "05/100;50/10;"), ("ButSaveCje", "补货")));
        Assert.Contains("金额错误", browser.PostBack(page, ("WagerTxt", "05/abc;"), ("ButSaveCje", "补货")));
        // The finally block clears the stop flag, so later tests on the shared site see type 01
        // open again.
        site.Sql("UPDATE TmType SET TmTypeStop = 1 WHERE TmTypeId = '01'");
        try
        {
            Assert.Contains("已停止下注", browser.PostBack(page, ("WagerTxt", "05/100;"), ("ButSaveCje", "补货")));
        }
        finally
        {
            site.Sql("UPDATE TmType SET TmTypeStop = 0 WHERE TmTypeId = '01'");
        }
        // closed and drawn: a supplement on the drawn 07 would be a sure win
        site.Sql("UPDATE TmNoWin SET tmwinend = '2020-01-01 00:00:00', WinState = 1, TmZm = 7");
        Assert.Contains("已封盘不能提交", browser.PostBack(page, ("WagerTxt", "07/10;"), ("ButSaveCje", "补货")));
        // None of the refused posts wrote a supplement row.
        Assert.Equal(0L, site.Scalar("SELECT count(*) FROM tmWin WHERE ChipSupplement = 1"));
    }

    [Fact]
    public void DownloadListsTodaysBetsAfterTheGivenOne()
    {
        var browser = site.SignedIn();
        Assert.Contains("ztoday_chip_Download_Data.aspx", browser.Get("adminZ/MWebLh/ztoday_chip_Download.aspx"));
        long first = (long)site.Scalar("SELECT min(sysid) FROM tmWin");
        // Sysid is the last id the caller already has, and the answer lists the bets after it.
        string answer = browser.Get("adminZ/MWebLh/ztoday_chip_Download_Data.aspx?Sysid=" + first);
        // Rows are separated by \n\r and columns by tabs; four of the five seeded bets come after
        // the first.
        var lines = answer.Substring("GetMessage=".Length).Split("\n\r");
        Assert.Equal(4, lines.Length);
        var cols = lines[0].Split('\t');
        // The first row is the next bet: its id, period 26001, type 52, value 单, and its stake 200
        // in the seventh column.
        Assert.Equal(new[] { (first + 1).ToString(), "26001", "52", "单" }, cols.Take(4));
        Assert.Equal("200", cols[6]);
        // A browser that is not signed in gets an empty answer.
        Assert.Equal("", site.NewBrowser().Get("adminZ/MWebLh/ztoday_chip_Download_Data.aspx?Sysid=0"));
    }
}
