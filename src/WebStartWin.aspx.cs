/*
 * Shows the current draw for the session's CoNo and lets a level "0" administrator run the payout
 * computation for it. Page_Load checks the login through SystemItemClass and sends any other
 * AdminLevel back. On first load only, it opens the shared connection, calls ImageShow and closes
 * it again. ImageShow reads TmNoWin, fills the number and code boxes, and uses WinState to pick
 * the status text and whether ButDataWin is shown. ButDataWin_Click reopens the same connection
 * and passes it, with the session's draw number, to ClsTmWinMoneyCompute, then reports the boolean
 * result as a script alert.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_MWebLh_WebStartWin : System.Web.UI.Page
{
    /// <summary>
    /// Created in Page_Load on every request, postbacks included, so ButDataWin_Click (which runs
    /// after Page_Load) finds it ready. It is opened and closed around each use and not kept open.
    /// </summary>
    private OleDbConnection myConnection;
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Built from Application "MySqlConn"; if that key is absent, ToString throws before any
        // check runs.
        this.myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        SystemItemClass MyUser = new SystemItemClass(Application["TimeZone"].ToString());
        MyUser.SqlConn = Application["MySqlConn"].ToString();
        // When verification fails the method returns at once; what reaches the browser in that
        // case is decided inside SystemItemClass.
        if (MyUser.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false)
            return;
        // Only AdminLevel "0" may use the page; any other value writes a history.back script and
        // stops. A missing session key throws here.
        if (Session["AdminLevel"].ToString() !="0" )
        {
            Response.Write("<script>history.back()</script>");
            return;
        }
        // On postback the controls keep their values from view state, so the query is not rerun.
        // ImageShow needs an open connection, hence the Open and Close around it.
        if (this.Page.IsPostBack == false)
        {
            this.myConnection.Open();
            this.ImageShow();
            this.myConnection.Close();
        }
    }
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {

    }
    #endregion
    private void ImageShow()
    {

        // OleDb binds "?" placeholders by position, so only the order of added parameters matters
        // and the "@CoNo" name is not matched.
        OleDbCommand myCommand = new OleDbCommand("SELECT   sysid, tmwinno, tmwindate,   tmwinName,  tmwinmemo, tmwinstart, tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda,TmZmSumda, TmZmSumxa, TmDate,Manageid, ManageName, ManageDate,WinState   FROM TmNoWin where CoNo = ? ", this.myConnection);
        myCommand.Parameters.AddWithValue("@CoNo", Session["CoNo"].ToString());
        
        // Every matching row overwrites the same controls, so with several rows the last one read
        // wins. With no rows the controls and the button keep their markup defaults.
        OleDbDataReader myReader = myCommand.ExecuteReader();
        while (myReader.Read())
        {
            // WinState "1" shows the button. "0" hides it with the not-drawn message. Any other
            // value, empty included, hides it with the already-computed message.
            if (myReader["WinState"].ToString() == "1")
            {
                this.TD1.InnerHtml = "<P align=\"center\">现在开奖第" + HttpUtility.HtmlEncode(myReader["tmwinno"].ToString()) + "期彩球号码-已开奖完成</P>";
                this.ButDataWin.Visible = true;
            }
            else
            {
                this.ButDataWin.Visible = false;
                if (myReader["WinState"].ToString() == "0")
                {
                    this.TD1.InnerHtml = "<P align=\"center\">现在开奖第" + HttpUtility.HtmlEncode(myReader["tmwinno"].ToString()) + "期彩球号码-不能计算派奖</P>";
                    this.Msgbox.InnerText = "未开奖摇珠-不能计算派奖";
                }
                else
                {
                    this.TD1.InnerHtml = "<P align=\"center\">现在开奖第" + HttpUtility.HtmlEncode(myReader["tmwinno"].ToString()) + "期彩球号码-计算奖金已完成，请设置下一期开奖信息！</P>";
                    this.Msgbox.InnerText = "开奖摇珠后计算奖金已完成-不能计算派奖";
                }

            }
            this.TextBox1.Text = myReader["TmZma"].ToString();
            this.TextBox2.Text = myReader["TmZmb"].ToString();
            this.TextBox3.Text = myReader["TmZmc"].ToString();
            this.TextBox4.Text = myReader["TmZmd"].ToString();
            this.TextBox5.Text = myReader["TmZme"].ToString();
            this.TextBox6.Text = myReader["TmZmf"].ToString();
            this.TextBox7.Text = myReader["TmZm"].ToString();
            this.TmSum.Text = myReader["TmZmSum"].ToString();
            // Stored codes are turned into display characters: "xa", "da" and "he" each have one.
            // Any other code leaves the box with the text it already had.
            switch (myReader["TmZmDa"].ToString())
            {
                case "xa":
                    this.TmZmDa.Text = "小";
                    break;
                case "da":
                    this.TmZmDa.Text = "大";
                    break;
                case "he":
                    this.TmZmDa.Text = "和";
                    break;
                default:
                    break;
            }
            // Same pattern with the "dr", "sa" and "he" codes; unknown codes leave the box
            // unchanged.
            switch (myReader["TmZmXa"].ToString())
            {
                case "dr":
                    this.TmZmXa.Text = "单";
                    break;
                case "sa":
                    this.TmZmXa.Text = "双";
                    break;
                case "he":
                    this.TmZmXa.Text = "和";
                    break;
                default:
                    break;
            }
            switch (myReader["TmZmHeda"].ToString())
            {
                case "dr":
                    this.TmZmHeda.Text = "单";
                    break;
                case "sa":
                    this.TmZmHeda.Text = "双";
                    break;
                case "he":
                    this.TmZmHeda.Text = "和";
                    break;
                default:
                    break;
            }
            // Unlike TmZmDa there is no "he" case, so "he" falls to default and leaves the box as
            // it was.
            switch (myReader["TmZmSumda"].ToString())
            {
                case "xa":
                    this.TmZmSumda.Text = "小";
                    break;
                case "da":
                    this.TmZmSumda.Text = "大";
                    break;
                default:
                    break;

            }
            switch (myReader["TmZmSumxa"].ToString())
            {
                case "dr":
                    this.TmZmSumxa.Text = "单";
                    break;
                case "sa":
                    this.TmZmSumxa.Text = "双";
                    break;
                default:
                    break;

            }
        }
        // The reader must be closed before Page_Load closes the connection that it uses.
        myReader.Close();
    }
    //派奖
    protected void ButDataWin_Click(object sender, EventArgs e)
    {

        // Database and other errors are turned into script alerts rather than an error page.
        try
        {
            string co_no = Session["CoNo"].ToString();
            // The draw number comes from Session["tmwinno"], not from the value ImageShow
            // displayed. If that key is missing, ToString throws and the general catch reports it.
            string TmWinNo = Session["tmwinno"].ToString();

            // On postback Page_Load creates the connection but does not open it, so it is opened
            // here.
            this.myConnection.Open();
            if (Application["SystemDemoMode"].ToString() == "1")
            {
            }
            
            // All inputs, including the open connection, are set before WinMoney_Compute is
            // called. Its true or false return selects which alert text is written.
            ClsTmWinMoneyCompute MyWin = new ClsTmWinMoneyCompute();
            MyWin.TmWinNo = TmWinNo;
            MyWin.CoNo = co_no;
            MyWin.AdminId = Session["AdminId"].ToString();
            MyWin.GameType = "tm";
            MyWin.SetMyConnection = this.myConnection;
            if (MyWin.WinMoney_Compute())
            {
                Response.Write("<script>alert('提示信息！\\r\\n计算/派奖完成! 请在下注历史中核对！ ')</script>");
            }
            else
            {
                Response.Write("<script>alert('提示信息！\\r\\n计算/派奖未完成! 请重试！ ')</script>");
            }
            // Closed here only on success; each catch block closes it itself if it is still open.
            this.myConnection.Close();
        }
        catch (OleDbException error)
        {
            // Apostrophes become spaces and CRLF pairs are removed so the message stays inside the
            // single-quoted script string on one line.
            Response.Write("<script>alert('错误信息！\\r\\n" + error.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            // The error may come before Open, for example from a missing session key, so the
            // connection is closed only when its state reads "Open".
            if (myConnection.State.ToString() == "Open")
            {
                this.myConnection.Close();
            }
        }
        catch (Exception error)
        {
            Response.Write("<script>alert('错误信息！\\r\\n" + error.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            if (myConnection.State.ToString() == "Open")
            {
                this.myConnection.Close();
            }
        }
    }

    //handles for designer page
    protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.TextBox TextBox2;
    protected System.Web.UI.WebControls.TextBox TextBox3;
    protected System.Web.UI.WebControls.TextBox TextBox4;
    protected System.Web.UI.WebControls.TextBox TextBox5;
    protected System.Web.UI.WebControls.TextBox TextBox6;
    protected System.Web.UI.WebControls.TextBox TextBox7;
    protected System.Web.UI.WebControls.TextBox TmSum;
    protected System.Web.UI.WebControls.TextBox TmZmDa;
    protected System.Web.UI.WebControls.TextBox TmZmXa;
    protected System.Web.UI.WebControls.TextBox TmZmHeda;
    protected System.Web.UI.WebControls.TextBox TmZmSumda;
    protected System.Web.UI.WebControls.TextBox TmZmSumxa;
    protected System.Web.UI.WebControls.Button ButDataWin;
    protected System.Web.UI.HtmlControls.HtmlTableCell Msgbox;
    protected System.Web.UI.HtmlControls.HtmlTable Table1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    /// <summary>
    /// Typed accessor that casts the context profile; the cast throws if the profile is of another
    /// type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    /// <summary>
    /// Typed accessor over the running application instance; it throws InvalidCastException if the
    /// instance is not ASP.global_asax.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
