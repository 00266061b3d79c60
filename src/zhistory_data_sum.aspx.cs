/*
 * Renders a paged summary report for logged-in managers. Page_Load reads the page size and
 * connection string from application state, checks the management login, takes the page number
 * from the query string and, on first load only, opens the shared connection around ImageShow.
 * ImageShow builds a filtered and sorted query against one of four views picked by an admin level,
 * fills a DataSet and the page dropdown, and inserts one table row per record on the current page.
 * It then appends a subtotal row for that page. Last, it calls ImageSum on the same still-open
 * connection with the same WHERE fragment and parameters, which appends a grand-total row over
 * every matching record. Errors are shown in the browser as an alert script instead of being
 * rethrown.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

public partial class adminZ_MWebLh_zhistory_data_sum : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Tj;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Order;
    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected System.Web.UI.WebControls.Label ContSumPage;
    protected System.Web.UI.HtmlControls.HtmlTable TableA;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Opened in Page_Load before ImageShow and closed after it, so both ImageShow's adapter and
    /// ImageSum's reader run on an already open connection.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// One-based page number. It comes from the Pageid query value, or is 1 when that value is
    /// absent.
    /// </summary>
    private int NowPage;
   
    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            // Overwrites the default PageRow of 10 with the application-wide rows-per-page
            // setting, so page math below uses this value.
            string sPageRow = Application["MyShowPageRowNumber"].ToString();
            PageRow = (int.Parse(sPageRow));
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass sys = new SystemItemClass(Application["TimeZone"].ToString());
            sys.SqlConn = Application["MySqlConn"].ToString();

            // When the login check returns false, the page stops here and runs no query.
            if (sys.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false) 
            {
                return;
            }
            if (Request.QueryString["Pageid"] == null)
            {
                NowPage = 1;
            }
            else
            {
                // A non-numeric Pageid throws here and ends up in the generic catch as an alert.
                NowPage = int.Parse(Request.QueryString["Pageid"]);
            }

            // The report is built only on the first request. Sorting, filtering and paging all
            // arrive through the query string, not through postback.
            if (this.Page.IsPostBack == false)
            {
                myConnection.Open();
                ImageShow(NowPage);
                myConnection.Close();
            }
        }
        catch (System.Data.OleDb.OleDbException error)
        {
            myConnection.Close();
            // Quotes and CRLF are replaced by spaces so the message can't end the JavaScript
            // string literal early or break it across lines.
            Response.Write("<script>alert('提示信息！ " + (error.Message.ToString()).Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception error)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + (error.Message.ToString()).Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    private void ImageShow(int LNowPage)
    {
        // The default sort is TmTypeId ascending. Select_Tj=2 switches it to tmje, and
        // Select_Order=2 appends DESC. Setting the select controls keeps the form in step with the
        // query. Only fixed strings ever reach the ORDER BY.
        string OrderString = " TmTypeId ";
        if (Request.QueryString["Select_Tj"] != null)
        {
            switch (Request.QueryString["Select_Tj"].ToString())
            {
                case "2":
                    OrderString = " (tmje) ";
                    Select_Tj.Value = "2";
                    break;
            }
        }
        if (Request.QueryString["Select_Order"] != null)
        {
            switch (Request.QueryString["Select_Order"].ToString())
            {
                case "2":
                    OrderString = OrderString + " DESC ";
                    Select_Order.Value = "2";
                    break;
            }
        }

        double totalColl = 0, totalFs = 0, totalWin = 0, totalJe = 0, totalJesum = 0, totalPercent = 0;  


        int level = 0, LoginLevel = 0;
        string mLevel = "";
        ArrayList levelParams = new ArrayList();
        // With no AdminLevel in the query, the report uses the session's own level and filters by
        // date range only. With one, it also restricts rows to Adminid equal to the Userid query
        // value.
        if (Request.QueryString["AdminLevel"] == null || Request.QueryString["AdminLevel"] == "")
        {
            level = int.Parse(Session["AdminLevel"].ToString());

            mLevel = " and (tmDate >= ? and tmDate <= ?) ";
            // These values fill the ? marks in mLevel in order. OleDb binds parameters by
            // position, so this list must match the order of the ? marks.
            levelParams.Add(Request.QueryString["date_start"].ToString());
            levelParams.Add(Request.QueryString["date_end"].ToString());
        }
        else
        {
            level = int.Parse(Request.QueryString["AdminLevel"].ToString());
            mLevel = " and (tmDate >= ? and tmDate <= ?) and Adminid = ?";
            levelParams.Add(Request.QueryString["date_start"].ToString());
            levelParams.Add(Request.QueryString["date_end"].ToString());
            levelParams.Add(Request.QueryString["Userid"].ToString());
        }

        string vctype = ""; 
        if (Request.QueryString["ctype"] != null) {

            vctype = Request.QueryString["ctype"]; 
        }

        // TM, D3 and P3 narrow the rows to ChipType 0, 1 and 2. ZH, an empty value or any other
        // value adds no ChipType filter.
        switch (vctype)
        {
            case "ZH":
                break;
            case "TM":
                mLevel = mLevel + " and (ChipType = 0) ";
                break;
            case "D3":
                mLevel = mLevel + " and (ChipType = 1) ";
                break;
            case "P3":
                mLevel = mLevel + " and (ChipType = 2) ";
                break;
        }

        
        string myTableName = "";
        // Levels 0 to 3 pick views A to D. Any other level also falls back to view D.
        switch (level)
        {
            case 0:
                myTableName = "V_ZhWinManageSum_Tmno_SpuerA";
                break;
            case 1:
                myTableName = "V_ZhWinManageSum_Tmno_SpuerB";
                break;
            case 2:
                myTableName = "V_ZhWinManageSum_Tmno_SpuerC";
                break;
            case 3:
                myTableName = "V_ZhWinManageSum_Tmno_SpuerD";
                break;
            default:
                myTableName = "V_ZhWinManageSum_Tmno_SpuerD";
                break;
        }
        LoginLevel = int.Parse(Session["AdminLevel"].ToString());

        // A manager may view only their own level or a higher-numbered one. For example, session
        // level 2 asking for level 1 is sent back.
        if (LoginLevel > level)
        {
            Response.Write("<script>history.back()</script>");
            return;
        }

        // Indexed by the chiptype column to rebuild the ctype value for the detail link, in the
        // same 0/1/2 order as the filter above.
        string[] type = { "TM", "D3", "P3" };
        try
        {
            HtmlTableRow tRow;
            HtmlTableCell tCell;
            NowPage = LNowPage;
            // The table name and sort come only from the fixed lists above, and every user value
            // is a ? parameter. Rows are always grouped by TmClassId first.
            string mySql = "SELECT   chiptype,tmDateNo,TmTypeName,TmClassName,TmTypeId, (tmje) as tmje , (TmTypePl) as  TmTypePl, (Tmwinje) as Tmwinje,(Tmjesum) as Tmjesum,"
                + "( TmTypeFs ) as TmTypeFs,( TmFsje ) as TmFsje,  (tmNumber) as tmnoCount,PercentNum,TmjePercent  FROM " + myTableName
                + " WHERE  CoNo=? and class_id like ? and AdminId = ?"
                + mLevel
                + "   ORDER BY TmClassId," + OrderString;

            OleDbDataAdapter myCommand = new OleDbDataAdapter(mySql, myConnection);
            // The first three parameters match CoNo, class_id and AdminId in the WHERE clause. The
            // class_id value gets a trailing % so the LIKE matches every id that starts with the
            // session value.
            myCommand.SelectCommand.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
            myCommand.SelectCommand.Parameters.AddWithValue("?", Convert.ToString(Session["class_id"]) + "%");
            myCommand.SelectCommand.Parameters.AddWithValue("?", Request.QueryString["UserId"].ToString());
            // The date and optional Adminid values go last because their ? marks come after the
            // fixed ones in the SQL.
            foreach (object levelParam in levelParams)
            {
                myCommand.SelectCommand.Parameters.AddWithValue("?", levelParam);
            }
            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "tmWin");

            // Integer division then +1: e.g. 25 rows at PageRow 10 and PageCol 1 gives 24/10 = 2,
            // plus 1 = 3 pages. An exact multiple such as 20 rows gives 2, and an empty
            // result still gives 1.
            double mPageSum = (myDataSet.Tables["tmWin"].Rows.Count - 1) / (PageRow * PageCol) + 1; //全部有多少页
            if (this.Page.IsPostBack == false)
            {
                DDPage.Items.Clear();
                // Fills the dropdown with page numbers from 1 to mPageSum, e.g. "1", "2", "3" for
                // 3 pages.
                for (int i = 0; i < mPageSum; i++)
                {
                    int a = i + 1;
                    DDPage.Items.Add(a.ToString());
                }

                // A requested page past the end selects the last page in the dropdown. The table
                // body stays empty, though, because every computed row index is past the row
                // count.
                if (LNowPage > mPageSum)
                {
                    DDPage.Value = mPageSum.ToString();
                }
                else
                {
                    DDPage.Value = LNowPage.ToString();
                }
            }
            // Data rows are inserted after the first two rows already in TableA.
            int RowCount = 2;
            for (int i = 0; i < PageRow; i++)
            {
                tRow = new HtmlTableRow();
                for (int j = 0; j < PageCol; j++)
                {
                    // Absolute row index for this cell. For example, page 3 with PageRow 10,
                    // PageCol 1 and i = 4 gives 10*1*2 + 4 + 0 = 24.
                    int iDataShow = PageRow * PageCol * (NowPage - 1) + i * PageCol + j;
                    // Indexes outside the result are skipped. A Pageid of 0 or less gives negative
                    // indexes, so no rows are shown.
                    if ((iDataShow < myDataSet.Tables["tmWin"].Rows.Count) && (iDataShow > -1))
                    {
                        DataRow myRow = myDataSet.Tables["tmWin"].Rows[iDataShow];

                        //玩法名称
                        tCell = new HtmlTableCell();
                        // Links to the detail page, carrying the type id, the effective level, the
                        // URL-encoded date range and the ctype rebuilt from this row's chiptype.
                        tCell.InnerHtml = "<P class=\"tdbg\" align=\"center\"><a href=\"zhistory_data_Super_Mx.aspx?" + "TmTypeId=" + myRow["TmTypeId"].ToString()
                             + "&AdminLevel=" + level.ToString() + "&date_start=" + HttpUtility.UrlEncode(Request.QueryString["date_start"].ToString()) +
                             "&date_end=" + HttpUtility.UrlEncode(Request.QueryString["date_end"].ToString()) + "&ctype=" + type[int.Parse(myRow["chiptype"].ToString())] + "\">" + myRow["TmTypeName"].ToString() + "</a></P>";
                        tRow.Controls.Add(tCell);

                        tCell = new HtmlTableCell();
                        tCell.InnerHtml = "<P class=\"tdbg\" align=\"center\">" + myRow["TmClassName"].ToString() + "</P>";
                        tRow.Controls.Add(tCell);

                        tCell = new HtmlTableCell();
                        tCell.InnerHtml = "<P class=\"tdbg\" align=\"center\">" + myRow["tmnoCount"].ToString() + "</P>";
                        tRow.Controls.Add(tCell);

                        tCell = new HtmlTableCell();
                        tCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + myRow["tmje"].ToString() + "</P>";
                        tRow.Controls.Add(tCell);


                        tCell = new HtmlTableCell();
                        // Shows the rate with up to three decimals and no trailing zeros, e.g.
                        // 1.50000 becomes 1.5.
                        tCell.InnerHtml = "<P  align=\"right\">" + decimal.Parse(myRow["TmTypePl"].ToString()).ToString("0.###") + "</P>";
                        tRow.Controls.Add(tCell);


                        tCell = new HtmlTableCell();
                        tCell.InnerHtml = "<P align=\"right\">" + myRow["Tmjesum"].ToString() + "</P>";
                        tRow.Controls.Add(tCell);

                        tCell = new HtmlTableCell();
                        tCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + myRow["TmTypeFs"].ToString() + "</P>";
                        tRow.Controls.Add(tCell);

                        tCell = new HtmlTableCell();
                        tCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + myRow["tmFsje"].ToString() + "</P>";
                        tRow.Controls.Add(tCell);


                        tCell = new HtmlTableCell();
                        // A negative win amount keeps the plain style. Zero or positive uses
                        // tdbg_Win.
                        if (double.Parse(myRow["Tmwinje"].ToString()) < 0)
                        {
                            tCell.InnerHtml = "<P  class=\"tdbg\"  align=\"right\">" + myRow["Tmwinje"].ToString() + "</P>";
                        }
                        else
                        {
                            tCell.InnerHtml = "<P  class=\"tdbg_Win\"  align=\"right\">" + myRow["Tmwinje"].ToString() + "</P>";
                        }

                        tRow.Controls.Add(tCell);


                        tCell = new HtmlTableCell();
                        tCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + myRow["PercentNum"].ToString() + "</P>";
                        tRow.Controls.Add(tCell);


                        tCell = new HtmlTableCell();
                        tCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + myRow["TmjePercent"].ToString() + "</P>";
                        tRow.Controls.Add(tCell);


                        // The running totals cover only the rows shown on this page, feeding the
                        // subtotal row below.
                        totalColl = totalColl + double.Parse(myRow["tmnoCount"].ToString());
                        totalJesum = totalJesum + double.Parse(myRow["Tmjesum"].ToString());
                        totalFs = totalFs + double.Parse(myRow["TmFsje"].ToString());
                        totalWin = totalWin + double.Parse(myRow["Tmwinje"].ToString());
                        totalJe = totalJe + double.Parse(myRow["tmje"].ToString());
                        totalPercent = totalPercent + double.Parse(myRow["TmjePercent"].ToString());


                        tRow.Attributes.Add("class", "m_rig");
                        tRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                        tRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                        tRow.Attributes.Add("onmouseout", "light_bar(this,'out')");
                    }
                    if (tRow.Controls.Count > 0)
                    {
                        // With PageCol at 1, j is 0 here, so row i goes to index i + 2, right
                        // after the two leading rows.
                        TableA.Rows.Insert(i * (j + 1) + RowCount, tRow);
                    }
                }
            }
            ContSumPage.Text = mPageSum.ToString(); //按照PageRow个数来计算的纪录共要显示多少页

            //显示本页小计
            tCell = new HtmlTableCell();
            // The column spans here add up to 11 (1+2+1+2+2+1+2), matching the 11 cells of each
            // data row.
            tRow = new HtmlTableRow();
            tCell.ColSpan = 1;
            tCell.InnerHtml = "<P class=\"tdbg\"  align=\"center\">小计</P>";
            tRow.Controls.Add(tCell);

            tCell = new HtmlTableCell();
            tCell.ColSpan = 2;
            tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + totalColl.ToString() + "</P>";
            tRow.Controls.Add(tCell);

            tCell = new HtmlTableCell();
            tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + totalJe.ToString() + "</P>";
            tRow.Controls.Add(tCell);

            tCell = new HtmlTableCell();
            tCell.ColSpan = 2;
            // The "####" format rounds to whole numbers, and a zero total prints as an empty cell.
            tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + totalJesum.ToString("####") + "</P>";
            tRow.Controls.Add(tCell);

            tCell = new HtmlTableCell();
            tCell.ColSpan = 2;
            tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + totalFs.ToString("####") + "</P>";
            tRow.Controls.Add(tCell);

            tCell = new HtmlTableCell();
            tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + totalWin.ToString("####") + "</P>";
            tRow.Controls.Add(tCell);

            tCell = new HtmlTableCell();
            tCell.ColSpan = 2;
            tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + totalPercent.ToString("####") + "</P>";
            tRow.Controls.Add(tCell);

            tRow.Attributes.Add("class", "m_rig_re");

            TableA.Rows.Add(tRow);

            // Passes the same WHERE fragment and parameter list, so the grand total covers exactly
            // the rows the pages draw from.
            ImageSum(myTableName, mLevel, levelParams);
        }
        catch (System.Data.OleDb.OleDbException error)
        {
            Response.Write("<script>alert('提示信息！ " + (error.Message.ToString()).Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception error)
        {
            Response.Write("<script>alert('错误信息！ " + (error.Message.ToString()).Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    /// <summary>
    /// Appends the grand-total row using the connection Page_Load left open. It uses the same
    /// column layout as the subtotal row, but its sums come from SQL over all matching rows instead
    /// of the current page.
    /// </summary>
    private void ImageSum(string vTableName, string vWhereSql, ArrayList vWhereParams)
    {
        HtmlTableRow tRow = new HtmlTableRow();
        try
        {
            // An aggregate with no GROUP BY returns a single row, so the loop below adds one total
            // row. TmFsje is rounded by the database, not formatted here.
            string mySql = "SELECT  sum(tmje) as tmje, sum(Tmwinje) as Tmwinje,sum(Tmjesum) as Tmjesum, round(sum(TmFsje)) as TmFsje, sum(TmjePercent) as TmjePercent,sum(tmNumber) as tmnoCount FROM " + vTableName
            + " WHERE  CoNo=? and class_id like ? and AdminId = ?"
             + vWhereSql
            + "  ";

            OleDbCommand myCommand = new OleDbCommand(mySql, myConnection);
            myCommand.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
            myCommand.Parameters.AddWithValue("?", Convert.ToString(Session["class_id"]) + "%");
            // Parameter order mirrors ImageShow: CoNo, class_id prefix and UserId, then the
            // caller's filter values in their SQL order.
            myCommand.Parameters.AddWithValue("?", Request.QueryString["UserId"].ToString());
            foreach (object whereParam in vWhereParams)
            {
                myCommand.Parameters.AddWithValue("?", whereParam);
            }
            OleDbDataReader myReader = myCommand.ExecuteReader();

            while (myReader.Read())
            {
                HtmlTableCell tCell;
                tCell = new HtmlTableCell();

                tRow = new HtmlTableRow();
                tCell.ColSpan = 1;
                tCell.InnerHtml = "<P class=\"tdbg\"  align=\"center\">总计</P>";
                tRow.Controls.Add(tCell);

                tCell = new HtmlTableCell();
                tCell.ColSpan = 2;
                tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["tmnoCount"].ToString() + "</P>";
                tRow.Controls.Add(tCell);

                tCell = new HtmlTableCell();
                tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["tmje"].ToString() + "</P>";
                tRow.Controls.Add(tCell);


                tCell = new HtmlTableCell();
                tCell.ColSpan = 2;
                tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["Tmjesum"].ToString() + "</P>";
                tRow.Controls.Add(tCell);

                tCell = new HtmlTableCell();
                tCell.ColSpan = 2;
                tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["TmFsje"].ToString() + "</P>";
                tRow.Controls.Add(tCell);

                tCell = new HtmlTableCell();
                tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["Tmwinje"].ToString() + "</P>";
                tRow.Controls.Add(tCell);

                tCell = new HtmlTableCell();
                tCell.ColSpan = 2;
                tCell.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myReader["TmjePercent"].ToString() + "</P>";
                tRow.Controls.Add(tCell);

                tRow.Attributes.Add("class", "m_rig_to");

                TableA.Rows.Add(tRow);

            }
            myReader.Close();
        }
        catch (System.Data.OleDb.OleDbException error)
        {
            Response.Write("<script>alert('提示信息！ " + (error.Message.ToString()).Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception error)
        {
            Response.Write("<script>alert('错误信息！ " + (error.Message.ToString()).Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    /// <summary>
    /// Rows per page. Page_Load replaces it from application state before any paging is computed.
    /// </summary>
    private int PageRow = 10;
    /// <summary>
    /// Cells per table row. Page math and indexing multiply by it, and the insert position assumes
    /// it is 1.
    /// </summary>
    private int PageCol = 1;
}
