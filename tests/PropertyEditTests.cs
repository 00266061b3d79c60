/*
 * Checks the page that saves which numbers belong to each sign and each element, and the rows it
 * writes: tmCombo rows, the tmproperty row of each number, and TmType and tmTypeSys rows. Snapshot
 * turns rows of those four tables into strings, so a test can compare the database before and
 * after a save that is refused or undone. Sign fields are TDsx1 to TDsx12 and element fields
 * TDsx32 to TDsx36, each set posted with its own save button.
 */
using System.Linq;
using Xunit;

[Collection("site")]
public class PropertyEditTests
{
    readonly SiteFixture site;
    /// <summary>
    /// xUnit creates the class once per test, so Seed.Clear runs before each one.
    /// </summary>
    public PropertyEditTests(SiteFixture site) { this.site = site; Seed.Clear(site); }

    const string Page = "adminZ/MWebLh/WebTmProperty_Edit.aspx";

    // This year's signs, rat to pig, with the horse's numbers and the rat's swapped.
    static readonly string[] Signs = { "01.13.25.37.49.", "06.18.30.42.", "05.17.29.41.", "04.16.28.40.", "03.15.27.39.", "02.14.26.38.",
        "07.19.31.43.", "12.24.36.48.", "11.23.35.47.", "10.22.34.46.", "09.21.33.45.", "08.20.32.44." };

    /// <summary>
    /// Names the values TDsx{first}, TDsx{first+1} and so on, then adds the button with the save
    /// caption; first 1 with twelve values fills TDsx1 to TDsx12.
    /// </summary>
    static (string, string)[] Fields(string[] values, int first, string button) =>
        values.Select((v, i) => ("TDsx" + (first + i), v)).Append((button, "保存")).ToArray();

    /// <summary>
    /// One string per row, each row's columns joined, in table order; two snapshots are equal only
    /// if every row matches in the same order.
    /// </summary>
    string[] Snapshot() => site.Sql("SELECT TmCaption || Tmid || TmNo FROM tmCombo UNION ALL SELECT Tmid || tmpropertyCaption || WX FROM tmproperty"
        + " UNION ALL SELECT TmTypeId || TmTypeValue FROM TmType UNION ALL SELECT TmTypeId || TmTypeValue FROM tmTypeSys").Select(r => (string)r[0]).ToArray();

    [Fact]
    public void SignsAreSavedWithTheirNumbersTypesAndGroups()
    {
        var before = Snapshot();
        try
        {
            var browser = site.SignedIn();
            // Before the save, the seventh sign field TDsx7 holds 01.13.25.37.49.
            Assert.Contains("value=\"01.13.25.37.49.\" name=\"TDsx7\"", browser.Get(Page));
            Assert.Contains("修改完成", browser.PostBack(Page, Fields(Signs, 1, "ButData")));
            Assert.Equal("01.13.25.37.49.", site.Scalar("SELECT TmNo FROM tmCombo WHERE TmCaption = 'tmproperty' AND Tmid = 1"));
            // Number 49's row now names 鼠, the first sign.
            Assert.Equal(new object[] { "x-su", "鼠", "ys", "qx", "1" }, site.Sql("SELECT tmproperty, tmpropertyCaption, tmpropertyType, TmQianHou, tmpropertyid FROM tmproperty WHERE Tmid = '49'")[0]);
            // Type sx127 takes the numbers of the seventh sign, in both TmType and tmTypeSys.
            Assert.Equal("07.19.31.43.", site.Scalar("SELECT TmTypeValue FROM TmType WHERE tmTypeCaption = 'sx127'"));
            Assert.Equal("07.19.31.43.", site.Scalar("SELECT TmTypeValue FROM tmTypeSys WHERE tmTypeCaption = 'sx127'"));
            // the first six signs are the front ones: the rat now holds 01, the horse 07
            Assert.StartsWith("01.02.03.04.05.06.", (string)site.Scalar("SELECT TmNo FROM tmCombo WHERE Tmid = 15"));
            Assert.DoesNotContain("07.", (string)site.Scalar("SELECT TmNo FROM tmCombo WHERE Tmid = 15"));
        }
        finally
        {
            // Posts the seeded order back, with 07.19.31.43. first and 01.13.25.37.49. seventh, so
            // that later tests see the seeded signs.
            site.SignedIn().PostBack(Page, Fields(new[] { "07.19.31.43.", "06.18.30.42.", "05.17.29.41.", "04.16.28.40.", "03.15.27.39.", "02.14.26.38.",
                "01.13.25.37.49.", "12.24.36.48.", "11.23.35.47.", "10.22.34.46.", "09.21.33.45.", "08.20.32.44." }, 1, "ButData"));
        }
        // Rows that start with tmpropertytype, TmQianHou or tmproperty_td are left out; every
        // other row must match the snapshot taken before the save.
        Assert.Equal(before.Where(r => !r.StartsWith("tmpropertytype") && !r.StartsWith("TmQianHou") && !r.StartsWith("tmproperty_td")),
            Snapshot().Where(r => !r.StartsWith("tmpropertytype") && !r.StartsWith("TmQianHou") && !r.StartsWith("tmproperty_td")));
    }

    [Fact]
    public void ElementsAreSavedWithTheirNumbers()
    {
        var browser = site.SignedIn();
        string[] elements = { "01.02.03.04.05.06.07.08.09.10.", "11.12.13.14.15.16.17.18.19.20.", "21.22.23.24.25.26.27.28.29.30.",
            "31.32.33.34.35.36.37.38.39.40.", "41.42.43.44.45.46.47.48.49." };
        // The element fields start at TDsx32.
        Assert.Contains("name=\"TDsx32\"", browser.Get(Page));
        Assert.Contains("修改完成", browser.PostBack(Page, Fields(elements, 32, "ButDataWX")));
        // The fifth field, TDsx36, lands in WX row 36 of tmCombo. 49 is in that group and gets
        // wx_t, and the first group's numbers go to type wx1 of class 36.
        Assert.Equal(elements[4], site.Scalar("SELECT TmNo FROM tmCombo WHERE TmCaption = 'WX' AND Tmid = 36"));
        Assert.Equal("wx_t", site.Scalar("SELECT WX FROM tmproperty WHERE Tmid = '49'"));
        Assert.Equal(elements[0], site.Scalar("SELECT TmTypeValue FROM TmType WHERE TmClassId = '36' AND tmTypeCaption = 'wx1'"));
    }

    [Fact]
    public void BadNumberOrMissingSignRowChangesNothing()
    {
        var before = Snapshot();
        var browser = site.SignedIn();
        var bad = (string[])Signs.Clone();
        // 50 is no number, so the whole save is refused.
        bad[11] = "08.20.32.44.50.";
        Assert.Contains("错误信息", browser.PostBack(Page, Fields(bad, 1, "ButData")));
        // Renaming sign 12's tmCombo row takes it out of the tmproperty rows, and the page refuses
        // the save; the name is put back in finally.
        site.Sql("UPDATE tmCombo SET TmCaption = 'gone' WHERE TmCaption = 'tmproperty' AND Tmid = 12");
        try
        {
            Assert.Contains("错误！", browser.PostBack(Page, Fields(Signs, 1, "ButData")));
        }
        finally
        {
            site.Sql("UPDATE tmCombo SET TmCaption = 'tmproperty' WHERE TmCaption = 'gone'");
        }
        // Neither refused save changed any row.
        Assert.Equal(before, Snapshot());
    }

    [Fact]
    public void HelperCannotSave()
    {
        // H0 is a level-0 account with AdminHelper 1, and the page turns it away.
        site.Sql("INSERT INTO v_ManageAdmin_login (AdminId, Adminname, pwd, CoNo, class_id, AdminLevel, AdminHelper) VALUES ('H0', 'Helper', 'pw', '123', '01', 0, 1)");
        var browser = site.NewBrowser();
        browser.SignIn("H0", "pw");
        Assert.Contains("history.back()", browser.Get(Page));
        // the administrator made a helper after signing in sees neither save, and cannot save
        var before = Snapshot();
        var admin = site.SignedIn();
        // The flag is set after the sign-in, so the test needs the page to read it again on this
        // request.
        site.Sql("UPDATE v_ManageAdmin_login SET AdminHelper = 1 WHERE AdminId = 'admin'");
        try
        {
            string page = admin.Get(Page);
            Assert.DoesNotContain("id=\"ButDataWX\"", page);
            // Posts the element form anyway, from the page that lacks the button; the snapshot
            // check below shows that nothing was saved.
            admin.PostForm(Page, page, Fields(new[] { "01.", "02.", "03.", "04.", "05." }, 32, "ButDataWX"));
        }
        finally
        {
            site.Sql("UPDATE v_ManageAdmin_login SET AdminHelper = 0 WHERE AdminId = 'admin'");
        }
        Assert.Equal(before, Snapshot());
    }
}
