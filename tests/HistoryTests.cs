/*
 * Checks the history report pages, which sum settled bets by type, by member and by period over a
 * date range. The constructor settles the five seeded bets as losses of their stake, except the
 * bet on 49, which wins 2025. It also moves M1's bets to period 26000 on 12-05, so a range that
 * starts on 12-11 keeps only M2's bets. Totals are read from the row that holds the total caption.
 */
using Xunit;

[Collection("site")]
public class HistoryTests
{
    readonly SiteFixture site;

    /// <summary>The five bets paid out: M1's in period 26000 on 12-05, M2's in 26001 on 12-13.</summary>
    public HistoryTests(SiteFixture site)
    {
        this.site = site;
        Seed.Bets(site);
        // M1's two bets stake 300 and lose all of it. M2's three bets stake 230 and net 2025 - 80
        // - 100 = 1845.
        site.Sql("UPDATE tmWin SET manageover = 1, tmwinje = -tmje; UPDATE tmWin SET tmwinje = 2025 WHERE tmnoValue = '49';"
            + "UPDATE tmWin SET tmDateNo = 26000, userDate = '2026-12-05 10:00:00' WHERE UserId = 'M1'");
    }

    // typed unpadded: as text, 2026-12-05 would come before 2026-12-1
    const string December = "&date_start=2026-12-1&date_end=2026-12-31";

    [Fact]
    public void SumsByTypeOverTheDateRange()
    {
        var browser = site.SignedIn();
        string month = browser.Get("adminZ/MWebLh/zhistory_data_sum.aspx?UserId=admin" + December);
        Assert.Equal(5, Html.DataRows(month));
        // stake 530, result 2025 - 100 - 200 - 80 - 100 = 1545, the A half of it 772.5
        Assert.Equal(new[] { "总计", "5", "530", "530", "5", "1545", "772.5" }, Html.Row(month, "总计"));
        string later = browser.Get("adminZ/MWebLh/zhistory_data_sum.aspx?UserId=admin&date_start=2026-12-11&date_end=2026-12-31");
        Assert.Equal(3, Html.DataRows(later));
        // The range from 12-11 leaves out M1's bets dated 12-05: 530 - 300 = 230 staked, -300 gone
        // from the result for 1845, and half of that is 922.5.
        Assert.Equal(new[] { "总计", "3", "230", "230", "2", "1845", "922.5" }, Html.Row(later, "总计"));
    }

    [Fact]
    public void SumsOneRowAPeriodAndTypeBetOnSeveralDays()
    {
        // Each extra special bet on 07 is settled as a loss and dated on its own day inside the
        // range.
        foreach (var (stake, day) in new[] { (60.0, "2026-12-11"), (40.0, "2026-12-12") })
            site.Sql("UPDATE tmWin SET manageover = 1, tmwinje = -tmje, userDate = @p1 WHERE sysid = @p0", Seed.Bet(site, "M2", "A2", "01", "01", "07", stake, 41.5), day + " 10:00:00");
        string page = site.SignedIn().Get("adminZ/MWebLh/zhistory_data_sum.aspx?UserId=admin" + December);
        // There are still five rows, because bets on different days merge into one row for period
        // 26001 and the special type.
        Assert.Equal(5, Html.DataRows(page));
        // period 26001's specials: 50 on 12-13, 60 and 40: 3 bets of 150 at 1% rebate, 2025 - 60 - 40, A half
        Assert.Equal(new[] { "特码", "特码", "3", "150", "41.5", "150", "1", "1.5", "1925", "5", "962.5" }, Html.Row(page, ">150<"));
    }

    [Fact]
    public void SumsByTypeForALevelAndRefusesALevelAbove()
    {
        string shareholder = site.SignedIn("S1").Get("adminZ/MWebLh/zhistory_data_sum.aspx?AdminLevel=1&UserId=S1" + December);
        // For shareholder S1 the last column is 463.5, which is 0.3 of the 1545 result; the
        // administrator's column showed half, 772.5.
        Assert.Equal(new[] { "总计", "5", "530", "530", "3", "1545", "463.5" }, Html.Row(shareholder, "总计"));
        // Asking for level 0, above S1's own, sends S1 back.
        Assert.Contains("history.back()", site.SignedIn("S1").Get("adminZ/MWebLh/zhistory_data_sum.aspx?AdminLevel=0&UserId=admin" + December));
    }

    [Fact]
    public void SumsByMemberAndByPeriod()
    {
        var browser = site.SignedIn();
        string sum = browser.Get("adminZ/MWebLh/zhistory_data_user.aspx?UserId=admin&wtype=0&ReportType=sum" + December);
        Assert.Equal(2, Html.DataRows(sum));
        // M1's -300 and M2's 1845 add up to the 1545 total.
        Assert.Equal("-300", Html.Row(sum, ">M1<")[7]);
        Assert.Equal("1845", Html.Row(sum, ">M2<")[7]);
        // 10.6 and 5.3 are 2% and 1% of the 530 staked.
        Assert.Equal(new[] { "总计", "5", "530", "530", "10.6", "1545", "772.5", "5.3", "1545", "-773", "-773" }, Html.Row(sum, "总计"));
        string byPeriod = browser.Get("adminZ/MWebLh/zhistory_data_user.aspx?UserId=admin&wtype=0&ReportType=fq" + December);
        Assert.Equal(2, Html.DataRows(byPeriod));
        // The by-period report labels each row with the member and the period.
        Assert.Contains("M2<br />主盤_26001", byPeriod);
        string later = browser.Get("adminZ/MWebLh/zhistory_data_user.aspx?UserId=admin&wtype=0&ReportType=sum&date_start=2026-12-11&date_end=2026-12-31");
        // From 12-11 on, only M2 has bets.
        Assert.Equal(1, Html.DataRows(later));
    }

    [Fact]
    public void SumsByMemberShowNamesAsTheyAreWithoutReportType()
    {
        site.Sql("UPDATE tmWin SET UserName = 'Lee <VIP>' WHERE UserId = 'M1'");
        string page = site.SignedIn().Get("adminZ/MWebLh/zhistory_data_user.aspx?UserId=admin" + December);
        Assert.Equal(2, Html.DataRows(page));
        // Without ReportType the name is shown HTML-encoded and is not run as markup.
        Assert.Equal("Lee &lt;VIP&gt;", Html.Row(page, ">M1<")[1]);
    }
}
