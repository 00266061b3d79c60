/*
 * Builds a paged, per-user summary report over a date range and adds it as rows to the TableA HTML
 * table. Page_Load checks the manager login, reads the paging and date settings, opens the shared
 * connection and calls ImageShow. ImageShow picks column expressions by the session's AdminLevel,
 * collects filter values in WhereValues, runs the grouped query and renders the current page plus
 * a subtotal row. It then calls ImageSum with the same filter SQL, which runs an ungrouped
 * aggregate and appends a grand-total row. AddWhereParameters feeds both queries, so their
 * placeholders must stay in one order. Failures are reported as a JavaScript alert written into
 * the response.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Security.Cryptography;
 
 


public partial class adminZ_MWebLh_zhistory_data_user : System.Web.UI.Page
{
    /// <summary>
    /// Created in Page_Load from the application connection string. ImageShow's adapter and
    /// ImageSum's reader both query through it while Page_Load holds it open.
    /// </summary>
    OleDbConnection myConnection;

    //每页显示的行数
    private int PageRow = 10;
    /// <summary>
    /// Number of records placed side by side in one table row. It is fixed at 1, so every record
    /// gets its own row, and it multiplies into the page-size and row-index arithmetic in
    /// ImageShow.
    /// </summary>
    private int PageCol = 1;
    //当前页号
    private int NowPage;
    //星期
    private string[] LDayOfWeek = new string[7] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
    //查询条件中参数的值
    private ArrayList WhereValues = new ArrayList();

    /// <summary>
    /// Runs on every request, but only a first, non-postback request opens the connection and
    /// builds the table. A postback repeats only the login check and the date echo.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Built before the login check but not opened until the table is rendered.
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        SystemItemClass fItemClass = new SystemItemClass(Application["TimeZone"].ToString());
        fItemClass.SqlConn = Application["MySqlConn"].ToString();
        // When verification fails, the handler returns before reading any query string or touching
        // the database.
        if (!fItemClass.Manage_Login_Verification(Page, Application["ManageLogoutUrl"].ToString())) { return; }

        //从配置文件中根据键名读取每页显示的记录条数
        String sPageRow = Application["MyShowPageRowNumber"].ToString();
        // The configured value replaces the default of 10. It sets how many records each page
        // shows, and so it also sets the page count.
        PageRow = int.Parse(sPageRow);

        // The requested range is echoed into the date controls. ImageShow reads the same two
        // query-string values again for its SQL parameters and its links.
        date_start.Text = Request.QueryString["date_start"].ToString();
        date_end.Text = Request.QueryString["date_end"].ToString();
        // A missing Pageid means page 1, and any other value must parse as an integer. From here
        // on, errors become a browser alert instead of an error page. These include a non-numeric
        // Pageid, a missing session value and database failures.
        try
        {
            //从地址中获取当前页
            if (Request.QueryString["Pageid"] == null)
            { NowPage = 1; }
            else
            { NowPage = int.Parse(Request.QueryString["Pageid"]);
            }

            if (!IsPostBack)
            {

            // Opened once, so the adapter fill in ImageShow and the reader in ImageSum share this
            // connection.
            myConnection.Open();
            //显示图片
            ImageShow(NowPage);
            // Reached only if ImageShow completes; on an exception, the catch blocks close the
            // connection instead.
            myConnection.Close();
            
            }
        }
        catch (System.Data.OleDb.OleDbException ee)
        {
            // Closing an already closed OleDbConnection does nothing, so this works whether the
            // failure came before or after Open. Quotes and line breaks in the message are
            // replaced with spaces so the text stays inside the single-quoted alert string.
            myConnection.Close();
             //SQL数据库处理异常提示
            Response.Write("<script>alert('提示信息！ " + ee.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (System.Exception ex)
        {
            myConnection.Close();
             
            //其他异常提示
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    #region 显示图片
    //显示图片
    private void ImageShow(int LNowPage)
    {
        // Role level of the signed-in manager. Values 0 to 3 select which set of per-level
        // columns, with suffix A to D, the report reads.
        int AdminLevel=0;
        
       
                // A missing or non-numeric session value throws here and ends up in Page_Load's
                // generic alert.
                AdminLevel = int.Parse(Session["AdminLevel"].ToString());
       
        
         
        // SQL select-list fragment for the viewer's level. It ends with a comma because it is
        // spliced in just before the grouping columns.
        string tmpWinManageA = "";
         // Running totals over the rows of the current page only, used for the subtotal row. The
         // grand total over all matching rows comes from ImageSum.
         double bsNumber = 0;
        double djsum=0;
        double TmjesumSum = 0;
        double winjeSum = 0;
        double fsjeSum = 0;
        double TmOutJeSum = 0;
        double TmGetJeSum = 0;
        
        double MangewinjeSum = 0;
        double MangefsjeSum = 0;
        
        double TmjePercentSum = 0;
        
        // my_where_sql2 holds parameterized date and user filters. my_where_type_sql holds a
        // literal ChipType filter with no placeholders, so only my_where_sql2 adds values to
        // WhereValues.
        string my_where_sql2 = "", my_where_type_sql = "";
        
        // Level values outside 0 to 3 leave tmpWinManageA empty and the level label unset.
        switch (AdminLevel)
        {
            case 0: //管理员
                LabAdminLevel.Text = "管理员";

                // PercentNum is the tmje-weighted average of the level's percentage: rows with
                // tmje 100 at 0.5 and 300 at 0.1 give (50 + 30) / 400 = 0.2. TmOutJe negates the
                // level's winnings minus its TmjePercent share. TmGetJe also subtracts the overall
                // tmwinje. With 500, 200 and 100, these give -300 and 200.
                tmpWinManageA = " Round(sum( ta1.tmwinjeA),1) as tmwinjeMange,sum( ta1.tmfsjeA) as tmfsjeMange, Round(Sum(ta1.tmje * ta1.PercentNumA)/Sum(ta1.tmje),2) as PercentNum, sum( ta1.TmjePercentA) as TmjePercent,-Round( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) ) as TmOutJe ,Round( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) - sum( ta1.tmwinje)) as TmGetJe ,";

                break;
            case 1: //股东
                LabAdminLevel.Text = "股东";

                tmpWinManageA = " Round(sum( ta1.tmwinjeB),1) as tmwinjeMange,sum( ta1.tmfsjeB) as tmfsjeMange, Round(Sum(ta1.tmje * ta1.PercentNumB)/Sum(ta1.tmje),2) as PercentNum, sum( ta1.TmjePercentB) as TmjePercent,-Round( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) ) as TmOutJe ,Round( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) - sum( ta1.tmwinje)) as TmGetJe ,";
                break;
            case 2: //总代理
                LabAdminLevel.Text = "总代理";

                tmpWinManageA = " Round(sum( ta1.tmwinjeC),1) as tmwinjeMange,sum( ta1.tmfsjeC) as tmfsjeMange, Round(Sum(ta1.tmje * ta1.PercentNumC)/Sum(ta1.tmje),2) as PercentNum, sum( ta1.TmjePercentC) as TmjePercent,-Round( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) ) as TmOutJe ,Round( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) - sum( ta1.tmwinje)) as TmGetJe ,";
                break;
            case 3: //代理
                LabAdminLevel.Text = "代理";
                tmpWinManageA = " Round(sum( ta1.tmwinjeD),1) as tmwinjeMange,sum( ta1.tmfsjeD) as tmfsjeMange, Round(Sum(ta1.tmje * ta1.PercentNumD)/Sum(ta1.tmje),2) as PercentNum, sum( ta1.TmjePercentD) as TmjePercent,-Round( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) ) as TmOutJe ,Round( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) - sum( ta1.tmwinje)) as TmGetJe ,";
                break;
        }
        
        
        // Keeps the field in step with the page being rendered, because the row-index arithmetic
        // below reads NowPage and not the parameter.
        NowPage = LNowPage;

        // Only the presence of an AdminLevel key matters here. When it is present, the extra
        // Adminid placeholder takes its value from the Userid key.
        if (Request.QueryString["AdminLevel"] == null)
        {
            // Each ? gets its value by position, so values are added in placeholder order. They
            // come after the CoNo and class_id values that AddWhereParameters puts first.
            my_where_sql2 = " and (tmDate >= ? and tmDate <= ?) ";
            WhereValues.Add(Request.QueryString["date_start"].ToString());
            WhereValues.Add(Request.QueryString["date_end"].ToString());
        }
        else
        {
            my_where_sql2 = " and (tmDate >= ? and tmDate <= ?) and Adminid = ?";
            WhereValues.Add(Request.QueryString["date_start"].ToString());
            WhereValues.Add(Request.QueryString["date_end"].ToString());
            WhereValues.Add(Request.QueryString["Userid"].ToString());
        }


        


        #region 彩种选择
        
        // Defaults to empty so the detail links below can still pass a ctype.
        string ctype = "";
        if (Request.QueryString["ctype"] != null)
        {
            ctype = Request.QueryString["ctype"];
            // TM, D3 and P3 restrict ChipType to 0, 1 and 2. ZH and any unrecognised value leave
            // all chip types in.
            switch (ctype)
            {
                 
                case "ZH":
                    break;
                case "TM":
                    my_where_type_sql = my_where_type_sql + " and (ChipType = 0) ";
                    break;
                case "D3":
                    my_where_type_sql = my_where_type_sql + " and (ChipType = 1) ";
                    break;
                case "P3":
                    my_where_type_sql = my_where_type_sql + " and (ChipType = 2) ";
                    break;
            }
        }

        #endregion

        #region 资讯内容显示
        string my_sql_v_zhistory_ab = "";

        // A null or unknown ReportType falls to the default branch, which builds the same query as
        // sum.
        switch (Request.QueryString["ReportType"])
        {
            case "sum":
                // One row per user: totals grouped by Adminname, UserId and username. The
                // level-specific columns sit between the plain sums and the grouping columns.
                my_sql_v_zhistory_ab = "SELECT   sum( ta1.tmnumber) as tmnumber,sum( ta1.tmje) as tmje, sum( ta1.tmwinje) as tmwinje, sum( ta1.tmjesum) as tmjesum,  sum( ta1.tmfsje) as tmfsje,   "
             + tmpWinManageA
             + "  Adminname, UserId, username  FROM v_ZhWinManageSum_user as ta1 WHERE   CoNo=? and class_id like ?" + my_where_sql2 + my_where_type_sql + " " +
                           "  group by  Adminname, UserId, username  ORDER BY UserId ";

                break;
            case "fq":
                // Adds chiptype and tmwinname to the select list and the grouping, so a user
                // yields one row per chiptype and tmwinname combination.
                my_sql_v_zhistory_ab = "SELECT   chiptype,tmwinname,sum( ta1.tmnumber) as tmnumber,sum( ta1.tmje) as tmje, sum( ta1.tmwinje) as tmwinje, sum( ta1.tmjesum) as tmjesum,  sum( ta1.tmfsje) as tmfsje,   "
             + tmpWinManageA
             + "  Adminname, UserId, username  FROM v_ZhWinManageSum_user as ta1 WHERE   CoNo=? and class_id like ?" + my_where_sql2 + my_where_type_sql + " " +
                           "  group by  Adminname, UserId, username,chiptype,tmwinname  ORDER BY UserId ";

                break;
            default:
                my_sql_v_zhistory_ab = "SELECT   sum( ta1.tmnumber) as tmnumber,sum( ta1.tmje) as tmje, sum( ta1.tmwinje) as tmwinje, sum( ta1.tmjesum) as tmjesum,  sum( ta1.tmfsje) as tmfsje,   "
             + tmpWinManageA
             + "  Adminname, UserId, username  FROM v_ZhWinManageSum_user as ta1 WHERE   CoNo=? and class_id like ?" + my_where_sql2 + my_where_type_sql + " " +
                           "  group by  Adminname, UserId, username  ORDER BY UserId ";

                break;
        }

        // The adapter's select command must receive the positional parameters before Fill runs.
        OleDbDataAdapter myCommand_v_zhistory_ab = new OleDbDataAdapter(my_sql_v_zhistory_ab, myConnection);
        AddWhereParameters(myCommand_v_zhistory_ab.SelectCommand.Parameters);
        DataSet myDataSet_v_zhistory_ab = new DataSet();
        // The whole result is loaded and then paged in memory, so both the page count and the rows
        // shown come from this table.
        myCommand_v_zhistory_ab.Fill(myDataSet_v_zhistory_ab, "V_TmWinManage");

        //计算总页数
        Double ContNum = (myDataSet_v_zhistory_ab.Tables["V_TmWinManage"].Rows.Count - 1) / (PageRow * PageCol) + 1;


        //设置前台下拉列表框的内容
        if (!IsPostBack)
        {
            // The page count above is (rows - 1) / page size + 1 in integer arithmetic. At 10 per
            // page, 25 rows give 24 / 10 + 1 = 3, and 0 rows give 0 + 1 = 1 because the division
            // truncates toward zero. The drop-down lists 1 through that count and selects the
            // requested page, or the last page when the request goes beyond it.
            DDPage.Items.Clear();
            for (int m = 0; m < ContNum; m++)
            {
                int n = m + 1;
                DDPage.Items.Add(n.ToString());
            }
            //默认选择
            if (LNowPage > ContNum)
            { DDPage.Value = ContNum.ToString(); }
            else
            { DDPage.Value = LNowPage.ToString(); }
        }
 

        int vChipType = 0;
        // Labels for ChipType 0, 1 and 2, used to tag rows in the fq report.
        string[] ctypename = { "主盤", "福彩","體彩"};
        string userid;
        string vTmWinName = "";
        //把数据绑到每一行上面去
        for (int i = 0; i < PageRow; i++)
        {

            //新行
            HtmlTableRow trNew = new HtmlTableRow();
            // With one column, SumNum is the record index for slot i of the page. For example,
            // page 2 with i = 3 gives 10 * 1 * 1 + 3 * 1 + 0 = 13. Indexes past the last record
            // leave the row empty, which is how a short last page ends.
            for (int j = 0; j < PageCol; j++)
            {
                //行号
                int SumNum = PageRow * PageCol * (NowPage - 1) + i * PageCol + j;

                //查询结构没有为空行打个标记
                
                if (SumNum < myDataSet_v_zhistory_ab.Tables["V_TmWinManage"].Rows.Count && SumNum > -1)
                {
                    DataRow dr = myDataSet_v_zhistory_ab.Tables["V_TmWinManage"].Rows[SumNum];
                    HtmlTableCell tc = new HtmlTableCell();

                    // For fq, the link text also carries the chip-type label and tmwinname, so a
                    // user's several rows can be told apart.
                    switch (Request.QueryString["ReportType"])
                    {
                        case "sum":
                            userid = HttpUtility.HtmlEncode(dr["UserId"].ToString());
                            break;
                        case "fq":
                            // chiptype must be 0, 1 or 2 to index ctypename.
                            vChipType = int.Parse( dr["chiptype"].ToString());
                            vTmWinName = dr["tmwinname"].ToString();
                            userid = HttpUtility.HtmlEncode(dr["UserId"].ToString())+"<br />"+ctypename[vChipType]+"_"+ HttpUtility.HtmlEncode(vTmWinName); 
                            break;
                        default:
                            userid = HttpUtility.HtmlEncode(dr["UserId"].ToString());
                            break;
                    }

                    // The first cell links to zhistory_data_User_mx.aspx. It passes the user plus
                    // the current dates, ctype, wtype and ReportType, all URL-encoded, so the
                    // detail page applies the same filters.
                    tc.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + 
                        "<a href=\"zhistory_data_User_mx.aspx?Userid=" + HttpUtility.UrlEncode(dr["Userid"].ToString()) +
                        "&date_start=" + HttpUtility.UrlEncode(Request.QueryString["date_start"].ToString()) +
                        "&date_end=" + HttpUtility.UrlEncode(Request.QueryString["date_end"].ToString()) +
                        "&ctype=" + HttpUtility.UrlEncode(ctype.ToString()) +
                        "&wtype=" + HttpUtility.UrlEncode(Request.QueryString["wtype"]) +
                        "&ReportType=" + HttpUtility.UrlEncode(Request.QueryString["ReportType"]) +
                        "\">" + userid + "</a></P>";

                    trNew.Controls.Add(tc);


                    tc = new HtmlTableCell();
                    // Text from the database is HTML-encoded, while the numeric columns that
                    // follow are written as returned.
                    tc.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(dr["username"].ToString()) + "</P>";
                    trNew.Controls.Add(tc);

                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P  class=\"tdbg\" align=\"center\">" + HttpUtility.HtmlEncode(dr["Adminname"].ToString()) + "</P>";
                    trNew.Controls.Add(tc);


                    tc = new HtmlTableCell();
                    // The cell order from here must match the column order of the subtotal row and
                    // of ImageSum's total row.
                    tc.InnerHtml = "<P  class=\"tdbg\" >" + dr["tmnumber"].ToString() + "</P>";
                    trNew.Controls.Add(tc);

                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P  class=\"tdbg\">" + dr["tmje"].ToString() + "</P>";
                    trNew.Controls.Add(tc);
                    
                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P  class=\"tdbg\" >" + dr["tmjesum"].ToString() + "</P>";
                    trNew.Controls.Add(tc);

                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P  class=\"tdbg\" >" + dr["tmfsje"].ToString() + "</P>";
                    trNew.Controls.Add(tc);
                    trNew.Controls.Add(tc);

                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr["tmwinje"].ToString() + "</P>";
                    trNew.Controls.Add(tc);


                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr["PercentNum"].ToString() + "</P>";
                    trNew.Controls.Add(tc);


                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr["TmjePercent"].ToString() + "</P>";
                    trNew.Controls.Add(tc);

                    //管理员获得的退点额
                    //tmfsjeMange

                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P  class=\"tdbg\" >" + dr["tmfsjeMange"].ToString() + "</P>";
                    trNew.Controls.Add(tc);
                    trNew.Controls.Add(tc);
                    //管理员获得的派成
                    //tmwinjeMange

                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr["tmwinjeMange"].ToString() + "</P>";
                    trNew.Controls.Add(tc);
                    trNew.Controls.Add(tc);
                    //公司吐出
                    //TmOutJe

                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr["TmOutJe"].ToString() + "</P>";
                    trNew.Controls.Add(tc);
                    trNew.Controls.Add(tc);
                    //公司非吐出
                    //TmGetJe

                    tc = new HtmlTableCell();
                    tc.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr["TmGetJe"].ToString() + "</P>";
                    trNew.Controls.Add(tc);
                    // Every value is parsed as a double. A NULL column becomes an empty string,
                    // which double.Parse rejects, so the exception surfaces as Page_Load's alert.
                    bsNumber += double.Parse(dr["tmnumber"].ToString());
                    djsum += double.Parse(dr["tmje"].ToString());
                    TmjesumSum += double.Parse(dr["tmjesum"].ToString());
                    fsjeSum += double.Parse(dr["tmfsje"].ToString());
                    winjeSum += double.Parse(dr["tmwinje"].ToString());

                    //管理员派成
                    //TmjePercent
                    TmjePercentSum += double.Parse( dr["TmjePercent"].ToString() );
                    //管理员退点额
                    //tmfsjeMange
                    MangefsjeSum += double.Parse(dr["tmfsjeMange"].ToString());
                    //管理员获得的派成
                    //tmwinjeMange
                    MangewinjeSum += double.Parse(dr["tmwinjeMange"].ToString());
                    //公司吐出
                    //TmOutJe
                    TmOutJeSum += double.Parse(dr["TmOutJe"].ToString());
                    //公司非吐出
                    //TmGetJe
                    TmGetJeSum += double.Parse(dr["TmGetJe"].ToString());

                    // Row styling and mouse highlighting, added only to rows that hold a record.
                    trNew.Attributes.Add("class","m_rig");
                    trNew.Attributes.Add("onmousedown","light_bar(this,'clk')");
                    trNew.Attributes.Add("onmouseover","light_bar(this,'ovr')");
                    trNew.Attributes.Add("onmouseout","light_bar(this,'out')");
                }

                //最后插入行
                if (trNew.Controls.Count > 0)//这里是让其不刷没用的页面
                {
                    // Rows with no record are skipped. With j = 0, the index is i + 2, so records
                    // follow the first two rows already in TableA, in page order. Insert needs at
                    // least that many rows to exist.
                    TableA.Rows.Insert(i * (j + 1) +2, trNew);
                }
                
            }
        }
        
        //输出总页数
        ContSumPage.Text = ContNum.ToString();

        //小计
        HtmlTableCell td=new HtmlTableCell ();
        // Subtotal row for the current page, appended after the inserted data rows.
        HtmlTableRow tr=new HtmlTableRow ();
        // The label spans two columns and the count spans another two. This lines the following
        // sums up with the tmje, tmjesum, tmfsje and tmwinje cells.
        td.ColSpan=2;
        td.InnerHtml="<P class=\"tdbg\"  align=\"center\">小计</P>";
        tr.Controls.Add(td);
        
        td=new HtmlTableCell ();
        td.ColSpan = 2;
        td.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + bsNumber.ToString() + "</P>";
        tr.Controls.Add(td);
        
        td = new HtmlTableCell();
        td.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + djsum.ToString() + "</P>";
        tr.Controls.Add(td);

        td = new HtmlTableCell();
        td.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + TmjesumSum.ToString() + "</P>";
        tr.Controls.Add(td);

        td = new HtmlTableCell();
        td.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + fsjeSum.ToString() + "</P>";
        tr.Controls.Add(td);


        td = new HtmlTableCell();
        td.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + winjeSum.ToString() + "</P>";
        tr.Controls.Add(td);
        
        td = new HtmlTableCell();
        // Spans the PercentNum and TmjePercent columns, since no PercentNum total is computed.
        td.ColSpan=2;
        td.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + TmjePercentSum.ToString() + "</P>";
        tr.Controls.Add(td);
        
        td = new HtmlTableCell();
        td.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + MangefsjeSum.ToString() + "</P>";
        tr.Controls.Add(td);
        td = new HtmlTableCell();
        td.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + MangewinjeSum.ToString() + "</P>";
        tr.Controls.Add(td);
        
        td = new HtmlTableCell();
        td.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + TmOutJeSum.ToString() + "</P>";
        tr.Controls.Add(td);
        
        td = new HtmlTableCell();
        td.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + TmGetJeSum.ToString() + "</P>";
        tr.Controls.Add(td);

        tr.Attributes.Add("class", "m_rig_re");
        // Added with Rows.Add rather than Insert, so it lands after all data rows and before
        // ImageSum's total row.
        TableA.Rows.Add(tr);

        // Passes both filter fragments so the grand total covers exactly the records of the
        // grouped query across all pages. WhereValues still holds the matching values.
        ImageSum(AdminLevel, my_where_sql2 + my_where_type_sql);

        #endregion
        
    }

    //按查询语句中参数的顺序添加参数值
    private void AddWhereParameters(OleDbParameterCollection vParameters)
    {
        // Supplies the two placeholders every query here starts with: CoNo and class_id from the
        // session. Convert.ToString turns a missing session value into an empty string instead of
        // throwing.
        vParameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
        // The trailing % makes LIKE a prefix match, so every class_id starting with the session's
        // value is included.
        vParameters.AddWithValue("?", Convert.ToString(Session["class_id"]) + "%");
        // Then come the filter values, in the order ImageShow collected them. OleDb binds by
        // position, so the "?" names play no part.
        foreach (object vValue in WhereValues)
        {
            vParameters.AddWithValue("?", vValue);
        }
    }

    //各项统计数据
    private void ImageSum(int vAdminLevel ,string vWhereSql) {
        // Errors are handled here, so a failing total query shows an alert but leaves the page
        // rows already built in place.
        try
        {
            HtmlTableRow trSum;
            HtmlTableCell tcSum;
 
            // The same per-level expressions as ImageShow, minus PercentNum and without a trailing
            // comma, because this fragment ends the select list.
            string tmpWinManageA_sum = "";
            OleDbCommand sqlcmd3;
            OleDbDataReader dr3;
            // Expects a level of 0 to 3, like ImageShow; any other value leaves the fragment
            // empty.
            switch (vAdminLevel)
            {
                case 0: //管理员
                    tmpWinManageA_sum = " sum( ta1.tmwinjeA) as tmwinjeMange_sum,"
                                        + "sum( ta1.tmfsjeA) as tmfsjeMange_sum,"
                                        + "sum( ta1.TmjePercentA) as TmjePercent_sum,"
                                        //公司吐出
                                        //TmOutJe
                                        + "-Round( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) ) as TmOutJe_sum ,"
                                        //公司非吐出
                                        //TmGetJe
                                        + "Round( sum( ta1.tmwinjeA)  -  sum( ta1.TmjePercentA) - sum( ta1.tmwinje)) as TmGetJe_sum ";
                    break;
                case 1: //股东
                    tmpWinManageA_sum = " sum( ta1.tmwinjeB) as tmwinjeMange_sum,"
                                        + "sum( ta1.tmfsjeB) as tmfsjeMange_sum,"
                                        + "sum( ta1.TmjePercentB) as TmjePercent_sum,"

                                        + "-Round( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) ) as TmOutJe_sum ,"

                                        + "Round( sum( ta1.tmwinjeB)  -  sum( ta1.TmjePercentB) - sum( ta1.tmwinje)) as TmGetJe_sum ";
                    break;
                case 2: //总代理
                    tmpWinManageA_sum = " sum( ta1.tmwinjeC) as tmwinjeMange_sum,"
                                        + "sum( ta1.tmfsjeC) as tmfsjeMange_sum,"
                                        + "sum( ta1.TmjePercentC) as TmjePercent_sum,"

                                        + "-Round( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) ) as TmOutJe_sum ,"

                                        + "Round( sum( ta1.tmwinjeC)  -  sum( ta1.TmjePercentC) - sum( ta1.tmwinje)) as TmGetJe_sum ";
                    break;
                case 3: //代理
                    tmpWinManageA_sum = " sum( ta1.tmwinjeD) as tmwinjeMange_sum,"
                                        + "sum( ta1.tmfsjeD) as tmfsjeMange_sum,"
                                        + "sum( ta1.TmjePercentD) as TmjePercent_sum,"

                                        + "-Round( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) ) as TmOutJe_sum ,"

                                        + "Round( sum( ta1.tmwinjeD)  -  sum( ta1.TmjePercentD) - sum( ta1.tmwinje)) as TmGetJe_sum ";
                    break;
            }

            //总计
            string ltempstr = "SELECT  sum( ta1.tmnumber) as tmnumber, sum(ta1.tmje) as tmje_sum, sum(ta1.tmwinje) as tmwinje_sum, sum(ta1.tmjesum) as tmjesum_sum, sum(ta1.tmfsje) as tmfsje_sum , "
                + tmpWinManageA_sum
                + " FROM v_ZhWinManageSum_user as ta1 WHERE   CoNo=? and class_id like ? " + vWhereSql + "   ";

            // There is no GROUP BY, so the query returns a single row of sums over every matching
            // record, and the loop below runs once.
            sqlcmd3 = new OleDbCommand(ltempstr, myConnection);
            AddWhereParameters(sqlcmd3.Parameters);
            // Runs on the connection Page_Load opened, so ImageSum has to be called before that
            // connection is closed.
            dr3 = sqlcmd3.ExecuteReader();

            while (dr3.Read())
            {
                tcSum = new HtmlTableCell();
                trSum = new HtmlTableRow();

                // Column spans mirror the subtotal row so the two summary rows line up.
                tcSum.ColSpan = 2;
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"center\">总计</P>";
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.ColSpan = 2;
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr3["tmnumber"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr3["tmje_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr3["tmjesum_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr3["tmfsje_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);


                tcSum = new HtmlTableCell();
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr3["tmwinje_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.ColSpan = 2;
                tcSum.InnerHtml = "<P  class=\"tdbg\" align=\"right\">" + dr3["TmjePercent_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.InnerHtml = "<P  class=\"tdbg\" >" + dr3["tmfsjeMange_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr3["tmwinjeMange_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr3["TmOutJe_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);
                trSum.Controls.Add(tcSum);

                tcSum = new HtmlTableCell();
                tcSum.InnerHtml = "<P class=\"tdbg\"  align=\"right\">" + dr3["TmGetJe_sum"].ToString() + "</P>";
                trSum.Controls.Add(tcSum);

                trSum.Attributes.Add("class", "m_rig_to");
                TableA.Rows.Add(trSum);

            }
            // Closed before returning so that Page_Load can close the shared connection.
            dr3.Close();

        }
        catch (System.Data.OleDb.OleDbException mye)
        {
            //SQL数据库处理异常提示
            Response.Write("<script>alert('提示信息！ " + mye.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (System.Exception ex)
        {
            //其他异常提示
            Response.Write("<script>alert('错误信息！ " + ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    
    }
    #endregion

}
