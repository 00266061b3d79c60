/*
 * Drives the draw and period pages of the admin area through a signed-in browser and checks the
 * database behind them: settling bets once a period is drawn, opening the next period, and
 * recording and deleting draw results. Each test starts from the bets Seed.Bets writes. Drawn
 * marks the period as drawn with a chosen special number, a page is posted, and Result reads back
 * the settled amount of one bet. Several tests depend on WinState: 1 lets payout run, 2 lets the
 * next period be saved, and pages refuse the work in the other states.
 */
using System.Linq;
using Xunit;

[Collection("site")]
public class DrawTests
{
    readonly SiteFixture site;
    /// <summary>
    /// xUnit builds a new instance for every test, so this constructor seeds the bets again before
    /// each one.
    /// </summary>
    public DrawTests(SiteFixture site) { this.site = site; Seed.Bets(site); }

    /// <summary>
    /// The six regular numbers 1, 2, 3, 4, 6 and 7 add up to 23, so TmZmSum is 23 plus the special;
    /// for 49 it is 72. The text columns get the same fixed values whatever the special is, and
    /// WinState 1 marks the period as drawn but not yet paid.
    /// </summary>
    void Drawn(int special) => site.Sql("UPDATE TmNoWin SET WinState = 1, TmZma = 1, TmZmb = 2, TmZmc = 3, TmZmd = 4, TmZme = 6, TmZmf = 7,"
        + " TmZm = @p0, TmZmSum = 23 + @p0, TmZmDa = 'he', TmZmXa = 'he', TmZmHeda = 'he', TmZmSumda = 'xa', TmZmSumxa = 'dr'", special);

    /// <summary>
    /// Reads the result of the bet with this type and value, and only once manageover is 1; the
    /// default empty value matches bets stored with an empty tmnoValue.
    /// </summary>
    double Result(string typeId, string value = "") =>
        (double)site.Scalar("SELECT tmwinje FROM tmWin WHERE TmTypeId = @p0 AND tmnoValue = @p1 AND manageover = 1", typeId, value);

    [Fact]
    public void PayoutDecidesEachBetOnTheSpecialNumber49()
    {
        Drawn(49);
        var browser = site.SignedIn();
        string page = browser.Get("adminZ/MWebLh/WebStartWin.aspx");
        Assert.Contains("已开奖完成", page);
        Assert.Contains("value=\"和\"", page);
        // The payout button is posted by its name and caption; settlement then writes a result on
        // each seeded bet.
        string done = browser.PostBack("adminZ/MWebLh/WebStartWin.aspx", ("ButDataWin", "计算派奖"));
        Assert.Contains("计算/派奖完成", done);
        Assert.Equal(-100, Result("01", "05"));   // direct number that loses
        Assert.Equal(2025, Result("01", "49"));   // direct number that wins: 50 * 41.5 - 50
        Assert.Equal(800, Result("1507"));        // the horse holds 49: 80 * 11 - 80
        Assert.Equal(0, Result("52"));            // odd on 49: a tie
        Assert.Equal(0, Result("54"));            // big on 49: a tie
        // Payout moves WinState from 1 to 2, and the page then reports the period as paid.
        Assert.Equal(2L, site.Scalar("SELECT WinState FROM TmNoWin"));
        Assert.Contains("计算奖金已完成", browser.Get("adminZ/MWebLh/WebStartWin.aspx"));
    }

    [Fact]
    public void PayoutDecidesSignGroupsThroughTheirSigns()
    {
        // Two sign-group bets on the same two signs, types 551 and 552 with stakes 30 and 40 at
        // 1.9, settle in opposite ways on the same draw.
        Seed.Bet(site, "M1", "A1", "20", "551", "马;羊;", 30, 1.9);
        Seed.Bet(site, "M1", "A1", "20", "552", "马;羊;", 40, 1.9);
        Drawn(5);
        var browser = site.SignedIn();
        browser.Get("adminZ/MWebLh/WebStartWin.aspx");
        Assert.Contains("计算/派奖完成", browser.PostBack("adminZ/MWebLh/WebStartWin.aspx", ("ButDataWin", "计算派奖")));
        // With special 5 the direct bet of 100 on 05 now wins: 100 * 41.5 - 100 = 4050. The odd
        // bet, a tie on 49, now wins.
        Assert.Equal(4050, Result("01", "05"));
        Assert.Equal(190, Result("52"));              // 5 is odd
        Assert.Equal(-30, Result("551", "马;羊;"));   // 05 is the tiger's
        Assert.Equal(36, Result("552", "马;羊;"), 6);  // all signs but these: 40 * 1.9 - 40
    }

    [Fact]
    public void PayoutIsRefusedUnlessThePeriodIsDrawnAndUnpaid()
    {
        Drawn(5);
        var browser = site.SignedIn();
        string drawn = browser.Get("adminZ/MWebLh/WebStartWin.aspx");
        // The page is read while the period is drawn, and then WinState is set to 2 behind it, so
        // the post carries a valid form for a period that is already paid.
        site.Sql("UPDATE TmNoWin SET WinState = 2");
        string refused = browser.PostForm("adminZ/MWebLh/WebStartWin.aspx", drawn, ("ButDataWin", "计算派奖"));
        Assert.Contains("计算/派奖未完成", refused);
        // The refusal settled no bet.
        Assert.Equal(0L, site.Scalar("SELECT count(*) FROM tmWin WHERE manageover = 1"));
        // With WinState 0 the period is not drawn, and the payout button is not rendered at all.
        site.Sql("UPDATE TmNoWin SET WinState = 0");
        Assert.DoesNotContain("id=\"ButDataWin\"", browser.Get("adminZ/MWebLh/WebStartWin.aspx"));
    }

    [Fact]
    public void NextPeriodIsSavedAndLoadedIntoTheSession()
    {
        // WinState 2 means the last draw is paid, which the next-period page needs before it shows
        // its save button; the unpaid case is checked in NextPeriodIsRefusedWhileTheDrawIsUnpaid.
        site.Sql("UPDATE TmNoWin SET WinState = 2, TmZm = 5");
        var browser = site.SignedIn();
        Assert.Contains("value=\"26001\"", browser.Get(NextPeriodPage));
        Assert.Contains("下期开奖信息设置完成", NextPeriod(browser, "2026-12-20"));
        // the start time typed as 9 and 5 is stored as Jet stores a time, and read back
        Assert.Equal(new object[] { 26002L, 0L, 0L, "2026-12-01 09:05:00" }, site.Sql("SELECT tmwinno, WinState, TmZm, tmwinstart FROM TmNoWin")[0]);
        // The stored 09:05 is split back into two-digit hour and minute fields when the page loads
        // again.
        Assert.Matches("id=\"TtmwinstartTH\"[^>]*value=\"09\"[^>]*/>:<input[^>]*value=\"05\"", browser.Get(NextPeriodPage));
        // The login page now shows period 26002, so the saved period is what a new session reads.
        Assert.Contains("第26002期 play", browser.Get("Login.aspx"));
        // A separate post that carries only the two messages and their own button.
        string messages = browser.PostBack(NextPeriodPage, ("Ttmwinmemo", "new member message"), ("TtmManageMemo", "new manager message"), ("ButMessage", "保存信息"));
        Assert.Contains("信息设置完成", messages);
        Assert.Equal("new member message", site.Scalar("SELECT tmwinmemo FROM TmNoWin"));
    }

    const string NextPeriodPage = "adminZ/MWebLh/WebAwardNext.aspx";

    /// <summary>Saves period 26002 drawn on date, open from 2026-12-01 9:5 to 2099.</summary>
    static string NextPeriod(Browser browser, string date) => browser.PostBack(NextPeriodPage, ("Ttmwinno", "26002"), ("TtmwinName", "26002"),
        ("Ttmwindate", date), ("TtmwindateTH", "21"), ("TtmwindateTM", "30"), ("Ttmwinstart", "2026-12-01"), ("TtmwinstartTH", "9"), ("TtmwinstartTM", "5"),
        ("Ttmwinzmend", "2099-12-20"), ("TtmwinzmendTH", "21"), ("TtmwinzmendTM", "15"), ("Ttmwinend", "2099-12-20"), ("TtmwinendTH", "21"), ("TtmwinendTM", "30"),
        ("Ttmwinmemo", "m"), ("TtmManageMemo", "a"), ("TxtDelayTime", "5"), ("ButData", "保存下一期"));

    [Fact]
    public void DatesThatAreNoDatesAreRefusedAndThePagesStillOpen()
    {
        site.Sql("UPDATE TmNoWin SET WinState = 2, TmZm = 5");
        var browser = site.SignedIn();
        // 2026-13-45 has the yyyy-M-d shape that JetSql.Value checks but is no real date. The save
        // is refused with an alert, and period 26001 stays.
        string refused = NextPeriod(browser, "2026-13-45");
        Assert.Contains("alert('提示信息！", refused);
        Assert.DoesNotContain("下期开奖信息设置完成", refused);
        Assert.Equal(26001L, site.Scalar("SELECT tmwinno FROM TmNoWin"));
        // A fresh sign-in still sees the old period.
        Assert.Contains("第26001期", site.SignedIn().Get("Login.aspx"));
        // The draw-record page refuses 2026-02-30 in the same way and writes no TmNoKJ row.
        Assert.Contains("alert('提示信息！", DrawRecord(browser, "2026-02-30"));
        Assert.Equal(0L, site.Scalar("SELECT count(*) FROM TmNoKJ"));
        // The results page must still load after both refusals.
        browser.Get("adminZ/MWebLh/WebWinResult.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, browser.Last.StatusCode);
    }

    [Fact]
    public void PeriodMessagesAreRefusedBelowTheAdministrator()
    {
        string memo = (string)site.Scalar("SELECT tmwinmemo FROM TmNoWin");
        string refused = site.SignedIn("S1").PostBack(NextPeriodPage, ("Ttmwinmemo", "message of S1"), ("TtmManageMemo", "m"), ("ButMessage", "保存信息"));
        Assert.DoesNotContain("信息设置完成", refused);
        Assert.Equal(memo, site.Scalar("SELECT tmwinmemo FROM TmNoWin"));
    }

    [Fact]
    public void NextPeriodIsRefusedWhileTheDrawIsUnpaid()
    {
        Drawn(5);
        string page = site.SignedIn().Get("adminZ/MWebLh/WebAwardNext.aspx");
        Assert.Contains("未进行计算派奖", page);
        Assert.DoesNotContain("id=\"ButData\"", page);
    }

    /// <summary>Records the draw 44 45 46 47 48 12, special 30, of period 26001 on date.</summary>
    static string DrawRecord(Browser browser, string date) => browser.PostBack("adminZ/MWebLh/webAwardRecordAdd.aspx",
        new[] { "44", "45", "46", "47", "48", "12", "30" }.Select((n, i) => ("TextBox" + (i + 1), n))
            .Concat(new[] { ("TmNoN", "7"), ("Ttmwinno", "26001"), ("TtmwinName", "26001"), ("Ttmwindate", date), ("TmOk", "写入") }).ToArray());

    [Fact]
    public void DrawRecordIsAddedWithItsFiguresAndListed()
    {
        // The date is typed with slashes and read back as 2026-12-13. The sum 272 is 44 + 45 + 46
        // + 47 + 48 + 12 + 30.
        Assert.Contains("写入完成", DrawRecord(site.SignedIn(), "2026/12/13"));
        Assert.Equal(new object[] { 26001L, "2026-12-13", 30L, 272L, "da", "sa", "dr", "da", "sa" },
            site.Sql("SELECT TmNo, TmDate, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa FROM TmNoKJ")[0]);
        // A browser that is not signed in can read the results for CoNo 123, and the special 30
        // sits on the red ball image.
        string history = site.NewBrowser().Get("adminZ/MWebLh/WebWinResult.aspx?CoNo=123");
        Assert.Matches("background=\"../imagesBall/r.gif\"[^>]*>30<", history);
        // Split yields one more piece than there are ball_td cells, so the seven cells of one draw
        // give 8 / 7 = 1 in integer division.
        Assert.Equal(1, history.Split("ball_td").Length / 7);
    }

    [Fact]
    public void DrawRecordCancelGoesBackToTheReferringPage()
    {
        // The referrer carries an apostrophe, encoded as %27.
        string from = site.BaseUrl + "adminZ/MWebLh/WebWinResult.aspx?note=it%27s";
        string page = site.SignedIn().Get("adminZ/MWebLh/webAwardRecordAdd.aspx", from);
        Assert.Contains("document.location=&#39;" + site.BaseUrl + "adminZ/MWebLh/WebWinResult.aspx?note=it\\u0027s&#39;", page);
    }

    [Fact]
    public void DrawRecordNeedsSevenNumbers()
    {
        // Only TextBox1 is filled and TmNoN says 6, so the record is refused and nothing is
        // written.
        string refused = site.SignedIn().PostBack("adminZ/MWebLh/webAwardRecordAdd.aspx", ("TextBox1", "1"), ("TmNoN", "6"), ("Ttmwinno", "26001"), ("TmOk", "写入"));
        Assert.Contains("请写入开奖号吗", refused);
        Assert.Equal(0L, site.Scalar("SELECT count(*) FROM TmNoKJ"));
    }

    [Fact]
    public void DrawRecordIsDeletedOnlyWithoutBetsOfItsPeriod()
    {
        // Two draw records: 26001, which the refusal below shows to have bets, and 25099, which
        // has none.
        site.Sql("INSERT INTO TmNoKJ (CONO, TmNo, TmDate, tmwinName, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum) VALUES"
            + " ('123', 26001, '2026-12-13', '26001', 1, 2, 3, 4, 5, 6, 7, 28), ('123', 25099, '2025-12-30', '25099', 1, 2, 3, 4, 5, 6, 7, 28)");
        // UserId here is the TmNoKJ row id, and each delete link's event target is UserDel
        // followed by it.
        long withBets = (long)site.Scalar("SELECT UserId FROM TmNoKJ WHERE TmNo = 26001");
        long without = (long)site.Scalar("SELECT UserId FROM TmNoKJ WHERE TmNo = 25099");
        var browser = site.SignedIn();
        const string page = "adminZ/MWebLh/WebWinResult.aspx";
        Assert.Contains("User_Delete()", browser.Get(page));
        // The record whose period has bets is refused; the other one is deleted.
        Assert.Contains("本期已有投注金额", browser.PostBack(page, ("__EVENTTARGET", "UserDel" + withBets)));
        Assert.Contains("删除完成", browser.PostBack(page, ("__EVENTTARGET", "UserDel" + without)));
        Assert.Equal(new object[] { 26001L }, site.Sql("SELECT TmNo FROM TmNoKJ")[0]);
    }

    [Fact]
    public void AutoDrawPagesOpen()
    {
        var browser = site.NewBrowser();
        // Both automatic draw pages open without signing in.
        browser.Get("adminZ/MWebLh/webstartwin_auto.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, browser.Last.StatusCode);
        browser.Get("adminZ/MWebLh/webstartwin_auto_A.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, browser.Last.StatusCode);
    }
}
