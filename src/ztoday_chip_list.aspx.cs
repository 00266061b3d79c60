/*
 * Lists rows of v_TmWin for the session's CoNo and class_id prefix whose ManageDelete and
 * manageover are both 0, one page at a time, followed by a page subtotal row and an overall total
 * row. Page_Load reads the page size from Application, verifies the login, turns away sessions
 * whose ChipList is "0" and takes the page number from Pageid. It then runs ImageShow and ImageSum
 * on one open connection, in that order, so the total row is appended after the page rows and the
 * subtotal. Both queries apply the same ltype filter and the same share formula: the amount times
 * PercentNumA, divided by 10. ImageShow loads every matching row into a DataSet and takes the page
 * slice in memory.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_MWebLh_ztoday_chip_list : System.Web.UI.Page
{
    //连接数据库
    private OleDbConnection myConnection;
    /// <summary>
    /// Default is replaced in Page_Load by Application "MyShowPageRowNumber". PageCol 1 puts one
    /// record in each table row.
    /// </summary>
    private int PageRow = 10;
    private int PageCol = 1;
    //当前页
    private int NowPage;
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            String PageRowstr = Application["MyShowPageRowNumber"].ToString();
            // A value that is not a number throws FormatException. The general catch shows an
            // alert, and no rows are rendered.
            this.PageRow =int.Parse( PageRowstr);
            this.myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass MyUser = new SystemItemClass(Application["TimeZone"].ToString());
            MyUser.SqlConn = Application["MySqlConn"].ToString();
            if (MyUser.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false)
                return;
            // The list is refused only when ChipList is exactly "0"; a missing key throws and is
            // reported by the catch.
            if (Session["ChipList"].ToString() == "0")
            {
                Response.Write("<script>history.back()</script>");
                return;
            }
            if (Request.QueryString["Pageid"] == null)
            {
                this.NowPage = 1;
            }
            else
            {
                // Parsed as given. Text that is not a number throws, caught below. A zero or
                // negative page makes every row index negative, so no rows appear, but the
                // subtotal and the total are still added.
                this.NowPage = int.Parse(Request.QueryString["Pageid"]);
            }
            // One connection serves both methods. Each method catches its own errors, so a failure
            // in ImageShow still lets ImageSum run and Close be reached.
            this.myConnection.Open();
            this.ImageShow(this.NowPage);
            this.ImageSum();
            this.myConnection.Close();

        }
        catch (OleDbException error)
        {
            Response.Write("<script>alert('提示信息！ " + error.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception error)
        {
            Response.Write("<script>alert('错误信息！ " + error.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    private void ImageShow(int LNowPage)
    {
        // Running counts and sums for the subtotal row, taken only from rows shown on this page.
        int LNo = 0;
        Decimal LTmje = 0;
        Decimal LTmjea = 0;
        Decimal LTmjeb = 0;

        try
        {

            // Keeps the field in step with the argument because the row-index formula below reads
            // the field.
            this.NowPage = LNowPage;

            string strWhere = "";
            // Each row's share is the amount times PercentNumA over 10. For example, tmje 100 with
            // PercentNumA 3 gives 30; the win amount is treated the same way.
            string strSqlA = "PercentNumA as PercentNum,  (tmje * PercentNumA)/10 as PercentNumje,(tmwinje * PercentNumA)/10 as PercentNumWinje";
            // ltype restricts rows to one agent level (LA to LD map to UserLevel 0 to 3). Any
            // other value, or none, lists every level. The rows show the A share, as ImageSum does.
            switch (Request.QueryString["ltype"])
            {
                case "LA":
                    strWhere = "and UserLevel = 0";
                    break;
                case "LB":
                    strWhere = "and UserLevel = 1";
                    break;
                case "LC":
                    strWhere = "and UserLevel = 2";
                    break;
                case "LD":
                    strWhere = "and UserLevel = 3";
                    break;
                default:
                    strWhere = "";
                    break;
            }
                
            // Choose is the Access function that picks by position, so UserLevel 0 shows 'A', 1
            // shows 'B', and so on up to 6 as 'G'. A level outside 0 to 6 yields Null, which
            // prints as empty.
            String strSQL = "SELECT  sysid, tmDateNo, TmTypeId, TmTypeName, tmnouser, tmno,tmnoMemo, tmje, TmTypePl,tmwinje, TmTypeFs, UserId,UserName, userDate,TmClassId ,TmClassName,IpAddress,Choose(UserLevel+1,'A','B' ,'C','D','E','F','G') AS UserLevel, "
            + strSqlA
            + " FROM v_TmWin  WHERE CoNo=?"
            + " and class_id like ? "
            + strWhere + " and  ManageDelete =0 and manageover = 0  ORDER BY sysid DESC ";

            // The whole result set is filled and then paged in memory. Sorting by sysid DESC puts
            // the highest sysid first.
            OleDbDataAdapter Da = new OleDbDataAdapter(strSQL, this.myConnection);
            Da.SelectCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
            // The appended "%" turns LIKE into a prefix match. Positional binding requires CoNo to
            // be added before ClassId, matching the order of the placeholders.
            Da.SelectCommand.Parameters.AddWithValue("@ClassId", Session["class_id"].ToString() + "%");

            DataSet ds = new DataSet();
            Da.Fill(ds, "tmWin");
            // Integer division runs before the +1. For example, 25 rows at 10 per page gives 24/10
            // = 2, plus 1, so 3 pages; 20 rows give 2 pages and no rows 1.
            Decimal iPage = (Decimal)(((ds.Tables["tmWin"].Rows.Count - 1) / (this.PageRow * this.PageCol)) + 1);

            // The page dropdown is built only on first load; on postback its items come back from
            // view state.
            if (this.Page.IsPostBack == false)
            {
                this.DDPage.Items.Clear();
                for (int i = 0; i < iPage; i++)
                {
                    int j = i + 1;
                    this.DDPage.Items.Add(j.ToString());
                }
                // A page past the end selects the last page in the dropdown. NowPage itself stays
                // unchanged, so the table shows no data rows for that request.
                if (LNowPage > iPage)
                {
                    this.DDPage.Value = iPage.ToString();
                }
                else
                {
                    this.DDPage.Value = LNowPage.ToString();
                }
            }

            HtmlTableRow tr1;
            HtmlTableCell td1;
            int LRow = 1;
            for (int i = 0; i < this.PageRow; i++)
            {
                tr1 = new HtmlTableRow();
                for (int j = 0; j < this.PageCol; j++)
                {
                    // Overall index of the cell's record. With PageRow 10, PageCol 1, NowPage 3, i
                    // 4 and j 0, it gives 10*1*2 + 4 + 0 = 24, the 25th row of the set.
                    int row = this.PageRow * this.PageCol * (this.NowPage - 1) + (i) * this.PageCol + (j);
                    // Skips positions past the last row on the final page, and negative positions
                    // from a page number below 1.
                    if (row < ds.Tables["tmWin"].Rows.Count && row > -1)
                    {

                        DataRow dr = ds.Tables["tmWin"].Rows[row];

                        td1 = new HtmlTableCell();

                        td1.InnerHtml = "<P align=\"center\">" + HttpUtility.HtmlEncode(dr["UserId"].ToString()) + "  <font color=\"#800000\">" + HttpUtility.HtmlEncode(dr["userName"].ToString()) + "</FONT><br/>" + HttpUtility.HtmlEncode(dr["IpAddress"].ToString()) + "</P>";

                        tr1.Controls.Add(td1);
                        td1 = new HtmlTableCell();
                        // The sysid becomes a show_more link only when EditChip is "1" and either
                        // AdminHelper or SubShow is "0". Otherwise it is plain text. The date
                        // keeps only the day of the month and the time.
                        if (Session["EditChip"].ToString() == "1")
                        {
                            if (Session["AdminHelper"].ToString() == "0" || Session["SubShow"].ToString() == "0")
                            {
                                td1.InnerHtml = "<P align=\"center\"> " + "<A onclick=\"show_more(" + "'ChipId=" + dr["sysid"].ToString() + "');\"" + "   href=\"javascript:\">" + dr["sysid"].ToString() + "</A>" + "<br><font color=\"#800000\">" + (DateTime.Parse(dr["userDate"].ToString())).ToString("dd HH:mm:ss") + "</FONT></P>";
                            }
                            else
                            {
                                td1.InnerHtml = "<P align=\"center\"> "   + dr["sysid"].ToString() + "  <br><font color=\"#800000\">" + (DateTime.Parse(dr["userDate"].ToString())).ToString("dd HH:mm:ss") + "</FONT></P>";
                            }
                        }
                        else
                        {
                            td1.InnerHtml = "<P align=\"center\"> " + dr["sysid"].ToString() + "  <br><font color=\"#800000\">" + (DateTime.Parse(dr["userDate"].ToString())).ToString("dd HH:mm:ss") + "</FONT></P>";
                        
                        }

                        tr1.Controls.Add(td1);


                        td1 = new HtmlTableCell();
                        td1.InnerHtml = "<P align=\"center\">" + HttpUtility.HtmlEncode(dr["TmClassName"].ToString()) + "</P>";
                        tr1.Controls.Add(td1);
                        td1 = new HtmlTableCell();
                        string sInputType = "";
                        // tmnouser codes 0 to 3 each map to an input-method label; any other value
                        // gets the default label.
                        switch (dr["tmnouser"].ToString())
                        {
                            case "0":
                                sInputType = "普通输入";
                                break;
                            case "1":
                                sInputType = "超快速输入";
                                break;
                            case "2":
                                sInputType = "快速输入";
                                break;
                            case "3":
                                sInputType = "外接输入";
                                break;
                            default:
                                sInputType = "其它输入";
                                break;
                        }
                        // TmTypePl is parsed as a decimal and shown with at most three decimals
                        // and no trailing zeros, so 9.500 prints as 9.5.
                        td1.InnerHtml = "<P align=\"center\">第" + HttpUtility.HtmlEncode(dr["tmDateNo"].ToString()) + "期 <font color=\"#800000\"><B> " + HttpUtility.HtmlEncode(dr["tmnoMemo"].ToString()) + "</B> </font> @ <font color=\"#800000\"><B>" + decimal.Parse(dr["TmTypePl"].ToString()).ToString("0.###") + " </B></font><br><font color=\"#000080\">" + sInputType + "</FONT></P>";
                        tr1.Controls.Add(td1);
                        td1 = new HtmlTableCell();
                        td1.InnerHtml = "<P align=\"center\">" + dr["UserLevel"].ToString() + "  </P>";
                        tr1.Controls.Add(td1);
                        td1 = new HtmlTableCell();
                        td1.InnerHtml = "<P align=\"center\">" + dr["TmTypeFs"].ToString() + "  </P>";
                        tr1.Controls.Add(td1);
                        td1 = new HtmlTableCell();
                        td1.InnerHtml = "<P align=\"right\">" + dr["tmje"].ToString() + "</P>";
                        tr1.Controls.Add(td1);

                        td1 = new HtmlTableCell();
                        td1.InnerHtml = "<P align=\"right\">" + dr["PercentNum"].ToString() + "</P>";
                        tr1.Controls.Add(td1);

                        td1 = new HtmlTableCell();
                        td1.InnerHtml = "<P align=\"right\">" + dr["PercentNumje"].ToString() + "</P>";
                        tr1.Controls.Add(td1);

                        td1 = new HtmlTableCell();
                        td1.InnerHtml = "<P align=\"right\">" + dr["PercentNumWinje"].ToString() + "</P>";
                        tr1.Controls.Add(td1);

                        // Totals are parsed from the string form of each column. A Null value
                        // gives an empty string, Decimal.Parse throws, and the catch below stops
                        // the rest of the table.
                        LTmje += Decimal.Parse(dr["tmje"].ToString());
                        LTmjea += Decimal.Parse(dr["PercentNumje"].ToString());
                        LTmjeb += Decimal.Parse(dr["PercentNumWinje"].ToString());
                        LNo += 1;
                        tr1.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                        tr1.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                        tr1.Attributes.Add("onmouseout", "light_bar(this,'out')");
                        tr1.Attributes.Add("class", "m_rig");
                    }
                    // Only rows holding cells are inserted. With PageCol 1 and j 0 the index is i
                    // + 1, so rows follow the header row at index 0 in order.
                    if (tr1.Controls.Count > 0)
                        this.TableA.Rows.Insert(i * (j + 1) + LRow, tr1);
                }
            }

            // Shows the page count worked out above.
            this.ContSumPage.Text = iPage.ToString();


            // Column spans 1 + 4 + 2 + 2 + 1 add up to the ten cells of each data row, so every
            // total sits under its own column group.
            td1 = new HtmlTableCell();
            tr1 = new HtmlTableRow();

            td1.InnerHtml = "<P   align=\"center\">小计</P>";
            tr1.Controls.Add(td1);
            td1 = new HtmlTableCell();
            td1.ColSpan = 4;
            td1.InnerHtml = "<P   align=\"right\">" + LNo.ToString() + "</P>";
            tr1.Controls.Add(td1);
            td1 = new HtmlTableCell();
            td1.ColSpan = 2;
            td1.InnerHtml = "<P   align=\"right\">" + LTmje.ToString() + "</P>";
            tr1.Controls.Add(td1);

            td1 = new HtmlTableCell();
            td1.ColSpan = 2;
            td1.InnerHtml = "<P   align=\"right\">" + LTmjea.ToString() + "</P>";
            tr1.Controls.Add(td1);
            td1 = new HtmlTableCell();
            td1.InnerHtml = "<P   align=\"right\">" + LTmjeb.ToString() + "</P>";
            tr1.Controls.Add(td1);
            tr1.Attributes.Add("class", "m_rig_re");
            // Appended after the page rows; ImageSum appends its total row after this one.
            this.TableA.Rows.Add(tr1);
        }
        catch (OleDbException error)
        {
            Response.Write("<script>alert('提示信息！ " + error.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception error)
        {
            Response.Write("<script>alert('错误信息！ " + error.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    //总计
    private void ImageSum()
    {
        try
        {

            String strSQL;
            string sWhere = "";
            String TmjeSum = "";
           
            // Must match ImageShow's level mapping so the overall total covers the same set of
            // rows that the list pages through.
            if (Request.QueryString["ltype"] != null)
            {
                switch (Request.QueryString["ltype"])
                {
                    case "LA":
                        sWhere = "and UserLevel = 0";
                        break;
                    case "LB":
                        sWhere = "and UserLevel = 1";
                        break;
                    case "LC":
                        sWhere = "and UserLevel = 2";
                        break;
                    case "LD":
                        sWhere = "and UserLevel = 3";
                        break;
                    default:
                        sWhere = "";
                        break;
                }
            }
            // Sums the same per-row share expressions that ImageShow displays, over every matching
            // row and not just the current page.
            TmjeSum = "  sum((tmje * PercentNumA)/10) as PercentNumje,sum((tmwinje * PercentNumA)/10) as PercentNumWinje";
            strSQL = "SELECT  count(sysid) as rcount, sum(tmje) as tmje, sum(tmwinje) as tmwinje ,"
            + TmjeSum + " FROM v_TmWin WHERE CoNo=?"
            + " and class_id like ?  "
            + sWhere + " and  ManageDelete =0 and manageover = 0  ";

            // Placeholders are bound in the same CoNo then ClassId order as in ImageShow.
            OleDbCommand myCommand = new OleDbCommand(strSQL, this.myConnection);
            myCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
            myCommand.Parameters.AddWithValue("@ClassId", Session["class_id"].ToString() + "%");

            OleDbDataReader myReader = myCommand.ExecuteReader();
            // The aggregate returns one row. With no matches, rcount is 0 and the sums are Null,
            // which print as empty cells.
            while (myReader.Read())
            {
                Decimal tmje = 0;
                if ("" != myReader["tmje"].ToString())
                    tmje = Decimal.Parse(myReader["tmje"].ToString());

                HtmlTableCell td1 = new HtmlTableCell();
                HtmlTableRow tr1 = new HtmlTableRow();
                td1.InnerHtml = "<P   align=\"center\">总计</P>";
                tr1.Controls.Add(td1);
                td1 = new HtmlTableCell();
                td1.ColSpan = 4;
                td1.InnerHtml = "<P   align=\"right\">" + myReader["rcount"].ToString() + "</P>";
                tr1.Controls.Add(td1);

                td1 = new HtmlTableCell();
                td1.ColSpan = 2;
                td1.InnerHtml = "<P   align=\"right\">" + myReader["tmje"].ToString() + "</P>";
                tr1.Controls.Add(td1);

                td1 = new HtmlTableCell();
                td1.ColSpan = 2;
                td1.InnerHtml = "<P align=\"right\">" + myReader["PercentNumje"].ToString() + "</P>";
                tr1.Controls.Add(td1);

                td1 = new HtmlTableCell();
                td1.InnerHtml = "<P align=\"right\">" + myReader["PercentNumWinje"].ToString() + "</P>";
                tr1.Controls.Add(td1);
                tr1.Attributes.Add("class", "m_rig_re");
                this.TableA.Rows.Add(tr1);
            }
            // Closed so that Page_Load can close the shared connection afterwards.
            myReader.Close();
        }
        catch (OleDbException error)
        {
            Response.Write("<script>alert('提示信息！ " + error.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception error)
        {
            Response.Write("<script>alert('错误信息！ " + error.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    //handles for webform
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    /// <summary>
    /// Page selector that ImageShow fills with 1 up to the page count.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected System.Web.UI.WebControls.Label ContSumPage;
    protected System.Web.UI.WebControls.Label LabReftime;
    protected System.Web.UI.HtmlControls.HtmlSelect retime;
    /// <summary>
    /// ImageShow inserts data rows after row 0. The subtotal and total rows are appended at the
    /// end.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlTable TableA;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Typed accessor that casts the context profile to DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    /// <summary>
    /// Typed accessor that casts the running application instance to ASP.global_asax.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
