/// <summary>
/// Managers and open bets of company 123, period 26001, that the tests start from: shareholder
/// S1 over general agent G1 over agents A1 and A2; member M1 under A1, M2 under A2.
/// </summary>
public static class Seed
{
    public static void Clear(SiteFixture site)
    {
        site.Sql("DELETE FROM tmWin; DELETE FROM TmNoKJ; DELETE FROM v_ManageAdmin_login WHERE AdminId <> 'admin';"
            + "UPDATE TmNoWin SET tmwinno = 26001, WinState = 0, TmZm = 0, tmwinstart = '2026-01-01 00:00:00', tmwinend = '2099-12-31 21:30:00'");
    }

    public static void Managers(SiteFixture site)
    {
        Clear(site);
        site.Sql("INSERT INTO v_ManageAdmin_login (AdminId, Adminname, pwd, CoNo, class_id, PercentNum, AdminLevel, ChipGo) VALUES"
            + " ('S1', 'Share1', 'pw', '123', '0101', 3, 1, '1'), ('G1', 'General1', 'pw', '123', '010101', 2, 2, '1'),"
            + " ('A1', 'Agent1', 'pw', '123', '01010101', 1, 3, '1'), ('A2', 'Agent2', 'pw', '123', '01010102', 1, 3, '1')");
    }

    /// <summary>One open bet of member user under agent (A1 or A2); returns its sysid.</summary>
    public static long Bet(SiteFixture site, string user, string agent, string classId, string typeId, string value, double tmje, double pl, double period = 26001)
    {
        var type = site.Sql("SELECT TmClassName, TmTypeName FROM TmType WHERE TmTypeId = @p0", typeId)[0];
        site.Sql("INSERT INTO tmWin (tmDateNo, CoNo, class_id, UserId, UserName, UserLevel, userDate, TmClassId, TmClassName, TmTypeId, TmTypeName,"
            + " tmno, tmnoMemo, tmnoValue, tmje, TmTypePl, TmTypeFs, TmTypeFsA, TmTypeFsB, TmTypeFsC, TmTypeFsD,"
            + " PercentNumA, PercentNumB, PercentNumC, PercentNumD, AdminIdA, AdminIdB, AdminnameB, AdminIdC, AdminnameC, AdminId, Adminname, tmwinje)"
            + " VALUES (@p0, '123', @p1, @p2, @p2, 3, '2026-12-13 10:00:00', @p3, @p4, @p5, @p6, @p7, @p6 || ' ' || @p7, @p7, @p8, @p9, 2, 1, 0.5, 0.3, 0.2,"
            + " 5, 3, 1, 1, 'admin', 'S1', 'Share1', 'G1', 'General1', @p10, @p10, @p8 * @p9 - @p8)",
            period, (agent == "A1" ? "0101010101" : "0101010201"), user, classId, type[0], typeId, type[1], value, tmje, pl, agent);
        return (long)site.Scalar("SELECT max(sysid) FROM tmWin");
    }

    /// <summary>Managers and five bets: M1 05 special 100 and odd 200; M2 49 special 50, horse 80, big 100.</summary>
    public static void Bets(SiteFixture site)
    {
        Managers(site);
        Bet(site, "M1", "A1", "01", "01", "05", 100, 41.5);
        Bet(site, "M1", "A1", "02", "52", "", 200, 1.95);
        Bet(site, "M2", "A2", "01", "01", "49", 50, 41.5);
        Bet(site, "M2", "A2", "15", "1507", "", 80, 11);
        Bet(site, "M2", "A2", "03", "54", "", 100, 1.95);
    }
}
