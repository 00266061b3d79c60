/*
 * Lists the draw results stored in TmNoKJ for one CoNo, ten per page, as an HTML table with
 * coloured ball images and derived labels, and lets a full administrator delete a result.
 * Page_Load builds the 49-entry ball image table and calls ImageShow for the page named by Pageid,
 * opening the connection and closing it afterwards. ImageShow takes the CoNo either from the query
 * string or, after verifying the manager login, from the session; only the session path sets the
 * admin flag. The table and its delete links are rebuilt on every request, which lets
 * UseDel_Command fire on a postback and check the flag that ImageShow set earlier in the same
 * request.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class adminZ_MWebLh_WebWinResult : System.Web.UI.Page
{
    private OleDbConnection myConnection;
    /// <summary>
    /// This is set only in ImageShow's session branch. UseDel_Command filters its counts and its
    /// delete by it, so it stays empty when the page is opened with a CoNo query string.
    /// </summary>
    String mCoNo = "";
    /// <summary>
    /// This is 1 only when the session has AdminLevel "0" and AdminHelper "0". Otherwise it keeps
    /// its default of 0, which leaves out the delete column and makes UseDel_Command return at
    /// once.
    /// </summary>
    Int32 mAdminLevelSys;
  
    Int32 NowPage;
    /// <summary>
    /// Records per page are PageRow * PageCol, which is 10 here.
    /// </summary>
    Int32 PageRow = 10;
    Int32 PageCol = 1;
    /// <summary>
    /// Maps ball number n, from 1 to 49, to its image at index n - 1.
    /// </summary>
    string[] imagesball;
  
    protected void Page_Load(object sender, EventArgs e)
    {
        // The table is rebuilt on every request because the field is not kept between requests.
        imagesball = new string[49];
        imagesball[0] = "../imagesBall/r.gif";
        imagesball[1] = "../imagesBall/r.gif";
        imagesball[2] = "../imagesBall/b.gif";
        imagesball[3] = "../imagesBall/b.gif";
        imagesball[4] = "../imagesBall/g.gif";
        imagesball[5] = "../imagesBall/g.gif";

        imagesball[6] = "../imagesBall/r.gif";
        imagesball[7] = "../imagesBall/r.gif";
        imagesball[8] = "../imagesBall/b.gif";
        imagesball[9] = "../imagesBall/b.gif";
        imagesball[10] = "../imagesBall/g.gif";

        imagesball[11] = "../imagesBall/r.gif";
        imagesball[12] = "../imagesBall/r.gif";
        imagesball[13] = "../imagesBall/b.gif";
        imagesball[14] = "../imagesBall/b.gif";
        imagesball[15] = "../imagesBall/g.gif";
        imagesball[16] = "../imagesBall/g.gif";

        imagesball[17] = "../imagesBall/r.gif";
        imagesball[18] = "../imagesBall/r.gif";
        imagesball[19] = "../imagesBall/b.gif";
        imagesball[20] = "../imagesBall/g.gif";
        imagesball[21] = "../imagesBall/g.gif";

        imagesball[22] = "../imagesBall/r.gif";
        imagesball[23] = "../imagesBall/r.gif";
        imagesball[24] = "../imagesBall/b.gif";
        imagesball[25] = "../imagesBall/b.gif";
        imagesball[26] = "../imagesBall/g.gif";
        imagesball[27] = "../imagesBall/g.gif";

        imagesball[28] = "../imagesBall/r.gif";
        imagesball[29] = "../imagesBall/r.gif";
        imagesball[30] = "../imagesBall/b.gif";
        imagesball[31] = "../imagesBall/g.gif";
        imagesball[32] = "../imagesBall/g.gif";

        imagesball[33] = "../imagesBall/r.gif";
        imagesball[34] = "../imagesBall/r.gif";
        imagesball[35] = "../imagesBall/b.gif";
        imagesball[36] = "../imagesBall/b.gif";
        imagesball[37] = "../imagesBall/g.gif";
        imagesball[38] = "../imagesBall/g.gif";

        imagesball[39] = "../imagesBall/r.gif";
        imagesball[40] = "../imagesBall/b.gif";
        imagesball[41] = "../imagesBall/b.gif";
        imagesball[42] = "../imagesBall/g.gif";
        imagesball[43] = "../imagesBall/g.gif";

        imagesball[44] = "../imagesBall/r.gif";
        imagesball[45] = "../imagesBall/r.gif";
        imagesball[46] = "../imagesBall/b.gif";
        imagesball[47] = "../imagesBall/b.gif";
        imagesball[48] = "../imagesBall/g.gif";
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        // Without Pageid the first page is shown; otherwise the value is parsed as an integer.
        if (Request.QueryString["Pageid"] == null)
        {
            NowPage = 1;
        }
        else { NowPage = int.Parse(Request.QueryString["Pageid"]); }

        myConnection.Open();
        try
        {
            // This also runs on postbacks. The dynamically created delete links must exist again
            // before the postback event is raised, or their Command handler would not run.
            ImageShow(NowPage); //初始化分类列表框
        }
        finally
        {
            myConnection.Close();
        }
    }
    #region 删除本期用表
    /// <summary>
    /// Deletes the TmNoKJ rows of the clicked UserId, but only when neither tmWin nor tmWinManage
    /// holds rows for that draw number. CommandName carries the row's UserId and CommandArgument
    /// its TmNo, both set in ImageShow.
    /// </summary>
    protected void UseDel_Command(Object sender, CommandEventArgs e)
    {
        try
        {
            // ImageShow set mAdminLevelSys during this request's Page_Load, which runs before the
            // event handler.
            if (mAdminLevelSys == 0) { return; }
            if (Application["SystemDemoMode"].ToString() == "1") { Response.Write("<script>alert('系统为演示！\\r用户基本信息不充许修改！')</script>"); return; }
            // Page_Load closed the connection in its finally block, so it is opened again here.
            myConnection.Open();
            OleDbCommand myCommand;
            string SqlText = "";
            string NewsId = "";
            LinkButton UserDelT = (LinkButton)sender;
            NewsId = e.CommandName.ToString();
            string NoId = e.CommandArgument.ToString();
            // The link sits in a cell inside the row, so two Parent steps reach the row that will
            // be removed.
            HtmlTableRow trs1 = (HtmlTableRow)(((HtmlTableCell)UserDelT.Parent).Parent);
            long mcount = 0;
            // Any tmWin row with this Cono and draw number blocks the delete, and a message points
            // to the menu path for deleting the draw's bets.
            myCommand = new OleDbCommand("select count(*) as recordnum from tmWin   Where Cono = ? and  Tmdateno = ? ", myConnection);
            myCommand.Parameters.AddWithValue("?", mCoNo);
            myCommand.Parameters.AddWithValue("?", NoId);
            mcount = long.Parse(myCommand.ExecuteScalar().ToString());
            if (mcount != 0)
            {

                myConnection.Close();
                Response.Write("<script>alert('本期已有投注金额！请先打开[设置]->[历史数据]->[数据管理]->删除当期投注!')</script>");
                return;
            }
            // The same check runs against tmWinManage.
            myCommand = new OleDbCommand("select count(*) as recordnum from tmWinManage   Where Cono = ? and  Tmdateno = ? ", myConnection);
            myCommand.Parameters.AddWithValue("?", mCoNo);
            myCommand.Parameters.AddWithValue("?", NoId);
            mcount = long.Parse(myCommand.ExecuteScalar().ToString());
            if (mcount != 0)
            {

                myConnection.Close();
                Response.Write("<script>alert('本期已有投注金额！请先打开[设置]->[历史数据]->[数据管理]->删除当期投注!')</script>");
                return;
            }
            // The delete matches only Cono and userid, so it removes every TmNoKJ row with that
            // UserId in this CoNo.
            myCommand = new OleDbCommand("delete from TmNoKJ   Where Cono = ?  AND userid = ? ", myConnection);
            myCommand.Parameters.AddWithValue("?", mCoNo);
            myCommand.Parameters.AddWithValue("?", NewsId);
            myCommand.ExecuteNonQuery();
            myConnection.Close();
            // The row was already built during Page_Load. Removing it keeps the deleted result out
            // of this response.
            TableA.Rows.Remove(trs1);
            Response.Write("<script>alert('删除完成！')</script>");
        }
        catch (OleDbException eOleDb)
        {
            // Quotes and line breaks become spaces so the message stays a valid JavaScript string.
            myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + eOleDb.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>"); return;
        }
        catch (Exception err)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>"); return;
        }
    }
    #endregion
    #region 显示记录
    /// <summary>
    /// Reads every TmNoKJ row for the chosen CoNo, highest TmNo first, into a DataSet and adds one
    /// table row per record on page LNowPage. Administrators also get a delete column.
    /// </summary>
    private void ImageShow(Int32 LNowPage)
    {
        NowPage = LNowPage;
        OleDbDataAdapter dlcmd;
        SystemItemClass ObjSystem;
        // A CoNo in the query string is used as given. Login verification and the admin flag are
        // only in the other branch, so this view shows no delete links.
        if (Request.QueryString["CoNo"] != null)
        {
            dlcmd = new OleDbDataAdapter("SELECT  UserId, TmNo,TmWinName, TmDate, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, ManageName, ManageDate,  TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, TmZmSum FROM TmNoKJ WHERE CONO =? ORDER BY TmNo DESC ", myConnection);
            dlcmd.SelectCommand.Parameters.AddWithValue("?", Request.QueryString["CoNo"].ToString());
        }
        else
        {
            ObjSystem = new SystemItemClass(Application["TimeZone"].ToString());
            ObjSystem.SqlConn = Application["MySqlConn"].ToString();
            // When verification fails the method returns before any rows are added, so only the
            // header rows appear and ContSumPage is not set.
            if (ObjSystem.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false) { return; }
            mCoNo = Session["CoNo"].ToString();
            if (Session["AdminLevel"].ToString() == "0" & Session["AdminHelper"].ToString() == "0") { mAdminLevelSys = 1; CmdAddWinResul.Visible = true; }
            dlcmd = new OleDbDataAdapter("SELECT  UserId, TmNo, TmWinName,TmDate, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, ManageName, ManageDate,  TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, TmZmSum FROM TmNoKJ WHERE CONO =? ORDER BY TmNo DESC ", myConnection);
            dlcmd.SelectCommand.Parameters.AddWithValue("?", Session["CoNo"].ToString());
        }
       
        DataSet myDataSet = new DataSet();
        dlcmd.Fill(myDataSet, "TmNoKJ");
        decimal mcount;
        int i;
        int tmpLNowPage;
        // Integer division runs before the value is stored. For example, 25 rows give 24 / 10 + 1
        // = 3 pages and 10 rows give 0 + 1 = 1. 0 rows give -1 / 10 + 1 = 1, because C# integer
        // division truncates toward zero.
        mcount = (myDataSet.Tables["TmNoKJ"].Rows.Count - 1) / (PageRow * PageCol) + 1;
        if (!Page.IsPostBack)
        {
            // Page numbers are added only on the first request, so a posted selection is kept. A
            // requested page beyond the last one selects the last page instead.
            DDPage.Items.Clear();
            for (i = 0; i < mcount; i++) { tmpLNowPage = i + 1; DDPage.Items.Add(tmpLNowPage.ToString()); }
            if (LNowPage > mcount) { DDPage.Value = mcount.ToString(); } else { DDPage.Value = LNowPage.ToString(); }
        }
        HtmlTableRow myRow;
        HtmlTableCell myCell;
        if (mAdminLevelSys == 1)
        {
            // Sets the header span to 14 and adds a heading cell for the extra delete column of
            // each data row.
            TableA.Rows[0].Cells[2].Attributes.Add("colSpan", "14");
            myCell = new HtmlTableCell();
            myCell.Attributes.Add("align", "center");
            myCell.Attributes.Add("class", "m_mem_ed");
            myCell.InnerText = "操作";
            TableA.Rows[1].Cells.Add(myCell);
        }
        LinkButton DLUserDel;

        for (int C = 0; C < PageRow; C++)
        {
            myRow = new HtmlTableRow();
            for (int n = 0; n < PageCol; n++)
            {
                // Index of the record in the full result. For page 3 and C = 4 with one column it
                // is 10 * 2 + 4 + 0 = 24. Indices past the last record are skipped, so the final
                // page can be short.
                int dRow = (PageRow * PageCol * (NowPage - 1)) + (C * PageCol) + n;
                if (dRow < myDataSet.Tables["TmNoKJ"].Rows.Count & dRow > -1)
                {
                    DataRow dr = myDataSet.Tables["TmNoKJ"].Rows[dRow];
                    myCell = new HtmlTableCell();
                    myCell.Attributes.Add("class", "m_mem_ed");
                    myCell.Attributes.Add("align", "center");
                    myCell.InnerHtml = dr["TmWinName"].ToString();
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Attributes.Add("class", "m_mem_ed");
                    myCell.Attributes.Add("align", "center");
                    // DataRow column lookup falls back to a case-insensitive match, so Tmdate
                    // reads the selected TmDate column. The stored value is parsed and shown as a
                    // two-digit year, month and day.
                    myCell.InnerHtml = DateTime.Parse(dr["Tmdate"].ToString()).ToString("yy-MM-dd");
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "40";
                    // Each ball value is parsed and picks its image at value - 1, so stored
                    // numbers must lie between 1 and 49 or the index falls outside imagesball.
                    myCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZma"].ToString()) - 1]);
                    myCell.Attributes.Add("align", "center");
                    myCell.Attributes.Add("class", "ball_td");
                    myCell.InnerHtml = dr["TmZma"].ToString();
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "40";
                    myCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZmb"].ToString()) - 1]);
                    myCell.Attributes.Add("align", "center");
                    myCell.Attributes.Add("class", "ball_td");
                    myCell.InnerHtml = dr["TmZmb"].ToString();
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "40";
                    myCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZmc"].ToString()) - 1]);
                    myCell.Attributes.Add("align", "center");
                    myCell.Attributes.Add("class", "ball_td");
                    myCell.InnerHtml = dr["TmZmc"].ToString();
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "45";
                    myCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZmd"].ToString()) - 1]);
                    myCell.Attributes.Add("align", "center");
                    myCell.Attributes.Add("class", "ball_td");
                    myCell.InnerHtml = dr["TmZmd"].ToString();
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "40";
                    myCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZme"].ToString()) - 1]);
                    myCell.Attributes.Add("align", "center");
                    myCell.Attributes.Add("class", "ball_td");
                    myCell.InnerHtml = dr["TmZme"].ToString();
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "40";
                    myCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZmf"].ToString()) - 1]);
                    myCell.Attributes.Add("align", "center");
                    myCell.Attributes.Add("class", "ball_td");
                    myCell.InnerHtml = dr["TmZmf"].ToString();
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "40";
                    myCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZm"].ToString()) - 1]);
                    myCell.Attributes.Add("align", "center");
                    myCell.Attributes.Add("class", "ball_td");
                    myCell.InnerHtml = dr["TmZm"].ToString();
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "40";
                    myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#000000\">" + dr["TmZmSum"].ToString() + "</FONT></P>";
                    myRow.Controls.Add(myCell);

                    myCell = new HtmlTableCell();
                    myCell.Width = "30";
                    // TmZmxa reaches the selected TmZmXa column through the same case-insensitive
                    // lookup. The codes dr, sa and he become coloured labels. Any other value,
                    // including empty, gives an empty paragraph, so every row keeps the same
                    // number of cells.
                    switch (dr["TmZmxa"].ToString())
                    {
                        case "dr": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>"; break;
                        case "sa": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>"; break;
                        case "he": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>"; break;
                        default: myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>"; break;
                    }
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "30";
                    // This cell and the TmZmSumda cell use the codes xa, da and he instead.
                    switch (dr["TmZmDa"].ToString())
                    {
                        case "xa": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">小</FONT></P>"; break;
                        case "da": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">大</FONT></P>"; break;
                        case "he": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>"; break;
                        default: myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>"; break;
                    }
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "30";
                    switch (dr["TmZmHeda"].ToString())
                    {
                        case "dr": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>"; break;
                        case "sa": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>"; break;
                        case "he": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>"; break;
                        default: myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>"; break;
                    }
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "30";
                    switch (dr["TmZmSumxa"].ToString())
                    {
                        case "dr": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>"; break;
                        case "sa": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>"; break;
                        case "he": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>"; break;
                        default: myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>"; break;
                    }
                    myRow.Controls.Add(myCell);
                    myCell = new HtmlTableCell();
                    myCell.Width = "30";
                    switch (dr["TmZmSumda"].ToString())
                    {
                        case "xa": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">小</FONT></P>"; break;
                        case "da": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">大</FONT></P>"; break;
                        case "he": myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>"; break;
                        default: myCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>"; break;
                    }
                    myRow.Controls.Add(myCell);
                    if (mAdminLevelSys == 1)
                    {
                        myCell = new HtmlTableCell();
                        myCell.Width = "30";
                        myCell.Attributes.Add("align", "center");
                        myCell.Attributes.Add("class", "ball_td");
                        DLUserDel = new LinkButton();
                        // The ID is built from UserId, so the link recreated on a postback gets
                        // the same ID and its click reaches UseDel_Command.
                        DLUserDel.ID = "UserDel" + dr["UserId"].ToString();
                        DLUserDel.Text = "删除";
                        DLUserDel.Command += new CommandEventHandler(UseDel_Command);
                        DLUserDel.CommandName = dr["UserId"].ToString();
                        DLUserDel.CommandArgument = dr["TmNo"].ToString();
                        // The client script runs first. A false return cancels the postback, so no
                        // delete happens.
                        DLUserDel.OnClientClick = "javascript:return User_Delete();";
                        myCell.Controls.Add(DLUserDel);
                        myRow.Controls.Add(myCell);
                    }
                }
                myRow.Attributes.Add("class", "m_bc_ed");
                // Rows without cells are not added, which keeps positions past the last record
                // blank. With PageCol at 1 this runs once per table row.
                if (myRow.Controls.Count > 0) { TableA.Rows.Add(myRow); }
            }
        }
        // Shows the page count from the same calculation that filled the drop-down.
        ContSumPage.Text = mcount.ToString();
    }
    #endregion
}
