/*
 * Signs a manager in and then shows the menu of admin pages. The click handler checks the id and
 * password against v_ManageAdmin_login and copies the manager's row into the session. It then
 * calls SystemItemClass.LoginCheck to load the current period and whether it takes bets. ShowLinks
 * builds the menu from those session values. Page_Load also calls ShowLinks, so a signed-in
 * manager gets the menu on every later request, with the login panel hidden.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>
/// The start page: signs a manager in against v_ManageAdmin_login, sets the session keys the
/// pages read, loads the period, then lists the pages.
/// </summary>
public partial class Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // On a sign-in postback this runs before the click handler, when AdminId is not yet in the
        // session, which is why the handler calls ShowLinks again.
        ShowLinks();
    }

    protected void ButLogin_Click(object sender, EventArgs e)
    {
        // Global copies MySqlConn from Web.config into Application when the application starts.
        OleDbConnection myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        try
        {
            myConnection.Open();
            OleDbDataAdapter myCommand = new OleDbDataAdapter("select class_id, AdminId, Adminname, pwd, CoNo, unpass, AdminLevel, AdminHelper, ChipList, EditChip, SubShow, PercentNum, ChipGo FROM v_ManageAdmin_login where AdminId = ? and pwd = ?", myConnection);
            myCommand.SelectCommand.Parameters.AddWithValue("@AdminId", TxtAdminId.Text.Trim());
            // The id is trimmed but the password is passed exactly as typed. Both parameters bind
            // by position.
            myCommand.SelectCommand.Parameters.AddWithValue("@Pwd", TxtPwd.Text);
            DataSet MyDataSet = new DataSet();
            myCommand.Fill(MyDataSet, "ManageAdmin");
            // No row covers both an unknown id and a wrong password, and both get the same
            // message.
            if (MyDataSet.Tables["ManageAdmin"].Rows.Count == 0)
            {
                LabMsg.Text = "错误信息！用户名或密码错误!";
                return;
            }
            DataRow myRs = MyDataSet.Tables["ManageAdmin"].Rows[0];
            if (myRs["unpass"].ToString() == "1")
            {
                LabMsg.Text = "错误信息！用户帐号冻结，不能提交";
                return;
            }
            Session["Manager"] = myRs["AdminId"].ToString();
            Session["ManageClientIP"] = Request.UserHostAddress;
            // Each key must be a column of the view. These are the session values that ShowLinks
            // and other pages read.
            foreach (string vKey in new string[] { "AdminId", "AdminName", "AdminLevel", "AdminHelper", "CoNo", "class_id", "ChipList", "EditChip", "SubShow", "PercentNum", "ChipGo" })
                Session[vKey] = myRs[vKey].ToString().Trim();
            // This runs on the still-open connection before finally closes it. It fills the
            // tmwinName and TmStop values that the menu heading shows.
            new SystemItemClass(Application["TimeZone"].ToString()).LoginCheck(this.Page, Session["CoNo"].ToString(), "tm", myConnection);
            ShowLinks();
        }
        catch (OleDbException error)
        {
            LabMsg.Text = "提示信息！ " + HttpUtility.HtmlEncode(error.Message);
        }
        finally
        {
            myConnection.Close();
        }
    }

    private void ShowLinks()
    {
        // AdminId is set only by a successful sign-in, so until then the login panel stays visible
        // and no menu is built.
        if (Session["AdminId"] == null)
            return;
        PanLogin.Visible = false;
        string vUser = HttpUtility.UrlEncode(Session["AdminId"].ToString());
        DateTime vToday = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).Date;
        // The history links default to the 30 days ending today in the configured time zone, as
        // yyyy-MM-dd.
        string vDates = "&date_start=" + vToday.AddDays(-30).ToString("yyyy-MM-dd") + "&date_end=" + vToday.ToString("yyyy-MM-dd");
        string[] vPages = {
            "ztoday_chip_list.aspx", "今日下注明细",
            "ztoday_chip.aspx", "下注状况",
            "ztoday_chip_sum.aspx?UserId=" + vUser, "分类统计",
            "ztoday_data_User.aspx?wtype=0", "会员统计",
            "ztoday_chip_go.aspx", "走单",
            "ztoday_chip_hotspot.aspx", "特码补货",
            "ztoday_chip_hotspot_data.aspx", "特码数据",
            "ztoday_chip_hotspot_small.aspx", "特码玩法",
            "ztoday_chip_Download.aspx", "注单下载",
            "WebStartWin.aspx", "开奖派奖",
            "WebAwardNext.aspx", "下期开奖设置",
            "webAwardRecordAdd.aspx", "开奖记录录入",
            "WebWinResult.aspx", "开奖历史",
            "WebTmProperty_Edit.aspx", "生肖五行",
            "zhistory_data_sum.aspx?UserId=" + vUser + vDates, "历史分类统计",
            "zhistory_data_user.aspx?UserId=" + vUser + "&wtype=0&ReportType=sum" + vDates, "历史会员统计",
            "webstartwin_auto.aspx", "自动开奖",
            "webstartwin_auto_A.aspx", "自动开奖A" };
        string vHtml = "<p>" + HttpUtility.HtmlEncode(Session["AdminName"].ToString()) + " 第" + HttpUtility.HtmlEncode(Convert.ToString(Session["tmwinName"])) + "期 " + Session["TmStop"] + "</p><ul>";
        // Entries come in pairs of address and title, so the loop steps by two. The constant
        // titles are written without encoding.
        for (int i = 0; i < vPages.Length; i += 2)
            vHtml += "<li><a href=\"adminZ/MWebLh/" + HttpUtility.HtmlAttributeEncode(vPages[i]) + "\">" + vPages[i + 1] + "</a></li>";
        LitLinks.Text = vHtml + "</ul>";
    }

    protected TextBox TxtAdminId;
    protected TextBox TxtPwd;
    protected Label LabMsg;
    protected Panel PanLogin;
    protected Literal LitLinks;
}
