/*
 * Checks the open bet pages against the five bets of Seed.Bets, which are reseeded before each
 * test: the branch list, the detail list, the sums by type and by member, and editing a bet
 * through EditChip.aspx. Expected figures follow from the seed: stakes total 530, each possible
 * win is stake times odds minus stake, 7160 in all, and A's share is 5 tenths.
 */
using Xunit;

[Collection("site")]
public class TodayBetsTests
{
    readonly SiteFixture site;
    public TodayBetsTests(SiteFixture site) { this.site = site; Seed.Bets(site); }

    [Fact]
    public void OpenBetListShowsTheBranchBetsWithTheirTotals()
    {
        string page = site.SignedIn().Get("adminZ/MWebLh/ztoday_chip_list.aspx");
        Assert.Equal(5, Html.DataRows(page));
        Assert.Contains("show_more('ChipId=", page);
        // 265 and 3580 are A's 5 tenths of the 530 staked and of the 7160 possible win (4050 + 190
        // + 2025 + 800 + 95).
        Assert.Equal(new[] { "总计", "5", "530", "265", "3580" }, Html.Row(page, "总计"));
        // The subtotal row carries the same figures, with one decimal in the last cell.
        Assert.Equal(new[] { "小计", "5", "530", "265", "3580.0" }, Html.Row(page, "小计"));
    }

    [Fact]
    public void OpenBetListNarrowsToOneLevelWithTheAShare()
    {
        var browser = site.SignedIn();
        // ltype=LD keeps all five bets and the full totals.
        string agents = browser.Get("adminZ/MWebLh/ztoday_chip_list.aspx?ltype=LD");
        Assert.DoesNotContain("alert(", agents);
        Assert.Equal(5, Html.DataRows(agents));
        Assert.Equal(new[] { "总计", "5", "530", "265", "3580" }, Html.Row(agents, "总计"));
        string company = browser.Get("adminZ/MWebLh/ztoday_chip_list.aspx?ltype=LA");
        // ltype=LA shows no bet and a zero count.
        Assert.Equal(0, Html.DataRows(company));
        Assert.Equal("0", Html.Row(company, "总计")[1]);
    }

    [Fact]
    public void OpenBetListSendsAManagerWithoutTheRightBack()
    {
        site.Sql("UPDATE v_ManageAdmin_login SET ChipList = '0' WHERE AdminId = 'S1'");
        string page = site.SignedIn("S1").Get("adminZ/MWebLh/ztoday_chip_list.aspx");
        Assert.Contains("history.back()", page);
        Assert.Equal(0, Html.DataRows(page));
    }

    [Fact]
    public void DetailListFiltersByMemberAndTypeWithTheLevelShare()
    {
        var browser = site.SignedIn();
        string member = browser.Get("adminZ/MWebLh/ztoday_chip.aspx?UserId=M2");
        Assert.DoesNotContain("alert(", member);
        // M2 has three of the five bets, with 50 + 80 + 100 staked.
        Assert.Equal(3, Html.DataRows(member));
        // stake 230, member's possible win 2920, A share of it 1460 paid out by the company
        Assert.Equal(new[] { "总计", "3", "230", "5", "2920", "115", "2", "2920", "-1460", "-1460" }, Html.Row(member, "总计"));
        string type = browser.Get("adminZ/MWebLh/ztoday_chip.aspx?TmTypeId=52&AdminLevel=1");
        Assert.Equal(1, Html.DataRows(type));
        // With AdminLevel 1 the share is the shareholder's: 3 tenths of the 200 on type 52 gives
        // 60.
        Assert.Equal("60", Html.Row(type, "总计")[5]);
    }

    [Fact]
    public void DetailListShowsTheNewestOfMoreThanTenBetsFirst()
    {
        // Resetting sqlite_sequence restarts the ids, so the 11 bets get sysids 1 to 11.
        site.Sql("DELETE FROM tmWin; DELETE FROM sqlite_sequence WHERE name = 'tmWin'");
        for (int i = 1; i <= 11; i++) Seed.Bet(site, "M1", "A1", "01", "01", i.ToString("00"), 10, 41.5);
        string page = site.SignedIn().Get("adminZ/MWebLh/ztoday_chip.aspx");
        // The first delete link belongs to sysid 11, the last bet inserted, even with more than
        // ten bets.
        Assert.Equal("11", System.Text.RegularExpressions.Regex.Match(page, "chip_delete\\('0','0*(\\d+)'\\)").Groups[1].Value);
    }

    [Fact]
    public void DetailListSendsBackAskingAboveOwnLevelAndHidesAStoppedGame()
    {
        // S1 is level 1, so asking for level 0 sends it back.
        Assert.Contains("history.back()", site.SignedIn("S1").Get("adminZ/MWebLh/ztoday_chip.aspx?AdminLevel=0"));
        site.Sql("UPDATE TmNoWin SET tmwinend = '2020-01-01 00:00:00'");
        Assert.Equal(0, Html.DataRows(site.SignedIn().Get("adminZ/MWebLh/ztoday_chip.aspx")));
    }

    [Fact]
    public void SumsByTypeForTheManagersLevel()
    {
        string admin = site.SignedIn().Get("adminZ/MWebLh/ztoday_chip_sum.aspx?UserId=admin&Select_Tj=2");
        Assert.Equal(5, Html.DataRows(admin));
        Assert.Contains("ztoday_chip.aspx?TmTypeId=1507&AdminLevel=0&ctype=TM", admin);
        // 7,690 is stake times odds over all bets and 265 is A's 5 tenths of 530. For S1 below,
        // 159 is B's 3 tenths.
        Assert.Equal(new[] { "总计", "5", "530", "7,690", "5.3", "265" }, Html.Row(admin, "总计"));
        string shareholder = site.SignedIn("S1").Get("adminZ/MWebLh/ztoday_chip_sum.aspx?UserId=S1&Select_Tj=2&Select_Order=2");
        Assert.Equal(new[] { "总计", "5", "530", "7,690", "2.65", "159" }, Html.Row(shareholder, "总计"));
        // by amount within the class: ascending puts 49 (50) before 05 (100), descending after
        Assert.True(admin.IndexOf(">49</a>") < admin.IndexOf(">05</a>"));
        Assert.True(shareholder.IndexOf(">05</a>") < shareholder.IndexOf(">49</a>"));
    }

    [Fact]
    public void SumsByMemberWithTheLevelShare()
    {
        string page = site.SignedIn().Get("adminZ/MWebLh/ztoday_data_User.aspx?wtype=0");
        Assert.Equal(2, Html.DataRows(page));
        // Cell 4 is the member's stake: 100 + 200 for M1 and 50 + 80 + 100 for M2.
        Assert.Equal("300", Html.Row(page, ">M1<")[4]);
        Assert.Equal("230", Html.Row(page, ">M2<")[4]);
        // -3580 is A's half of the 7160 possible win, paid by the company.
        Assert.Equal(new[] { "总计", "5", "530", "530", "10.6", "7160", "3580", "5.3", "7160", "-3580", "-3580" }, Html.Row(page, "总计"));
        // a name shows as it is, and the page needs no wtype
        site.Sql("UPDATE tmWin SET UserName = 'Lee <VIP>' WHERE UserId = 'M1'");
        string named = site.SignedIn().Get("adminZ/MWebLh/ztoday_data_User.aspx");
        Assert.Equal(2, Html.DataRows(named));
        Assert.Equal("Lee &lt;VIP&gt;", Html.Row(named, ">M1<")[1]);
    }

    /// <summary>Saves the bet of EditChip's path as type typeId with the stake and odds typed.</summary>
    static string SaveBet(Browser browser, string path, string typeId, string memo, string stake, string odds) =>
        browser.PostBack(path, ("SelectTm", typeId), ("TxttmnoMemo", memo), ("TxttmnoValue", ""), ("Txttmwinje", stake), ("TxttmplValue", odds), ("ButData", "保存"));

    [Fact]
    public void EditingABetSavesItAndReloadsTheList()
    {
        var browser = site.SignedIn();
        long id = (long)site.Scalar("SELECT sysid FROM tmWin WHERE TmTypeId = '54'");
        string path = "adminZ/MWebLh/admin/EditChip.aspx?ChipId=" + id;
        // The form offers type 55 as a choice before anything is saved.
        Assert.Contains("value=\"55\"", browser.Get(path));
        string saved = SaveBet(browser, path, "55", "大小 小", "150", "1.9");
        Assert.Contains("this.parent.EChipOver()", saved);
        var row = site.Sql("SELECT TmTypeId, tmnoMemo, tmje, TmTypePl, ChipEdit, tmwinje FROM tmWin WHERE sysid = @p0", id)[0];
        // the open bet's possible win follows: 150 * 1.9 - 150
        Assert.Equal(new object[] { "55", "大小 小", 150.0, 1.9, 2L, 135.0 }, row);
    }

    [Fact]
    public void EditingRefusesWhatIsNoNumberAndLeavesAPaidOutResult()
    {
        var browser = site.SignedIn();
        long id = (long)site.Scalar("SELECT sysid FROM tmWin WHERE TmTypeId = '52'");
        string path = "adminZ/MWebLh/admin/EditChip.aspx?ChipId=" + id;
        // A stake that is not a number, and empty odds, are each refused with an alert and no
        // reload.
        foreach (var (stake, odds) in new[] { ("abc", "1.95"), ("200", "") })
        {
            string refused = SaveBet(browser, path, "52", "单双 单", stake, odds);
            Assert.Contains("alert('提示信息！", refused);
            Assert.DoesNotContain("EChipOver()", refused);
        }
        // The refused saves left the bet as seeded: stake 200, odds 1.95, possible win 190 and
        // ChipEdit 0.
        Assert.Equal(new object[] { 200.0, 1.95, 190.0, 0L }, site.Sql("SELECT tmje, TmTypePl, tmwinje, ChipEdit FROM tmWin WHERE sysid = @p0", id)[0]);
        // Once manageover is set and the result is -200, a save still takes the new stake but
        // keeps that result.
        site.Sql("UPDATE tmWin SET manageover = 1, tmwinje = -200 WHERE sysid = @p0", id);
        SaveBet(browser, path, "52", "单双 单", "300", "1.95");
        Assert.Equal(new object[] { 300.0, -200.0 }, site.Sql("SELECT tmje, tmwinje FROM tmWin WHERE sysid = @p0", id)[0]);
    }

    [Fact]
    public void EditingIsRefusedBelowTheAdministrator()
    {
        // Even with the EditChip right set, S1 cannot save, so type and stake stay 54 and 100.
        site.Sql("UPDATE v_ManageAdmin_login SET EditChip = '1' WHERE AdminId = 'S1'");
        long id = (long)site.Scalar("SELECT sysid FROM tmWin WHERE TmTypeId = '54'");
        string refused = SaveBet(site.SignedIn("S1"), "adminZ/MWebLh/admin/EditChip.aspx?ChipId=" + id, "55", "大小 小", "150", "1.9");
        Assert.DoesNotContain("EChipOver()", refused);
        Assert.Equal(new object[] { "54", 100.0 }, site.Sql("SELECT TmTypeId, tmje FROM tmWin WHERE sysid = @p0", id)[0]);
    }

    [Fact]
    public void EditingAnUnknownBetSaysSoAndHidesSave()
    {
        // No bet has sysid 9999 in the seed.
        string page = site.SignedIn().Get("adminZ/MWebLh/admin/EditChip.aspx?ChipId=9999");
        Assert.Contains("無註單號", page);
        Assert.DoesNotContain("id=\"ButData\"", page);
    }
}
