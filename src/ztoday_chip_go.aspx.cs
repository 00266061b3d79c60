/*
 * Serves an admin page that lists per-item chip totals from a view chosen by admin level, lets
 * admins of a non-zero level pick a share percentage for each item, and writes those choices back.
 * Page_Load reads settings from Application and Session and checks the login. On the first request
 * it opens the shared connection; for a non-zero level it also loads ChipGo and PercentNum into
 * Session and stops on a zero share, a disabled feature or stopped play. ImageShow then draws one
 * table row per record of the current page, sums that page and calls ImageSum for whole-set
 * totals. On postback ButOk_Click opens the same connection, parses the submitted item$percent
 * list, calls DataButton per entry and redraws. Every method relies on myConnection being opened
 * by its caller and closed afterwards.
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
public partial class adminZ_MWebLh_ztoday_chip_go : System.Web.UI.Page
{
    //设定每页显示的个数
    #region 成员变量
    int PageRow = 10;
    /// <summary>
    /// Cells per table row; with 1, each record fills exactly one row and the paging arithmetic
    /// reduces to PageRow records per page.
    /// </summary>
    int PageCol = 1;
    #endregion

    #region 函数变量
    /// <summary>
    /// Single connection shared by ImageShow, ImageSum and DataButton; Page_Load or ButOk_Click
    /// opens it before those calls and closes it on every exit path.
    /// </summary>
    private OleDbConnection myConnection;
    //创建Connection对象
    private int NowPage;
    /// <summary>
    /// mcono holds Session cono and is passed to RefreshSessionStop for the play-state check.
    /// </summary>
    private string mtmwinno, mcono;
    #endregion

    //初始化执行信息
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            string sPageRow;
            // A missing or non-numeric setting throws here and ends in one of the catch blocks
            // below, which show the message as an alert.
            sPageRow = Application["MyShowPageRowNumber"].ToString();

            PageRow = Int32.Parse(sPageRow);
            //连接数据库
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass mysic = new SystemItemClass(Application["TimeZone"].ToString ());
            mysic.SqlConn = Application["MySqlConn"].ToString ();
            // When verification fails nothing more is loaded for this request.
            if (!mysic.Manage_Login_Verification(Page, Application["ManageLogoutUrl"].ToString()))
            {
                return;
            }

            mcono = Session["cono"].ToString();

            // A helper account is sent back in the browser history; the return ends Page_Load so
            // no data is queried.
            if (Session["AdminHelper"].ToString() == "1")
            {
                Response.Write("<script>history.go(-1)</script>");
                return;
            }

            if (Request.QueryString["Pageid"] == null)
            {
                NowPage = 1;
            }
            else
            {
                // A non-numeric Pageid throws FormatException, which the general catch turns into
                // an alert.
                NowPage = Int32.Parse(Request.QueryString["Pageid"]);
            }

            //只需要执行一次就可以
            if (!Page.IsPostBack)
            {
                // The connection is opened only on the first request; on postback ButOk_Click
                // opens it itself before calling ImageShow.
                myConnection.Open();
                if (Session["AdminLevel"].ToString() != "0")
                {
                    string vSelect =""; 
                    vSelect = "select ChipGo,PercentNum  FROM " +
                                  " v_ManageAdmin_login where AdminId = ?";
                    OleDbCommand stmSelect = new OleDbCommand(vSelect, myConnection);
                    // OleDb binds ? placeholders by position, so the name passed here is ignored
                    // and the order of AddWithValue calls must match the order of the
                    // placeholders.
                    stmSelect.Parameters.AddWithValue("?", Session["AdminId"].ToString());
                    OleDbDataReader drSelect = stmSelect.ExecuteReader();
                    if (drSelect.Read())
                    {
                        Session["PercentNum"] = drSelect["PercentNum"].ToString();
                        Session["ChipGo"] = drSelect["ChipGo"].ToString();
                    }
                    drSelect.Close();

                    int vPercentNum = 0;
                     // If no row was read, Session keeps PercentNum and ChipGo from an earlier
                     // request, and those older values are what get checked here.
                     vPercentNum=Int32.Parse(Session["PercentNum"].ToString ());
                    if(vPercentNum <=0)
                    {
                        myConnection.Close();
                        Response.Write("<script>alert('提示信息！ 成数(股份)为零不能走单！ ')</script>");
                        Response.Write("<script>history.go(-1)</script>");
                        return; 
                    }

 
                    // Only the exact string "1" allows the page; any other value, including an
                    // empty one, sends the user back.
                    if (Session["ChipGo"].ToString() != "1")
                    {
                        myConnection.Close();
                        Response.Write("<script>alert('提示信息！ 走单功能被禁用,请与上级帐户联系开通！ ')</script>");
                        Response.Write("<script>history.go(-1)</script>");
                        return;
                    }
                    ClsPlayStop vClsPlayStop = new ClsPlayStop();
                    string vPlayStop = "";

                    // Any result other than "play" stops the page before the table is drawn.
                    vPlayStop = vClsPlayStop.RefreshSessionStop(Page, mcono, Application["TimeZone"].ToString(), myConnection, "tmwinend", "TM");
                    if (vPlayStop != "play")
                    {
                        myConnection.Close();
                        Response.Write("<script>alert('提示信息！ 已封盘不能走单！ ')</script>");
                        return;
                    }
                }
                ImageShow(NowPage);
                myConnection.Close();
            }
        }
        catch (OleDbException eq)
        {
            myConnection.Close();
            // Single quotes and CRLF pairs are replaced with spaces so the message stays inside
            // the single-quoted JavaScript string of the alert.
            Response.Write("<script>alert('提示信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception eq)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    //显示分页层
    private void ImageShow(Int32 LNowPage)
    {
    
        // Default sort column; the query string can replace it and append DESC, and the query
        // always sorts by TmClassId first.
        string OrderString = " TmTypeId ";
        
        
        double TopTotalSumNoCount, TopTotalSumJe, TopTotalSumFs, TopTotalSumJePl, TopTotalSumJePercent;

        Int32 vAdminLevel, vLevel;
        string vAdminTable,vSql, vPercentNum;
        bool vAdminLevelButOk;
        ListItemCollection vListItem;
        OleDbDataAdapter vadapter;
        DataSet vdataset;
        double MaxPage;
        int iPage,iPageFor ;
        Label vLabel;
        HtmlTableRow vRow;
        HtmlTableCell vCell;
        HtmlSelect vSelect;
        #region 从查询表单单独显示查询字段名称
//判断是否有重新排序条件的情况
        if (Request.QueryString["Select_Tj"] != null)
        {
            // Value "2" sorts by amount instead of type id and also sets the dropdown so the
            // choice shows again on the page.
            switch (Request.QueryString["Select_Tj"].ToString())
            {
                case "2":
                OrderString = " (tmje) ";
                    Select_Tj.Value = "2";
                    break;
                default:
                    break;
            }

        }
        if (Request.QueryString["Select_Order"] != null)
        {
            switch (Request.QueryString["Select_Order"].ToString())
            {
                case "2":
                    // Appends to whatever column was chosen above, for example " (tmje)  DESC "
                    // when both options are "2".
                    OrderString = OrderString + " DESC ";
                    Select_Order.Value = "2";
                    break;
                default:
                    break;
            }

        }

        #endregion

        TopTotalSumNoCount = 0;
        TopTotalSumJe = 0;
        TopTotalSumFs = 0;
        TopTotalSumJePl = 0;
        TopTotalSumJePercent = 0;
        vAdminLevel = 0;
        vLevel = 0;
        vAdminTable="";
        vSql="";
        
        // Kept as a string: it is parsed for the percent list and also compared as text against
        // each row's PercentNum.
        vPercentNum = Session["PercentNum"].ToString();
        vAdminLevel = Int32.Parse(Session["AdminLevel"].ToString());
        // Each admin level reads its own summary view; level 3 and any higher or unknown level
        // share the D view.
        switch (vAdminLevel)
        {
            case 0:
                vAdminTable = "v_tmwinChipSum_SpuerA";
                break;
            case 1:
                vAdminTable = "v_tmwinChipSum_SpuerB";
                break;
            case 2:
                vAdminTable = "v_tmwinChipSum_SpuerC";
                break;
            case 3:
                vAdminTable = "v_tmwinChipSum_SpuerD";
                break;
            default:
                vAdminTable = "v_tmwinChipSum_SpuerD";
                break;
        }
        vLevel = Int32.Parse(Session["AdminLevel"].ToString());

        if (vLevel > vAdminLevel)
        {
            Response.Write("<script>history.back()</script>");
            return;
        }

        vSql = "";
        vAdminLevelButOk = false;
        vListItem = new ListItemCollection();
    
       
        //执行到此处，盘口可设私人成数
        if (vLevel != 0 && vLevel == vAdminLevel)
            {
               
                vAdminLevelButOk = true;
                // Both values come from Session AdminLevel, so this branch is taken for every
                // non-zero level and level 0 gets the read-only branch. The query text is the same
                // in both branches; this one also turns on the editable column and fills the
                // percent options.
                vSql= " SELECT   tmDateNo, TmClassName, tmNo,TmTypeId, (tmje) as tmje , (TmTypePl) as  TmTypePl, " +
                       " (TmTypePlje) as TmTypePlje,( TmTypeFs ) as TmTypeFs,( TmFsje ) as TmFsje, " +
                        " (tmnoCount) as tmnoCount,PercentNum,PercentNumJE  FROM " + vAdminTable + "  WHERE  tmDateNo = ?" +
                        " and  CoNo= ? and class_id like ? and AdminId = ?" +
                        "   ORDER BY TmClassId," + OrderString;

                // Fills the dropdown options once, from the admin's own maximum share, for every
                // editable row to bind to.
                PercentNumList ( double.Parse ( vPercentNum) ,vListItem ) ;
            }
            else
            {
                // Level 0 rows show the stored PercentNum as plain text and the submit button is
                // hidden.
                vSql =  "SELECT   tmDateNo, TmClassName, tmNo,TmTypeId, (tmje) as tmje , (TmTypePl) as  TmTypePl, " +
                        " (TmTypePlje) as TmTypePlje,( TmTypeFs ) as TmTypeFs,( TmFsje ) as TmFsje, " +
                         " (tmnoCount) as tmnoCount,PercentNum,PercentNumJE FROM " + vAdminTable + " WHERE  tmDateNo = ?" +
                         " and CoNo= ? and class_id like ? and AdminId = ?" +
                         "   ORDER BY TmClassId," + OrderString;
            }
        string vAdminId = Session["AdminId"].ToString();

        try
        {
 

            //查询之后的结果存放在dataset 中的tmWin表格里
            //构造函数只需要为dataset声明一个名字就可以，因为在dataset中可以设定
            //显示表格验证
            NowPage = LNowPage;
            vadapter = new OleDbDataAdapter(vSql, myConnection);
            // Four positional parameters in the order of the placeholders: date number, company,
            // class prefix and admin id.
            vadapter.SelectCommand.Parameters.AddWithValue("?", Convert.ToString(Session["tmwinno"]));
            vadapter.SelectCommand.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
            // Prefix match on class_id; a null Session value concatenates as an empty string,
            // giving "%", which matches every class.
            vadapter.SelectCommand.Parameters.AddWithValue("?", Session["class_id"] + "%");
            vadapter.SelectCommand.Parameters.AddWithValue("?", vAdminId);
             vdataset = new DataSet();
            //对应的表格的名称设置为tmWin
            vadapter.Fill(vdataset, "tmWin");

            //计算出页面的最大数量：查询出来的总共的记录数/每页显示的记录数
            //如果有余数，还要加1
            MaxPage = ((vdataset.Tables["tmWin"].Rows.Count - 1) / (PageRow * PageCol)) + 1;

            //因为只需要执行一次不需要在每次评时都执行，所以用到判断语句
            if (!Page.IsPostBack)
            {
                //每一次执行的时候将DDpage中的选项清零
                DDPage.Items.Clear();
                //设定DDPage中的显示的具体选项的个数
                for (iPage = 0; iPage < MaxPage; iPage++)
                {
                    iPageFor = iPage + 1;
                    // Options are the page numbers 1 to MaxPage as text; they are rebuilt only on
                    // the first request and kept by the control across postbacks.
                    DDPage.Items.Add(iPageFor.ToString());
                }
                if (LNowPage > MaxPage)
                {
                    // A requested page past the end selects the last page in the dropdown; for
                    // example MaxPage 3 and Pageid 5 shows 3.
                    DDPage.Value = MaxPage.ToString();
                }
                else
                {
                    DDPage.Value = LNowPage.ToString();
                }
            }

            //动态创建列表
            //设定显示的起始行，这里设定为从第二行开始显示
            Int32 FirstRow, iRow,icol,iDataShow;
            // Row 0 of TableA is the header, so data rows are inserted from index 1.
            FirstRow = 1;
            for (iRow = 0; iRow < PageRow; iRow++)
            {
                vRow = new HtmlTableRow();
                for (icol = 0; icol < PageCol; icol++)
                {
                    // Index into the result set: with 10 rows per page, page 3 and row 4 give 10 *
                    // 1 * 2 + 4 * 1 + 0 = 24. Slots past the last record leave the row empty, and
                    // empty rows are not inserted.
                    iDataShow = PageRow * PageCol * (NowPage - 1) + iRow * PageCol + icol;
                    if (iDataShow < vdataset.Tables["tmWin"].Rows.Count && iDataShow > -1)
                    {
                        DataRow vdr;
                        vdr = vdataset.Tables["tmWin"].Rows[iDataShow];
                        vCell = new HtmlTableCell();
                        if (Request.QueryString["Class_id"] == null)
                        {
                            // The item number links to the detail page, carrying the type id, the
                            // admin level and, when present in this request, Class_id URL-encoded
                            // and then attribute-encoded.
                            vCell.InnerHtml = "<P class=\"tdbg\" align=\"center\"><a href=\"ztoday_chip.aspx?TmTypeId=" + vdr["TmTypeId"].ToString() + "&AdminLevel=" + vAdminLevel + "\">" + vdr["TmNo"].ToString() + "</a></P>";
                        }
                        else
                        {
                            vCell.InnerHtml = "<P class=\"tdbg\" align=\"center\"><a href=\"ztoday_chip.aspx?TmTypeId=" + vdr["TmTypeId"].ToString() + "&AdminLevel=" + vAdminLevel + "&Class_id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request.QueryString["Class_id"].ToString())) + "\">" + vdr["TmNo"].ToString() + "</a></P>";
                        }
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                        vCell.InnerHtml = "<P class=\"tdbg\" align=\"center\">" + vdr["TmClassName"].ToString() + "</P>";
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                        vCell.InnerHtml = "<P class=\"tdbg\" align=\"center\">" + vdr["tmnoCount"].ToString() + "</P>";
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                        vCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + vdr["tmje"].ToString() + "</P>";
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                        double vTmTypePl = 0;
                        // A null rate reads as an empty string and is shown as 0; under the custom
                        // format "####.##" a zero prints as an empty string.
                        if ("" != vdr["TmTypePl"].ToString())
                        {
                            vTmTypePl = double.Parse(vdr["TmTypePl"].ToString());
                        }
                        vCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + vTmTypePl.ToString("####.##") + "</P>";
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                        // This value and the other totals below are parsed without an empty check,
                        // so a null here throws FormatException into the method's catch, and rows
                        // already inserted stay on the page.
                        double vTmTypePlje =double.Parse(vdr["TmTypePlje"].ToString());
                        vCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + vTmTypePlje.ToString("#,###") + "</P>";
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                        double vTmTypeFs =double.Parse(vdr["TmTypeFs"].ToString());
                        vCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + vTmTypeFs.ToString("#,###.##") + "</P>";
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                        vCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + vdr["tmFsje"].ToString() + "</P>";
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                        vLabel = new Label();
                        // Row-based IDs stay unique because each table row holds a single record.
                        vLabel.ID = "PN" + iRow.ToString();
                        vLabel.Text = vdr["PercentNum"].ToString();
                        vLabel.ForeColor=System.Drawing.Color.Red ;
                        vCell.Controls.Add(vLabel);
                        vRow.Controls.Add(vCell);
                        vCell = new HtmlTableCell();
                     
                        // Plain text comparison with the admin's own share; rows whose stored
                        // percent differs, even "5" against "5.0", use the tdbg_Win style.
                        if (vPercentNum == vdr["PercentNum"].ToString())
                        {
                        vCell.InnerHtml = "<P class=\"tdbg\" align=\"right\">" + vdr["PercentNumje"].ToString() + "</P>";
                        }
                        else
                        {
                        vCell.InnerHtml = "<P class=\"tdbg_Win\" align=\"right\">" + vdr["PercentNumje"].ToString() + "</P>";
                        }
                        vRow.Controls.Add(vCell);

                        // Editable branch: a hidden label carries the row's TmTypeId next to a
                        // dropdown of allowed percents, preselected with the row's stored value.
                        if (vAdminLevelButOk)
                        {
                            vCell = new HtmlTableCell();
                            vCell.Align = "right";
                            vLabel = new Label();
                            vLabel.ID = "PNN" + iRow.ToString();
                            vLabel.Text = vdr["TmTypeid"].ToString();

                            vLabel.Attributes.Add("Style", "width:1px;VISIBILITY: hidden;");
                            vCell.Controls.Add(vLabel);
                            vSelect = new HtmlSelect();
                            vSelect.ID = "SelectPN" + iRow.ToString();
                            vSelect.DataSource = vListItem;
                            vSelect.DataTextField = "text";
                            vSelect.DataValueField = "Value";
                            vSelect.DataBind();
                            // The stored value matches an option only if its text equals one of
                            // the "0.#" strings produced by PercentNumList.
                            vSelect.Value = vdr["PercentNum"].ToString();
                            vSelect.Attributes.Add("Style", "width:50px;");
                            vCell.Controls.Add(vSelect);
                            vRow.Controls.Add(vCell);
                        }
                        else
                        {
                           vCell = new HtmlTableCell();
                            vCell.Align = "right";
                            vLabel = new Label();
                            vLabel.ID = "PNN" + iRow.ToString();

                            vLabel.Text = vdr["PercentNum"].ToString();
                            vCell.Controls.Add(vLabel);
                            vRow.Controls.Add(vCell);
 
                        }
                         

                        // These totals cover only the rows shown on this page; ImageSum fills the
                        // separate whole-set totals.
                        TopTotalSumNoCount = TopTotalSumNoCount + double.Parse(vdr["tmnoCount"].ToString());
                        TopTotalSumFs = TopTotalSumFs + double.Parse(vdr["TmFsje"].ToString());
                        TopTotalSumJePl = TopTotalSumJePl + double.Parse(vdr["TmTypePlje"].ToString());
                        TopTotalSumJe = TopTotalSumJe + double.Parse(vdr["tmje"].ToString());
                        TopTotalSumJePercent = TopTotalSumJePercent + double.Parse(vdr["PercentNumje"].ToString ());



                        //判断当鼠标移动到行的时候变成金黄色，移开后又回复成原来的颜色
                        vRow.Attributes.Add("class", "m_rig");
                        // Click, hover and leave each call the client-side light_bar function with
                        // a different mode string.
                        vRow.Attributes.Add("onmousedown", "light_bar(this,'clk')");
                        vRow.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
                        vRow.Attributes.Add("onmouseout", "light_bar(this,'out')");
                    }
                    //加入到列表里面
                    if (vRow.Controls.Count > 0)
                    {
                        // With PageCol 1, icol is 0 here, so the index is iRow + 1 and rows keep
                        // their order right after the header.
                        TableA.Rows.Insert(iRow * (icol + 1) + FirstRow, vRow);
                    }
                }
            }

            // Shows the total page count next to the page dropdown.
            ContSumPage.Text = MaxPage.ToString();
            vCell = new HtmlTableCell();

            vRow = new HtmlTableRow();

            TdtmnoCount_a.InnerText = TopTotalSumNoCount.ToString();
            Tdtmje_a.InnerText = TopTotalSumJe.ToString();
            TdTmTypePlje_a.InnerText = TopTotalSumJePl.ToString();
            TdTmTypeFs_a.InnerText =TopTotalSumFs.ToString();
            TdTmjePercent_a.InnerText = TopTotalSumJePercent.ToString();
            if (!vAdminLevelButOk)
            {
                // The submit button appears only when the editable percent dropdowns were drawn.
                ButOk.Visible =false ;
            }
            else
            {
                ButOk.Visible = true;
            }
            //显示合计信息
            ImageSum(vAdminTable);

        }
        catch (OleDbException eq)
        {
            Response.Write("<script>alert('提示信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception eq)
        {
            Response.Write("<script>alert('错误信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }

 
    }
    //生成成数的选项列表
    private void PercentNumList(double vMaxPercentNum, ListItemCollection vListItem)
    {
        ListItem vItem=new ListItem ();
        // Steps in halves from the maximum down to 0: a maximum of 3 gives 3, 2.5, 2, 1.5, 1, 0.5,
        // 0, with text and value the same string.
        for (double i = vMaxPercentNum * 2; i >= 0; i--)
        {
            vItem = new ListItem ();
            vItem.Text = (i / 2).ToString("0.#");
            vItem.Value = (i / 2).ToString("0.#");
            vListItem.Add(vItem);
        }

    }
     
    //显示合计的信息：包括总金额
    private void ImageSum(string vTableName)
    {

        HtmlTableCell vCell;
        HtmlTableRow vRow;
        vRow = new HtmlTableRow();
        try
        {
            OleDbCommand vcmd;
            OleDbDataReader vdr;
            string vTmTypePlje;
            // Uses the same view and the same four filters as ImageShow, without paging, so these
            // sums cover every matching record.
            vcmd  =new OleDbCommand ("SELECT  sum(tmje) as tmje, sum(TmTypePlje) as TmTypePlje, sum(TmFsje) as TmFsje, " +
                " sum(tmnoCount) as tmnoCount ,sum(PercentNumJE) as PercentNumJE  FROM " + vTableName +
                        " WHERE  tmDateNo = ? and CoNo= ?" +
                        "   and class_id like ? and AdminId = ?"+
              "  ",myConnection);
            vcmd.Parameters.AddWithValue("?", Convert.ToString(Session["tmwinno"]));
            vcmd.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
            vcmd.Parameters.AddWithValue("?", Session["class_id"] + "%");
            vcmd.Parameters.AddWithValue("?", Session["AdminId"].ToString());
            vdr = vcmd.ExecuteReader();
            // The aggregate query returns a single row, so the loop writes the total cells once.
            while (vdr.Read())
            {
                TdtmnoCount_s.InnerText = vdr["tmnoCount"].ToString();
                Tdtmje_s.InnerText = vdr["tmje"].ToString();
                // A null sum reads as an empty string, so it is replaced with "0" before parsing.
                vTmTypePlje = "0";
                if (vdr["TmTypePlje"].ToString() != "")
                {
                    vTmTypePlje = vdr["TmTypePlje"].ToString();  
                }
                // Formatted with thousands separators like the per-row column; under "#,###" a
                // zero sum prints as an empty string.
                TdTmTypePlje_s.InnerText =double.Parse( vTmTypePlje).ToString ("#,###");
                TdTmTypeFs_s.InnerText = vdr["TmFsje"].ToString();
                TdTmjePercent_s.InnerText = vdr["PercentNumJE"].ToString();
   
            }
            vdr.Close();
        }
        catch (OleDbException eq)
        {
            Response.Write("<script>alert('提示信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception eq)
        {
            Response.Write("<script>alert('错误信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }

 
    }
    
    //执行提交按钮
    
    protected void ButOk_Click(object sender, EventArgs e)
    {

        try
        {
            // Cleared at the start of each submit.
            TxtButData.Value = "";

            string vFieldPercent = "";
            string vFieldAdmin = "";
            int vAdminLevel=0;
             
            vAdminLevel = Int32.Parse(Session["AdminLevel"].ToString());

            // Picks the level letter for the column names in DataButton: level 0 updates
            // PercentNumA filtered by AdminIdA, while level 3 and above update PercentNumD
            // filtered by the plain AdminId column.
            switch (vAdminLevel)
            {
                case 0:
                    vFieldPercent = "A";
                    vFieldAdmin = "A";
                    break;
                case 1:
                    vFieldPercent = "B";
                    vFieldAdmin = "B";
                    break;
                case 2:
                    vFieldPercent = "C";
                    vFieldAdmin = "C";
                    break;
                case 3:
                    vFieldPercent = "D";
                    vFieldAdmin = "";
                    break;
                default:
                    vFieldPercent = "D";
                    vFieldAdmin = "";
                    break;
            }

            // Opened before the play-state check, because the check, the updates and the redraw
            // all use this connection.
            myConnection.Open();


            ClsPlayStop vClsPlayStop = new ClsPlayStop();
            string vPlayStop = "";

            // Checked again on submit so that a list sent after play has stopped is refused before
            // any update runs.
            vPlayStop = vClsPlayStop.RefreshSessionStop(Page, mcono, Application["TimeZone"].ToString(), myConnection, "tmwinend", "TM");
            if (vPlayStop != "play")
            { 
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
                return;
            }


            string[] vDataTxt = new string[0];
            string vTmTypeId;
            string vPercentNum;

             
                // Expected form is "TmTypeId$Percent" entries joined by ';'; for example
                // "15$2.5;16$;" yields "15$2.5", "16$" and a trailing empty entry.
                vDataTxt = WagerTxt.Value.Split(';');
             

            foreach (string vdatastr in vDataTxt)
            {
                if (vdatastr != "")
                {
                    // An entry without '$' makes IndexOf return -1, so Substring throws and the
                    // general catch reports it.
                    vTmTypeId = vdatastr.Substring(0, vdatastr.IndexOf("$"));
                    vPercentNum = vdatastr.Substring(vdatastr.IndexOf("$") + 1);
                    // An empty percent passes and causes no update. A value outside 0 to the
                    // admin's own share stops the loop, but entries before it have already been
                    // written.
                    if (vPercentNum != "" && (double.Parse(vPercentNum) < 0 || double.Parse(vPercentNum) > double.Parse(Session["PercentNum"].ToString())))
                    {
                        myConnection.Close();
                        Response.Write("<script>alert('提示信息！ 走单成数只能在0至" + Session["PercentNum"].ToString() + "之间！ ')</script>");
                        return;
                    }

                    // When an update fails, DataButton has already shown the error, so the loop
                    // only closes the connection and stops.
                    if (!DataButton(vTmTypeId, vPercentNum, vFieldPercent, vFieldAdmin))
                    {
                        myConnection.Close();
                        return;
                    }
                }
            }
            if (Request.QueryString["Pageid"] == null)
            {
                NowPage = 1;
            }
            else
            {
                NowPage = Int32.Parse(Request.QueryString["Pageid"]);
            }
            // Redraws with the new values; because this is a postback, the page dropdown keeps its
            // existing options.
            ImageShow(NowPage);
            myConnection.Close();
            Response.Write("<script>alert('提示信息！管理走单提交完成！请核对！ ')</script>");
        }
        catch (OleDbException eq)
        {
            myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception eq)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
    /// <summary>
    /// Writes one item's chosen percent into the level's PercentNum column for today's record,
    /// filtered by company and the level's admin-id column. An empty percent skips the update and
    /// still returns true. Any exception is shown as an alert and returns false, which tells
    /// ButOk_Click to stop.
    /// </summary>
    private bool DataButton(string vTmTypeId, string vPercentNum, string vFieldPercent, string vFieldAdmin)
    {
        try
        {
            OleDbCommand CmdUpdatePercent;
            if (vPercentNum != "")
            {
                // The column names are built from the level letters: "A" gives PercentNumA and
                // AdminIdA, while an empty admin letter leaves plain AdminId.
                CmdUpdatePercent = new OleDbCommand("update v_tmWin " +
                    " set PercentNum" + vFieldPercent + " =  ?  where TmTypeId = ?" +
                    " and  tmDateNo = ? and  CoNo= ? and AdminId" + vFieldAdmin + " = ?", myConnection);
                // Positional values in placeholder order: percent, type id, date number, company,
                // admin id.
                CmdUpdatePercent.Parameters.AddWithValue("?", vPercentNum);
                CmdUpdatePercent.Parameters.AddWithValue("?", vTmTypeId);
                CmdUpdatePercent.Parameters.AddWithValue("?", Convert.ToString(Session["tmwinno"]));
                CmdUpdatePercent.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
                CmdUpdatePercent.Parameters.AddWithValue("?", Session["AdminId"].ToString());
                CmdUpdatePercent.ExecuteNonQuery();
            }


            return true;
        } 
        catch (OleDbException eq)
        {
            Response.Write("<script>alert('提示信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
        catch (Exception eq)
        {
            Response.Write("<script>alert('错误信息！ " + eq.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            return false;
        }

     

    }
}
