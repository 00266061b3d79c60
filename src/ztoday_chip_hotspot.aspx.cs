/*
 * Serves an admin page for placing supplementary chip bets on one game class and for saving a
 * maximum-amount setting. Page_Load checks the login and turns away anyone whose AdminLevel is not
 * "0". It then fills the header labels from session values, ticks class check boxes from the
 * tmclassid query string, and copies session values into fields that the two button handlers read
 * later in the same request. On first load it reads the stored maximum into TxtMaxMoney, and
 * ButMaxChipWinMoney_ServerClick writes it back. ButSaveCje_Click parses the wager text through
 * ClsDataManage and passes the parsed chips, the session fields and the fixed percent values on
 * for recording.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO.Compression; 

/// <summary>
///ztoday_chip_hotspot 特码补货下注
/// </summary>
public partial class adminZ_MWebLh_ztoday_chip_hotspot : System.Web.UI.Page
{
    /// <summary>
    /// Holds the CoSystem tmInMoney value for the session company once InMoneyShow has run, and
    /// stays empty until then.
    /// </summary>
    public string mTmInMoney = "";
    OleDbConnection myConnection;
    string mUserXynd, mUserXyndyy;
    string mManageWinno;
    string mCono;
    string mAdminId;
    string mManageClientIP;
    string mAdminLevel;
    /// <summary>
    /// These are commission percentages for four levels, kept as strings; Page_Load sets the one
    /// that matches the caller's AdminLevel to "10" and the other three to "0".
    /// </summary>
    string mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA;
    int mRandomNo;
    OleDbTransaction myTrans;
    string mClassid = ""; //玩法大类
    System.Collections.ArrayList[] mChipArr = new System.Collections.ArrayList[2];
    public string mGameType = "";
    string mPlayStop = "", mtmtypeStop = "";
    string mSysNowDt = "";   

    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass oSystemItemClass = new SystemItemClass(Application["TimeZone"].ToString());
            oSystemItemClass.SqlConn = Application["MySqlConn"].ToString();
            // Page_Load ends early when the login check fails, leaving every field below unset.
            if (!oSystemItemClass.Manage_Login_Verification(Page, Application["ManageLogoutUrl"].ToString()))
            { return; }
            // Only AdminLevel "0" may use this page, and any other level is sent one step back in
            // browser history.
            if (Session["AdminLevel"].ToString() != "0")
            {
                Response.Write("<script>history.back()</script>"); return;
            }

            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("MM-dd HH:mm");            
            Labtmwinno.InnerHtml = Session["tmwinName"].ToString();
            DateTime dt = DateTime.Parse(Session["tmwindate"].ToString());
            // Shows the draw time as MM-dd over HH:mm, on two lines.
            Labtmwindate.InnerHtml = dt.ToString("MM-dd") + "<br>" + dt.ToString("HH:mm");
            //玩法区分
            if (Request.QueryString["tmGf"] == "2") { Select_Gf.Value = "2"; }
            //未开放下注时隐藏下注表
            if (Session["AdminLevel"].ToString() != "0" && Session["TmStop"].ToString() != "play")
            {
                glist_table.Visible = false;
                return;
            }
            if (Request.QueryString["tmItem"] == "2") { Select_Item.Value = "2"; }
            if (Request.QueryString["tmOrder"] == "2") { Select_Order.Value = "2"; }
            string mtype = "all";
            if (Request.QueryString["tmclassid"] != null)
            {
                mtype = Request.QueryString["tmclassid"].ToString();
            }
            // mtype is either a dot-separated list of class codes or "all", which is also used
            // when the query string has no tmclassid.
            if (mtype == "all") { chkall.Checked = true; }
            else
            {
                // These four boxes are ticked by a substring search over the whole raw list, not
                // by exact token; the other boxes are set per trimmed token in the switch below.
                if (mtype.IndexOf("01") != -1) { Chktm0.Checked = true; }
                if (mtype.IndexOf("41") != -1) { Chktm9.Checked = true; }
                if (mtype.IndexOf("20") != -1) { Chktm5.Checked = true; }
                if (mtype.IndexOf("15") != -1) { Chktm4.Checked = true; }
                char[] sp = { '.' };
                string[] arr = mtype.Split(sp);
                // For tmclassid "02.14." the split gives "02", "14" and an empty token, which is
                // skipped; mtype becomes "tmclassid ='02' or tmclassid ='14' or ", and Chktm1 and
                // Chktm6 are ticked.
                mtype = "";
                foreach (string str in arr)
                {
                    if (str.Trim() != "")
                    {
                        mtype = mtype + "tmclassid ='" + str.Trim() + "' or ";
                        switch (str.Trim())
                        {
                            case "02": Chktm1.Checked = true; break;
                            case "03": Chktm2.Checked = true; break;
                            case "04": Chktm3.Checked = true; break;
                            case "14": Chktm6.Checked = true; break;
                            case "21": Chktm7.Checked = true; break;
                            case "25": Chktm8.Checked = true; break;
                            case "41": Chktm9.Checked = true; break;
                        }
                    }
                }
            }
            
            // The button handlers rely on these copied session values, because every postback runs
            // Page_Load before the click handler fires.
            mManageWinno = Session["tmwinno"].ToString();
            mCono = Session["CoNo"].ToString();
            mAdminId = Session["AdminId"].ToString();
            mManageClientIP = Session["ManageClientIP"].ToString();
            mAdminLevel = Session["AdminLevel"].ToString();
            mPercentNumA = "0";
            mPercentNumB = "0";
            mPercentNumC = "0";
            mPercentNumD = "0";
            //佣金
            switch (int.Parse(mAdminLevel))
            {
                case 0: mPercentNumA = "10"; break;
                case 1: mPercentNumB = "10"; break;
                case 2: mPercentNumC = "10"; break;
                case 3: mPercentNumD = "10"; break;
            }
            //信用额度
            mUserXynd = "100000000";
            mUserXyndyy = "100000000";
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;
            mClassid = "01";
           
            myConnection.Open();
            // Only the first request loads the stored maximum; on a postback TxtMaxMoney keeps the
            // value the user posted, so the save handler reads the edited text.
            if (this.Page.IsPostBack == false)
            {
                ChipSupplementSetupShow();
            }
            myConnection.Close();
        }
        catch (OleDbException SQLexc)
        {
            // Quotes and CRLF are replaced by spaces, so the message cannot end the JavaScript
            // string literal or split the alert across lines.
            Response.Write("<script>alert('提示信息！ " + SQLexc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception exc)
        {
            Response.Write("<script>alert('错误信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }

    }
    private void ChipSupplementSetupShow()
    {
        string MaxMoney = null, LabSumMoney22 = null, LabSumMoney0 = null, LabSumChip0 = null;
        try 
        {
            ClsDataManage myclass = new ClsDataManage();
            myclass.SetMyConnection = myConnection;
            // The "01"/"TM" pair selects the class and game type whose setup is read, and
            // ButMaxChipWinMoney_ServerClick saves under the same pair.
            myclass.GetData_ChipSupplementSetup(this.Page, mCono, mAdminId, "01", "TM", ref MaxMoney, ref LabSumMoney22, ref LabSumMoney0, ref LabSumChip0);
            TxtMaxMoney.Text = MaxMoney;
        }
        catch (Exception ErrorExc)
        {
            Response.Write("<script>alert('错误信息！ " + ErrorExc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }    
    private void InMoneyShow()
    {
        // Reads tmInMoney for the session company; if several rows match, the last one read wins,
        // and if none match, mTmInMoney becomes empty.
        string sql = "SELECT   tmInMoney    FROM CoSystem  where CoNo = ? ";
        OleDbCommand mycom = new OleDbCommand(sql, myConnection);
        mycom.Parameters.AddWithValue("@CoNo", Session["CoNo"].ToString());
        OleDbDataReader myred = mycom.ExecuteReader();
        string Money0 = "";
        while (myred.Read())
        {
            Money0 = myred["tmInMoney"].ToString();
        }
        myred.Close();
        mTmInMoney = Money0;
    }
    protected void ButSaveCje_Click(object sender, EventArgs e)
    {
        try
        {
            mGameType = "TM";
            mPlayStop = "";
            mtmtypeStop = "";
            // This column fragment names TmTypePl, TmTypePla and TmTypeStop with aliases and is
            // handed to DataButtonManageChip.
            string sqlMoneyDt = "TmTypePl as TmTypePl,TmTypePla as TmTypePla,TmTypeStop as TmTypeStop ";
            string isAllNumber = "", BuyName = "", BuyGame = "";
            long BuySumMoney = 0;
            //先将传值初始化
            TxtButData.Value = "";
            ArrayList[] mChipArr = new System.Collections.ArrayList[2];
            ClsDataManage myclass = new ClsDataManage(Application["TimeZone"].ToString());
            // WagerSplit fills the chip arrays, the buy game and the total from the posted wager
            // text before any database work, so a parse failure happens before the connection
            // opens; closing an unopened OleDbConnection in the catch blocks does nothing.
            myclass.WagerSplit(WagerTxt.Value, mtmtypeStop, ref isAllNumber, ref BuyName, ref BuyGame, ref BuySumMoney, ref mChipArr);
            myConnection.Open();
            //玩法下注分
            myclass.SetMyConnection = myConnection;
            // A false result closes the connection and returns without showing the completion
            // alert.
            if (!myclass.DataButtonManageChip(this.Page, mGameType, Application["SystemChipSpeed"].ToString(), Application["TimeZone"].ToString(), mCono, mAdminId, BuyGame, mManageWinno, mManageClientIP, mAdminLevel, sqlMoneyDt, mPercentNumD, mPercentNumC, mPercentNumB, mPercentNumA, mRandomNo, mSysNowDt, mChipArr, myTrans))
            {
                myConnection.Close();
                return;
            }
            myConnection.Close();
            Response.Write("<script>alert('提示信息！金额提交完成！请在下注状况中核对！ ')</script>");
        }
        catch (OleDbException SQLexc)
        {
            myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + SQLexc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception exc)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }

    }
    protected void ButMaxChipWinMoney_ServerClick(object sender, EventArgs e)
    {
        try
        {
            myConnection.Open();
            // Saves the text exactly as typed, with no parsing here, under the same "01"/"TM" keys
            // that the first load reads.
            string MaxMoney = TxtMaxMoney.Text;
            ClsDataManage myclass = new ClsDataManage();
            myclass.SetMyConnection = myConnection;
            myclass.UpdateData_ChipSupplementSetup(this.Page, mCono, mAdminId, "01", "TM", MaxMoney);
            myConnection.Close();
        }
        catch (OleDbException SQLexc)
        {
            myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + SQLexc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception exc)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + exc.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }    
}
