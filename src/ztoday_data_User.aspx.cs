/*
 * Renders a paged per-user summary report for the management area. Page_Load checks the management
 * login and reads the page number from the Pageid query value. On first load only, it opens the
 * shared connection, calls ImageShow and closes the connection again. ImageShow builds SQL
 * specific to the admin level, fills a DataSet and inserts one HTML row per user on the current
 * page into TableA. It then appends a subtotal row for that page and passes the same level and
 * filter to ImageSum, which appends a grand-total row over every matching record on the still-open
 * connection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_MWebLh_ztoday_data_User : System.Web.UI.Page
{
    /// <summary>
    /// Created in Page_Load and opened only around the ImageShow call; ImageSum reuses it while it
    /// is still open.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// Rows per page; Page_Load replaces the default of 10 with the MyShowPageRowNumber application
    /// setting before any paging arithmetic runs.
    /// </summary>
    int PageRow = 10;
    /// <summary>
    /// Cells per grid row; with 1, each result row fills one table row, and the value enters every
    /// page-size and offset calculation.
    /// </summary>
    int PageCol =1;
    /// <summary>
    /// Current 1-based page number, set in Page_Load and again from ImageShow's argument.
    /// </summary>
    private int NowPage;
    string[] LDayOfWeek = new string[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };


    protected void Page_Load(object sender, EventArgs e)
    {
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

        SystemItemClass MySystemItemClass = new SystemItemClass(Application["TimeZone"].ToString());
        MySystemItemClass.SqlConn = Application["MySqlConn"].ToString();
        // The login check runs before the try, so a failed check returns before any query and no
        // alert is written for it.
        if (!MySystemItemClass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) { return; }
        // This is parsed outside the try, so a missing or non-numeric setting throws straight out
        // of Page_Load instead of becoming an alert.
        String MyPageRow=Application["MyShowPageRowNumber"].ToString();
        PageRow = int.Parse(MyPageRow);
        try
        {
            // A missing Pageid means page 1; a non-numeric value throws FormatException, which the
            // general catch below turns into an alert.
            if (Request.QueryString["Pageid"] == null) { NowPage = 1; } else { NowPage = int.Parse(Request.QueryString["Pageid"]); }
            // On postback the connection is never opened and no report rows are added here.
            if (!this.Page.IsPostBack)
            {
                // Open and Close bracket ImageShow, which in turn calls ImageSum, so both queries
                // share this one open connection.
                myConnection.Open();
                ImageShow(NowPage);
                myConnection.Close();
            }
        }
        catch (System.Data.OleDb.OleDbException E2)
        {
            // Close is repeated in each catch because an exception inside ImageShow skips the
            // Close above; Close on a connection that is already closed does nothing.
            myConnection.Close();
            // Single quotes and CRLF are replaced with spaces to keep the message inside one
            // single-quoted line of script.
            Response.Write("<script>alert('提示信息！ " + E2.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (System.Exception E)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + E.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }

    }

    /// <summary>
    /// Queries V_ZhWinSum_User grouped by Adminname, UserId and username. It draws the rows for
    /// page LNowPage into TableA while summing each displayed value, then adds the page subtotal
    /// row and calls ImageSum with the same level and filter.
    /// </summary>
    private void ImageShow(int LNowPage)
    {
        int vAdminLevel = 0;
        // The session AdminLevel picks the lettered column set: A for 0, B for 1, C for 2, D for
        // 3. Any other value leaves the fragment empty, so reading tmfsjeMange and the other level
        // columns later throws and ends in Page_Load's alert.
        vAdminLevel = int.Parse(Session["AdminLevel"].ToString());
        string vWhereStringBase = "";
        switch (vAdminLevel)
        {
            case 0: LabAdminLevel.Text = "管理员";
                // PercentNum is a tmje-weighted average: rows with tmje 100 at 0.5 and 300 at 0.9
                // give (50 + 270) / 400 = 0.8. TmOutJe negates the difference between the level's
                // win sum and percent sum. TmGetJe subtracts the users' own tmwinje from that
                // difference: 500 and 200 with tmwinje 100 give -300 and 200. The trailing comma
                // joins the fragment to the grouped columns.
                vWhereStringBase = " sum( ta1.tmwinjeA) as tmwinjeMange,sum( ta1.tmfsjeA) as tmfsjeMange, Round(Sum(ta1.tmje * ta1.PercentNumA)/Sum(ta1.tmje),2) as PercentNum, sum( ta1.TmjePercentA) as TmjePercent,-( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) ) as TmOutJe ,( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) - sum( ta1.tmwinje)) as TmGetJe ,";
                break;
            case 1: LabAdminLevel.Text = "股东";
                vWhereStringBase = " sum( ta1.tmwinjeB) as tmwinjeMange,sum( ta1.tmfsjeB) as tmfsjeMange, Round(Sum(ta1.tmje * ta1.PercentNumB)/Sum(ta1.tmje),2) as PercentNum, sum( ta1.TmjePercentB) as TmjePercent,-( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) ) as TmOutJe ,( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) - sum( ta1.tmwinje)) as TmGetJe ,";
                break;
            case 2: LabAdminLevel.Text = "总代理";
                vWhereStringBase = " sum( ta1.tmwinjeC) as tmwinjeMange,sum( ta1.tmfsjeC) as tmfsjeMange, Round(Sum(ta1.tmje * ta1.PercentNumC)/Sum(ta1.tmje),2) as PercentNum, sum( ta1.TmjePercentC) as TmjePercent,-( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) ) as TmOutJe ,( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) - sum( ta1.tmwinje)) as TmGetJe ,";
                break;
            case 3: LabAdminLevel.Text = "代理";
                vWhereStringBase = " sum( ta1.tmwinjeD) as tmwinjeMange,sum( ta1.tmfsjeD) as tmfsjeMange, Round(Sum(ta1.tmje * ta1.PercentNumD)/Sum(ta1.tmje),2) as PercentNum, sum( ta1.TmjePercentD) as TmjePercent,-( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) ) as TmOutJe ,( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) - sum( ta1.tmwinje)) as TmGetJe ,";
                break;
        }
        NowPage = LNowPage;
        double PzTotal = 0, TmjeTotal = 0, SubJeTotal = 0, FsJeTotal = 0, WinJeTotal = 0, DiscountJeTotal = 0, FsJeManage = 0, WinJeManage = 0, TmOutJeSum = 0, TmGetJeSum = 0;
        String WReport;
        int Adminid = 0;
        String vWhereSql = "";
        // Without an AdminLevel query value, the session level is used and no Adminid filter is
        // added. With one, rows are limited to the Adminid passed as Userid, with single quotes
        // doubled for the SQL literal.
        if (Request.QueryString["AdminLevel"] == null)
        {
            Adminid = int.Parse(Session["AdminLevel"].ToString());
            vWhereSql = "";
        }
        else
        {
            Adminid = int.Parse(Request.QueryString["AdminLevel"].ToString());
            vWhereSql = " and Adminid = '" + Request.QueryString["Userid"].ToString().Replace("'", "''") + "'";
        }
        string ctype ="";
        if (Request.QueryString["ctype"] != null) { ctype = Request.QueryString["ctype"]; }
        // ZH, an empty value and any unknown value add no filter; TM, D3 and P3 restrict ChipType
        // to 0, 1 and 2. ctype is also carried into each row's link.
        switch(ctype)
        {
            case "ZH": break;
            case "TM": vWhereSql += " and (ChipType = 0) "; break;
            case "D3": vWhereSql += " and (ChipType = 1) "; break;
            case "P3": vWhereSql += " and (ChipType = 2) "; break;
        }
        WReport = "";


        // CoNo must match exactly, while class_id matches by prefix through LIKE 'value%': a
        // session class_id of 12 also takes in 123. Each session value has its quotes doubled
        // before going into the literal.
        WReport = "SELECT   sum( tmnumber) as tmnumber,sum( tmje) as tmje, sum( tmwinje) as tmwinje, sum( tmjesum) as tmjesum,  sum( tmfsje) as tmfsje, " + vWhereStringBase + "  Adminname, UserId, username  FROM V_ZhWinSum_User  as ta1 WHERE   CoNo='" + Convert.ToString(Session["CoNo"]).Replace("'", "''") + "' and class_id like '" + Convert.ToString(Session["class_id"]).Replace("'", "''") + "%'" + vWhereSql + "  group by  Adminname, UserId, username  ORDER BY UserId ";
        OleDbDataAdapter MyDataAdapter = new OleDbDataAdapter(WReport, myConnection);
        DataSet MyDataSet = new DataSet();
        MyDataAdapter.Fill(MyDataSet, "V_TmWinManage");
        // Integer division happens before the result becomes a double. 23 rows at 10 per page give
        // 22 / 10 + 1 = 3 pages. 0 rows give -1 / 10 + 1 = 1, because C# truncates toward zero, so
        // an empty report still shows one page.
        double PageCount = (MyDataSet.Tables["V_TmWinManage"].Rows.Count - 1) / (PageRow * PageCol) + 1;
        if (!this.Page.IsPostBack)
        {
            // The dropdown is rebuilt with the values 1 to PageCount. A requested page beyond the
            // last selects the last entry in the dropdown, but NowPage keeps the requested number,
            // so no result rows fall in range.
            DDPage.Items.Clear();
            for (int x = 0; x < PageCount; x++)
            {
                int icount = x + 1;
                DDPage.Items.Add(icount.ToString());
            }
            if (LNowPage > PageCount) { DDPage.Value = PageCount.ToString(); } else { DDPage.Value = LNowPage.ToString(); }
        }
        HtmlTableRow MyTableRow;
        HtmlTableCell MyTableCell;
        int ValueNum;
        // Insert offset for data rows: row ir 0 goes to index 2, below the first two rows already
        // in TableA.
        int rcolor =2;
        for (int ir = 0; ir < PageRow; ir++)
        {
            MyTableRow = new HtmlTableRow();
            for (int ic = 0; ic < PageCol; ic++)
            {
                // Absolute index into the result rows: page 3 with PageRow 10, PageCol 1, ir 4 and
                // ic 0 gives 10 * 1 * 2 + 4 * 1 + 0 = 24, the 25th row.
                ValueNum = PageRow * PageCol * (NowPage - 1) + ir * PageCol + ic;
                // Slots past the end of the results get no cells.
                if (ValueNum < MyDataSet.Tables["V_TmWinManage"].Rows.Count && ValueNum > -1)
                {
                    DataRow MyDataRow;
                    MyDataRow = MyDataSet.Tables["V_TmWinManage"].Rows[ValueNum];
                    MyTableCell = new HtmlTableCell();
                    // When ChipList is "0", the UserId is plain text. Otherwise it links to
                    // ztoday_chip.aspx with the user id, the level as AdminLevel, and the current
                    // ctype and wtype values, each URL-encoded.
                    if (Session["ChipList"].ToString() == "0")
                    {  MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(MyDataRow["UserId"].ToString()) + "</P>"; }
                    else
                    {  MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\"><a href=\"ztoday_chip.aspx?Userid=" + HttpUtility.UrlEncode(MyDataRow["Userid"].ToString()) + "&AdminLevel=" + Adminid.ToString() +"&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) + "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"]) + "\">" + HttpUtility.HtmlEncode(MyDataRow["UserId"].ToString()) + "</a></P>"; }
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(MyDataRow["username"].ToString()) + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(MyDataRow["Adminname"].ToString()) + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + MyDataRow["tmnumber"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + MyDataRow["tmje"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + MyDataRow["tmjesum"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + MyDataRow["tmfsje"].ToString() + "</P>"; MyTableRow.Controls.Add(MyTableCell);
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyDataRow["tmwinje"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + MyDataRow["PercentNum"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + MyDataRow["TmjePercent"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P  class=\"tdbg\" >" + MyDataRow["tmfsjeMange"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyDataRow["tmwinjeMange"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyDataRow["TmOutJe"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableRow.Controls.Add(MyTableCell);
                    MyTableCell = new HtmlTableCell(); MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyDataRow["TmGetJe"].ToString() + "</P>";
                    MyTableRow.Controls.Add(MyTableCell);
                    // Only rows shown on this page are added, so the subtotal row covers the
                    // current page; ImageSum totals every matching record. A null column turns
                    // into an empty string, and double.Parse then throws FormatException.
                    PzTotal += double.Parse(MyDataRow["tmnumber"].ToString());
                    TmjeTotal += double.Parse(MyDataRow["tmje"].ToString());
                    SubJeTotal += double.Parse(MyDataRow["tmjesum"].ToString());
                    FsJeTotal += double.Parse(MyDataRow["tmfsje"].ToString());
                    WinJeTotal += double.Parse(MyDataRow["tmwinje"].ToString());
                    DiscountJeTotal += double.Parse(MyDataRow["TmjePercent"].ToString());
                    FsJeManage += double.Parse(MyDataRow["tmfsjeMange"].ToString());
                    WinJeManage += double.Parse(MyDataRow["tmwinjeMange"].ToString());
                    TmOutJeSum += double.Parse(MyDataRow["TmOutJe"].ToString());
                    TmGetJeSum += double.Parse(MyDataRow["TmGetJe"].ToString());
                    // Row class m_rig plus handlers that call the client-side light_bar function
                    // with 'clk', 'ovr' and 'out'.
                    MyTableRow.Attributes.Add("class", "m_rig");
                    MyTableRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                    MyTableRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                    MyTableRow.Attributes.Add("onmouseout", "light_bar(this,'out')");

                }
                // Only rows that received cells are inserted. With PageCol 1, ic is 0, so row ir
                // lands at index ir + 2 and rows keep the query's UserId order.
                if (MyTableRow.Controls.Count > 0) { TableA.Rows.Insert(ir * (ic + 1) + rcolor, MyTableRow); }
            }
        }
        // Total page count, as computed above.
        ContSumPage.Text = PageCount.ToString();
        MyTableCell = new HtmlTableCell();
        MyTableRow = new HtmlTableRow();
        // Subtotal row built from this page's sums only; it is styled m_rig_re and appended after
        // the data rows.
        MyTableCell.ColSpan = 2;
        MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"center\">小计</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.ColSpan = 2;
        MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + PzTotal.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + TmjeTotal.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + SubJeTotal.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + FsJeTotal.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + WinJeTotal.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.ColSpan = 2;
        MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + DiscountJeTotal.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + FsJeManage.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + WinJeManage.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + TmOutJeSum.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableCell = new HtmlTableCell();
        MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + TmGetJeSum.ToString() + "</P>";
        MyTableRow.Controls.Add(MyTableCell);
        MyTableRow.Attributes.Add("class", "m_rig_re");
        TableA.Rows.Add(MyTableRow);
        // Called while the connection is still open, so the grand-total row lands after the
        // subtotal.
        ImageSum(vAdminLevel, vWhereSql);
    }

    /// <summary>
    /// Appends a grand-total row by running the same filters without GROUP BY, with _sum aliases
    /// for the level columns. It catches its own errors, so a failure here only adds an alert,
    /// keeps the rows already built, and Page_Load still closes the connection.
    /// </summary>
    private void ImageSum(int vAdminLevel, string vWhereSql)
    {
        try
        {
            HtmlTableCell MyTableCell;
            HtmlTableRow MyTableRow;
            String vWhereStringBase = "";
            // Same level-to-column mapping as ImageShow without PercentNum. A level outside 0 to 3
            // leaves the fragment empty, and the statement then fails with an error that the catch
            // below reports.
            switch (vAdminLevel)
            {
                case 0:
                    vWhereStringBase = " sum( ta1.tmwinjeA) as tmwinjeMange_sum,sum( ta1.tmfsjeA) as tmfsjeMange_sum,sum( ta1.TmjePercentA) as TmjePercent_sum,-( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) ) as TmOutJe_sum ,( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) - sum( ta1.tmwinje)) as TmGetJe_sum ";
                    break;
                case 1:
                    vWhereStringBase = " sum( ta1.tmwinjeB) as tmwinjeMange_sum,sum( ta1.tmfsjeB) as tmfsjeMange_sum, sum( ta1.TmjePercentB) as TmjePercent_sum,-( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) ) as TmOutJe_sum ,( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) - sum( ta1.tmwinje)) as TmGetJe_sum ";
                    break;
                case 2:
                    vWhereStringBase = " sum( ta1.tmwinjeC) as tmwinjeMange_sum,sum( ta1.tmfsjeC) as tmfsjeMange_sum, sum( ta1.TmjePercentC) as TmjePercent_sum,-( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) ) as TmOutJe_sum ,( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) - sum( ta1.tmwinje)) as TmGetJe_sum ";
                    break;
                case 3:
                    vWhereStringBase = " sum( ta1.tmwinjeD) as tmwinjeMange_sum,sum( ta1.tmfsjeD) as tmfsjeMange_sum, sum( ta1.TmjePercentD) as TmjePercent_sum,-( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) ) as TmOutJe_sum ,( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) - sum( ta1.tmwinje)) as TmGetJe_sum ";
                    break;
            }
            // vWhereSql carries the Adminid and ChipType filters built in ImageShow, so this total
            // covers the same records as the listed rows, across all pages.
            OleDbCommand MyOleDbCommand = new OleDbCommand("SELECT  sum( tmnumber) as tmnumber, sum(tmje) as tmje_sum, sum(tmwinje) as tmwinje_sum, sum(tmjesum) as tmjesum_sum, sum(tmfsje) as tmfsje_sum , " + vWhereStringBase + " FROM V_ZhWinSum_User as ta1 WHERE   CoNo='" + Convert.ToString(Session["CoNo"]).Replace("'", "''") + "' and class_id like '" + Convert.ToString(Session["class_id"]).Replace("'", "''") + "%' " +  vWhereSql + "   ", myConnection);
            OleDbDataReader MyOleDbDataReader = MyOleDbCommand.ExecuteReader();
            // An aggregate query without GROUP BY returns one row even when nothing matches, so
            // this loop adds one row. With no matches, the sums are null and show as empty cells.
            while (MyOleDbDataReader.Read())
            {
                MyTableCell = new HtmlTableCell();
                MyTableRow = new HtmlTableRow();
                MyTableCell.ColSpan = 2;
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"center\">总计</P>";
                MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.ColSpan = 2;
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyOleDbDataReader["tmnumber"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyOleDbDataReader["tmje_sum"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyOleDbDataReader["tmjesum_sum"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyOleDbDataReader["tmfsje_sum"].ToString() + "</P>"; MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyOleDbDataReader["tmwinje_sum"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.ColSpan = 2;
                MyTableCell.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + MyOleDbDataReader["TmjePercent_sum"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.InnerHtml = "<P  class=\"tdbg\" >" + MyOleDbDataReader["tmfsjeMange_sum"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell);
                MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyOleDbDataReader["tmwinjeMange_sum"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell); MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyOleDbDataReader["TmOutJe_sum"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell);MyTableRow.Controls.Add(MyTableCell);
                MyTableCell = new HtmlTableCell();
                MyTableCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + MyOleDbDataReader["TmGetJe_sum"].ToString() + "</P>";
                MyTableRow.Controls.Add(MyTableCell);
                MyTableRow.Attributes.Add("class", "m_rig_to");
                TableA.Rows.Add(MyTableRow);
            }
            // Only the reader is closed here; Page_Load closes the connection.
            MyOleDbDataReader.Close();
        }
        catch (System.Data.OleDb.OleDbException E2)
        {
            Response.Write("<script>alert('提示信息！ " + E2.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (System.Exception E)
        {
            Response.Write("<script>alert('错误信息！ " + E.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
}
