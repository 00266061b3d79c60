/*
 * Renders a paged table of summary rows for one admin, read from one of four database views chosen
 * by admin level, and ends it with a page subtotal row and a grand-total row. Page_Load reads the
 * page size and connection string from application state and runs the manager login check. On
 * first load it opens the shared connection and calls ImageShow. ImageShow builds the query, fills
 * the pager dropdown and the data rows, then calls ImageSum on the same still-open connection
 * before Page_Load closes it. Both methods report errors as a browser alert instead of rethrowing.
 */
using System;
using System.Data;
using System.Data.OleDb; 
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;


public partial class adminZ_MWebLh_ztoday_chip_sum : System.Web.UI.Page
{
    /// <summary>
    /// Records per grid row and per grid column. PageRow is replaced in Page_Load by the
    /// MyShowPageRowNumber application setting, so a page holds PageRow * PageCol records.
    /// </summary>
    private int PageRow = 10;
    private int PageCol = 1;
    /// <summary>
    /// Connection 连接数据库对象  
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// 1-based page number taken from the Pageid query value. ImageShow overwrites it with its
    /// argument.
    /// </summary>
    private int NowPage;

    protected void Page_Load(object sender, EventArgs e)
    {  
        // Any failure, including a missing application, session or query value, closes the
        // connection and is shown as a JavaScript alert. Quotes and line breaks are replaced with
        // spaces so the message stays inside the alert's string literal.
        try
        { 
            // int.Parse throws on a missing or non-numeric setting, which the general catch below
            // reports.
            string p=Application["MyShowPageRowNumber"].ToString();
            PageRow = int.Parse(p);
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass zhc=new SystemItemClass( Application["TimeZone"].ToString() );
            zhc.SqlConn =Application["MySqlConn"].ToString();
            // When the login check returns false, the method returns with nothing built.
            if(!zhc.Manage_Login_Verification(this.Page,Application["ManageLogoutUrl"].ToString()) )
            {
                return;
            }

            // A missing Pageid means page 1. A non-numeric value throws and is reported by the
            // catch blocks.
            if (Request.QueryString["Pageid"] == null)
            { NowPage = 1; }
            else
            { NowPage = int.Parse(Request.QueryString["Pageid"]); }
            // The table is built only on the first request. On postback the connection is never
            // opened and no rows are added.
            if (!Page.IsPostBack)
            {
                // Opened before ImageShow because ImageSum's ExecuteReader needs an already open
                // connection. ImageShow's adapter uses the same one.
                myConnection.Open();
                ImageShow(NowPage);
                myConnection.Close();
            }
         }
        catch (OleDbException d)
        { myConnection.Close(); Response.Write("<script>alert('提示信息！ " + d.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>"); }
        catch (Exception d)
        { myConnection.Close(); Response.Write("<script>alert('错误信息！ " + d.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>"); }
    }
    /// <summary>
    /// Builds the ordering, view name and chip filter from the query string and loads all matching
    /// rows into a DataSet. It then renders only the rows of page LNowPage plus a subtotal for
    /// them.
    /// </summary>
    private void ImageShow(int LNowPage)
    {
        // The ORDER BY tail is built only from fixed fragments. It is TmTypeId by default or tmje
        // when Select_Tj is 2, with DESC appended when Select_Order is 2; any other value keeps
        // the defaults. Writing Select_Tj and Select_Order echoes the choice back to the page.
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
                    OrderString += " DESC ";
                    Select_Order.Value = "2";
                    break;
            }
        }  

        // Running totals over the rows shown on this page only, used for the subtotal row.
        // ImageSum supplies the totals over all rows.
        double vTWCount = 0;
        double vTFsje = 0;
        double vTPlje = 0;
        double vTje = 0;
        double vTPercentJe=0;

        int AdminLevel=0;
        string LTableName="";
        // When the AdminLevel query value is present, it overrides the session's own level in
        // picking which view is read.
        if (Request.QueryString["AdminLevel"] == null)
        {
            AdminLevel = int.Parse(Session["AdminLevel"].ToString());
        }
        else
        {
            AdminLevel = int.Parse(Request.QueryString["AdminLevel"].ToString());
        }

        // Levels 0 to 3 each map to one view. Any other level leaves the view name empty.
        switch (AdminLevel)
        {
            case 0:
                LTableName = "V_ZhwinChipSum_SpuerA";
                break;
            case 1:
                LTableName = "V_ZhwinChipSum_SpuerB";
                break;
            case 2:
                LTableName = "V_ZhwinChipSum_SpuerC";
                break;
            case 3:
                LTableName = "V_ZhwinChipSum_SpuerD";
                break;
        }

        // A session whose level number is greater than the requested level is sent back in browser
        // history. For example, session level 2 asking for level 1 is refused, while level 1
        // asking for level 2 proceeds.
        int Level = int.Parse(Session["AdminLevel"].ToString());
        if (Level > AdminLevel)
        {
            Response.Write("<script>history.back()</script>");
            return;
        }

        // Maps a row's chiptype 0, 1 and 2 to the ctype codes TM, D3 and P3 used in drill-down
        // links, the reverse of the filter switch below.
        string[] strUrl=new string[3];
        strUrl[0]="TM";
        strUrl[1]="D3";
        strUrl[2]="P3";

        string SqlWhere = "";
        string ChipType="";
        if (Request.QueryString["ctype"] != null)
        {
            ChipType= Request.QueryString["ctype"];
        }
        // ctype ZH, a missing ctype or any unknown code adds no chip filter, so every chip type is
        // included.
        switch (ChipType)
        {
            case "ZH":
                break;
            case "TM":
                SqlWhere += " and (ChipType = 0) ";
                break;
            case "D3":
                SqlWhere += " and (ChipType = 1) ";
                break;
            case "P3":
                SqlWhere += " and (ChipType = 2) ";
                break;
        }

        string vSqlString = "";

        // Only the view name, chip filter and ordering, all fixed strings, are concatenated.
        // Session and query values are bound to the three ? placeholders.
        vSqlString = "SELECT   chiptype,tmDateNo, TmClassName, tmNo,TmTypeId, (tmje) as tmje , (TmTypePl) as  TmTypePl, (TmTypePlje) as TmTypePlje,( TmTypeFs ) as TmTypeFs,( TmFsje ) as TmFsje, (tmnoCount) as tmnoCount,PercentNum,PercentNumJE"
                    + " FROM " + LTableName + " WHERE CoNo=? and class_id like ? and AdminId = ?" + SqlWhere
                     + " ORDER BY TmClassId,"+OrderString;
        // Read outside the inner try, so a missing UserId throws to Page_Load's catch instead of
        // the ones below.
        string vUserId = Request.QueryString["UserId"].ToString();
        try
        {
            NowPage = LNowPage;  
            OleDbDataAdapter vDataAdapter = new OleDbDataAdapter(vSqlString, myConnection);
            // OleDb binds ? placeholders by position, so these three must stay in the order CoNo,
            // class_id, AdminId; the @ names are not matched. The trailing % makes class_id a
            // prefix match, e.g. A1 matches A1 and A105.
            vDataAdapter.SelectCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
            vDataAdapter.SelectCommand.Parameters.AddWithValue("@class_id", Convert.ToString(Session["class_id"]) + "%");
            vDataAdapter.SelectCommand.Parameters.AddWithValue("@AdminId", vUserId);
            DataSet myDataSet = new DataSet();
            vDataAdapter.Fill(myDataSet, "tmWin");

            // Integer division happens before the assignment, so this is a ceiling. 25 rows at 10
            // per page give 24/10+1 = 3 pages, and 0 rows give -1/10+1 = 1 page because -1/10
            // truncates to 0.
            double CountPage = (myDataSet.Tables["tmWin"].Rows.Count - 1) / (PageRow * PageCol) + 1;
            if (!Page.IsPostBack)
            {
                DDPage.Items.Clear();
                for (int i = 0; i < CountPage; i++)
                {
                    int p = i + 1;
                    DDPage.Items.Add(p.ToString());
                }
                // A requested page past the last selects the last page in the dropdown.
                if (LNowPage > CountPage)
                { 
                    DDPage.Value = CountPage.ToString();
                }
                else
                { 
                    DDPage.Value = LNowPage.ToString();
                }
            }

            HtmlTableCell mergeRow;
            HtmlTableRow rw; DataRow row;
            Label myLabel;
            
            // Number of rows already at the top of TableA. Data rows are inserted below them.
            int tOrderCount = 2;
            for (int i = 0; i < PageRow; i++)
            {
                rw = new HtmlTableRow();
                for (int j = 0; j < PageCol; j++)
                {
                    // Absolute record index for this slot. With PageRow 10, PageCol 1 and page 2,
                    // slot i=3 gives 10*1*1 + 3*1 + 0 = 13.
                    int i2 = PageRow * PageCol * (NowPage - 1) + i * PageCol + j;
                    // Slots past the last record leave rw empty, and the Count check below keeps
                    // such rows out of the table.
                    if (i2 < myDataSet.Tables["tmWin"].Rows.Count && i2 > -1)
                    {
                        row = myDataSet.Tables["tmWin"].Rows[i2];
                        mergeRow = new HtmlTableCell();
                        // When the request carries Class_id, it is URL-encoded and passed on in
                        // the drill-down link to ztoday_chip.aspx. The link's ctype comes from
                        // strUrl, so chiptype must be 0, 1 or 2.
                        if (Request.QueryString["Class_id"] == null)
                        {
                            mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"center\"><a href=\"ztoday_chip.aspx?TmTypeId=" + row["TmTypeId"].ToString() + "&AdminLevel=" + AdminLevel.ToString() + "&ctype=" + strUrl[ int.Parse( row["chiptype"].ToString())] + "\">" + row["TmNo"].ToString() + "</a></P>";
                        }
                        else
                        {
                            mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"center\"><a href=\"ztoday_chip.aspx?TmTypeId=" + row["TmTypeId"].ToString() + "&AdminLevel=" + AdminLevel.ToString() + "&Class_id=" + HttpUtility.UrlEncode(Request.QueryString["Class_id"].ToString()) + "&ctype=" + strUrl[int.Parse(row["chiptype"].ToString())] + "\">" + row["TmNo"].ToString() + "</a></P>";
                        }
                        rw.Controls.Add(mergeRow);


                        mergeRow = new HtmlTableCell();
                        mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"center\">" + row["TmClassName"].ToString() + "</P>";
                        rw.Controls.Add(mergeRow);

                        mergeRow = new HtmlTableCell();
                        mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"center\">" + row["tmnoCount"].ToString() + "</P>";
                        rw.Controls.Add(mergeRow);

                        mergeRow = new HtmlTableCell();
                        mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + row["tmje"].ToString() + "</P>";
                        rw.Controls.Add(mergeRow);

                        mergeRow = new HtmlTableCell();
                        // A DBNull rate reads as an empty string, so it falls back to 0. The other
                        // numeric columns are converted without this guard.
                        double rwD = 0;
                        if ("" != row["TmTypePl"].ToString())
                        {rwD = Convert.ToDouble(row["TmTypePl"].ToString());}
                        // The custom format keeps at most two decimals, e.g. 1.956 shows as 1.96.
                        mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + rwD.ToString("####.##") + "</P>";
                        rw.Controls.Add(mergeRow);

                        mergeRow = new HtmlTableCell();
                        double rwdTypePlje = Convert.ToDouble(row["TmTypePlje"].ToString());
                        // #,### rounds to a whole number with group separators, e.g. 1234567.8
                        // shows as 1,234,568 under a culture that groups with commas.
                        mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + rwdTypePlje.ToString("#,###") + "</P>";
                        rw.Controls.Add(mergeRow);

                        mergeRow = new HtmlTableCell();
                        double rwdFs = Convert.ToDouble(row["TmTypeFs"].ToString());
                        mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + rwdFs.ToString("#,###.##") + "</P>";
                        rw.Controls.Add(mergeRow);

                        mergeRow = new HtmlTableCell();
                        mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + row["tmFsje"].ToString()  + "</P>";
                        rw.Controls.Add(mergeRow);


                        mergeRow = new HtmlTableCell();
                        // The percentage is a red Label instead of markup, and its ID is built
                        // from the column index j.
                        myLabel = new Label();
                        myLabel.ID = "PNV" + j.ToString();
                        myLabel.Text = row["PercentNum"].ToString();
                        myLabel.ForeColor = System.Drawing.Color.Red;
                        mergeRow.Controls.Add(myLabel);
                        rw.Controls.Add(mergeRow);

                        mergeRow = new HtmlTableCell();
                        mergeRow.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + row["PercentNumje"].ToString() + "</P>";
                        rw.Controls.Add(mergeRow);

                        // These totals use double.Parse, so a DBNull in any of these columns
                        // throws, and the page shows an alert instead of finishing the table.
                        vTWCount += double.Parse(row["tmnoCount"].ToString());
                        vTFsje += double.Parse(row["TmFsje"].ToString());
                        vTPlje += double.Parse(row["TmTypePlje"].ToString());
                        vTje += double.Parse(row["tmje"].ToString());
                        vTPercentJe += double.Parse(row["PercentNumJE"].ToString());
                        rw.Attributes.Add("class", "m_rig");

                        
                        // The light_bar client function highlights the row on hover and click, so
                        // it must exist in the page's scripts.
                        rw.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                        rw.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                        rw.Attributes.Add("onmouseout", "light_bar(this,'out')");  
                    }
                    if (rw.Controls.Count > 0)
                    {
                        // With PageCol 1, j is 0, so the row goes to index i+2 and rows stay in
                        // page order below the top two rows.
                        TableA.Rows.Insert(i * (j + 1) + tOrderCount, rw);
                    }
                }
            }
            ContSumPage.Text = CountPage.ToString();

            // Subtotal row. Its spans 1+2+1+2+2+2 cover the ten cells of a data row, placing each
            // total under its own columns.
            mergeRow = new HtmlTableCell();
            rw = new HtmlTableRow();
            mergeRow.ColSpan = 1;
            mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"center\">小计</P>";
            rw.Controls.Add(mergeRow);

            mergeRow = new HtmlTableCell();
            mergeRow.ColSpan = 2;
            mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + vTWCount.ToString() + "</P>";
            rw.Controls.Add(mergeRow);

            mergeRow = new HtmlTableCell();
            mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + vTje.ToString() + "</P>";
            rw.Controls.Add(mergeRow);

            mergeRow = new HtmlTableCell();
            mergeRow.ColSpan = 2;
            mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + vTPlje.ToString("#,###") + "</P>";
            rw.Controls.Add(mergeRow);

            mergeRow = new HtmlTableCell();
            mergeRow.ColSpan = 2;
            mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + vTFsje.ToString("#,###") + "</P>";
            rw.Controls.Add(mergeRow);

            mergeRow = new HtmlTableCell();
            mergeRow.ColSpan = 2;
            mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + vTPercentJe.ToString() + "</P>";
            rw.Controls.Add(mergeRow);

            rw.Attributes.Add("class", "m_rig_re");

            TableA.Rows.Add(rw);

            // Grand totals come from a separate SUM query over the same view, filter and
            // parameters, so they cover every page. The connection must still be open here.
            ImageSum(LTableName, SqlWhere);
        }
        catch (OleDbException d)
        { Response.Write("<script>alert('提示信息！ " + d.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>"); }
        catch (Exception d)
        { Response.Write("<script>alert('错误信息！ " + d.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>"); }
    }
    /// <summary>
    /// 投注统计
    /// </summary>
    /// <param name="vTableName"></param>
    /// <param name="vWhereSql"></param>
    private void ImageSum(string vTableName, string vWhereSql)
    {
        // Runs an aggregate query with the same placeholders and appends a grand-total row laid
        // out like the subtotal row.
        HtmlTableRow rw = new HtmlTableRow();
        try
        {
            HtmlTableCell mergeRow;
            // An aggregate without GROUP BY returns exactly one row, so the loop adds one total
            // row. When no records match, the sums are NULL.
            OleDbCommand myOleDbCommand = new OleDbCommand("SELECT  sum(tmje) as tmje, sum(TmTypePlje) as TmTypePlje, sum(TmFsje) as TmFsje, sum(tmnoCount) as tmnoCount ,sum(PercentNumJE) as PercentNumJE  FROM " + vTableName + " WHERE  CoNo=?   and class_id like ? and AdminId = ?" + vWhereSql + "  ", myConnection);
            myOleDbCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
            myOleDbCommand.Parameters.AddWithValue("@class_id", Convert.ToString(Session["class_id"]) + "%");
            myOleDbCommand.Parameters.AddWithValue("@AdminId", Request.QueryString["UserId"].ToString());
            OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();
            string mergeRowString;
            while (myOleDbDataReader.Read())
            {
                mergeRow = new HtmlTableCell();
                rw = new HtmlTableRow();
                mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"center\">总计</P>";
                rw.Controls.Add(mergeRow);


                mergeRow = new HtmlTableCell();
                mergeRow.ColSpan = 2;
                mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myOleDbDataReader["tmnoCount"].ToString() + "</P>";
                rw.Controls.Add(mergeRow);

                mergeRow = new HtmlTableCell();
                mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myOleDbDataReader["tmje"].ToString() + "</P>";
                rw.Controls.Add(mergeRow);

                

                mergeRow = new HtmlTableCell();
                mergeRow.ColSpan = 2;
                mergeRowString = "0";
                // NULL sums read as an empty string. Only TmTypePlje is defaulted to 0 before
                // formatting; the other totals are printed as returned.
                if (myOleDbDataReader["TmTypePlje"].ToString() != "")
                { mergeRowString = myOleDbDataReader["TmTypePlje"].ToString(); }
                mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + Convert.ToDouble(mergeRowString).ToString("#,###") + "</P>";
                rw.Controls.Add(mergeRow);

                mergeRow = new HtmlTableCell();
                mergeRow.ColSpan = 2;

                mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myOleDbDataReader["TmFsje"].ToString() + "</P>";
                rw.Controls.Add(mergeRow);

                mergeRow = new HtmlTableCell();
                mergeRow.ColSpan = 2;
                mergeRow.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + myOleDbDataReader["PercentNumJE"].ToString() + "</P>";
                rw.Controls.Add(mergeRow);

                rw.Attributes.Add("class", "m_rig_to");
                TableA.Rows.Add(rw);
            }

            // Closing the reader frees the connection before Page_Load closes it after ImageShow
            // returns.
            myOleDbDataReader.Close();
        }
        catch (OleDbException d)
        { Response.Write("<script>alert('提示信息！ " + d.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>"); }
        catch (Exception d)
        { Response.Write("<script>alert('错误信息！ " + d.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>"); }
    }

}
