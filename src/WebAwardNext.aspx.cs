/*
 * An admin page that loads one company's next-draw settings from TmNoWin into form fields, lists
 * that company's TmNoDate schedule as an HTML table, and saves edits back. Page_Load checks the
 * login and admin level and points the cancel button at the referring page. It then opens the
 * shared connection, runs ImageShow on the first visit only and DataShow on every request, and
 * closes the connection. ButData_Click rewrites the whole TmNoWin row and stores the new draw in
 * session, while ButMessage_Click changes only the two memo fields. Both handlers reopen the
 * connection that Page_Load has already closed, and every query filters by Session["CoNo"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing;
using System.Web.SessionState;
using System.Text;

public partial class adminZ_MWebLh_WebAwardNext : System.Web.UI.Page
{
    /// <summary>
    /// Created on each request in Page_Load from the application-wide connection string. ImageShow
    /// and DataShow expect it to be open already; their caller opens and closes it.
    /// </summary>
    OleDbConnection myConnection;


    protected void Page_Load(object sender, EventArgs e)
    {
        // Skipped when the browser reports this same URL as the referrer, as on a postback to this
        // page.
        if (Request.UrlReferrer!=Request.Url)
        {
            String referrerUrl = "";
            // Only http and https referrers are used. A null or other-scheme referrer leaves an
            // empty target in the script.
            if (Request.UrlReferrer != null && (Request.UrlReferrer.Scheme == Uri.UriSchemeHttp || Request.UrlReferrer.Scheme == Uri.UriSchemeHttps))
            {
                referrerUrl = Request.UrlReferrer.ToString();
            }
            // The URL goes inside a single-quoted JavaScript string in an HTML attribute, so it is
            // escaped first.
            CmdCancel.Attributes.Add("onclick", "document.location='" + JsStringEncode(referrerUrl) + "'");
        }
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        SystemItemClass SC = new SystemItemClass(Application["TimeZone"].ToString());
        SC.SqlConn = Application["MySqlConn"].ToString();
        // When verification fails, the method returns before any data is read.
        if (!SC.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
        {
            return;
        }
        // Only level "0" administrators may use the page. Others are sent one step back in history
        // and the response is ended.
        if (Session["AdminLevel"].ToString() != "0")
        {
            Response.Write("<script>history.back()</script>");
            Response.End();
        }
        this.ServerDate.InnerText = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
        // Rows added by DataShow are not kept across postbacks, so the table is rebuilt every
        // time. The form fields are filled only on the first visit, so posted values are not
        // overwritten.
        if (!this.Page.IsPostBack)
        {
            myConnection.Open();
            try
            {
                ImageShow();
                DataShow();
            }
            finally
            {
                myConnection.Close();
            }
        }
        else
        {
            myConnection.Open();
            try
            {
                DataShow();
            }
            finally
            {
                myConnection.Close();
            }
        }
    }

    private static string JsStringEncode(string value)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in value)
        {
            if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "/:.?=&-_%#+~,;@".IndexOf(c) >= 0)
            {
                sb.Append(c);
            }
            else
            {
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Reads the company's TmNoWin row and splits each datetime column into a yyyy-MM-dd box plus
    /// separate hour and minute fields. If several rows match, the last one read wins. If none
    /// match, the fields keep their defaults.
    /// </summary>
    private void  ImageShow()
    {
        OleDbCommand Myda = new OleDbCommand("SELECT   sysid, tmwinno, tmwindate,  tmwinName,tmManageMemo,  tmwinmemo, tmwinstart, tmwinzmend,tmwinend, CoNo, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm, TmZmSum, TmZmDa, TmZmXa, TmZmHeda,TmZmSumda, TmZmSumxa, TmDate,Manageid, ManageName, ManageDate,WinState,AutoextClearZreo,AutoextPlayWin,UrlWinNoInfo,DelayTime  FROM TmNoWin where CoNo = ? ", myConnection);
        Myda.Parameters.AddWithValue("@CoNo", Session["CoNo"].ToString());
        OleDbDataReader MyDr = Myda.ExecuteReader();
        while (MyDr.Read())
        {
            // While WinState is "1", the save button is hidden and the message explains that the
            // award calculation has not been run yet.
            if (MyDr["WinState"].ToString() == "1")
            {
                this.labMsgbox.Text = "未进行计算派奖！不能保存下一期设置";
                ButData.Visible = false;
            }
            else
            {
                ButData.Visible = true;
            }
            Ttmwinno.Text = MyDr["tmwinno"].ToString();
            TtmwinName.Text = MyDr["tmwinName"].ToString();
            // A null column turns into "", and DateTime.Parse throws on it. Parsing uses the
            // server's current culture.
            DateTime dtTemp = DateTime.Parse(MyDr["tmwinstart"].ToString());
            Ttmwinstart.Text = dtTemp.ToString("yyyy-MM-dd");
            TtmwinstartTH.Value = dtTemp.ToString("HH");
            TtmwinstartTM.Value = dtTemp.ToString("mm");
            dtTemp = DateTime.Parse(MyDr["tmwinend"].ToString());
            Ttmwinend.Text = dtTemp.ToString("yyyy-MM-dd");
            TtmwinendTH.Value = dtTemp.ToString("HH");
            TtmwinendTM.Value = dtTemp.ToString("mm");
            dtTemp = DateTime.Parse(MyDr["tmwinzmend"].ToString());
            Ttmwinzmend.Text = dtTemp.ToString("yyyy-MM-dd");
            TtmwinzmendTH.Value = dtTemp.ToString("HH");
            TtmwinzmendTM.Value = dtTemp.ToString("mm");
            // tmwindate is parsed separately for each of its three fields.
            Ttmwindate.Text = DateTime.Parse(MyDr["tmwindate"].ToString()).ToString("yyyy-MM-dd");
            TtmwindateTH.Value = DateTime.Parse(MyDr["tmwindate"].ToString()).ToString("HH");
            TtmwindateTM.Value = DateTime.Parse(MyDr["tmwindate"].ToString()).ToString("mm");
            Ttmwinmemo.Text = MyDr["tmwinmemo"].ToString();
            TtmManageMemo.Text = MyDr["tmManageMemo"].ToString();
            TManageDate.Text = MyDr["ManageDate"].ToString();
            TxtDelayTime.Value = MyDr["DelayTime"].ToString();
            // The box is checked only when the column text is exactly "1". Any other value,
            // including null, clears it.
            if (MyDr["AutoextPlayWin"].ToString() == "1")
            {
                ChkAutoextPlayWin.Checked = true;
            }
            else
            {
                ChkAutoextPlayWin.Checked = false;
            }

            if (MyDr["AutoextClearZreo"].ToString() == "1")
            {
                ChkAutoextClearZreo.Checked = true;
            }
            else
            {
                ChkAutoextClearZreo.Checked = false;
            }
        }
        MyDr.Close();
    }

    /// <summary>
    /// Loads TmNoDate rows for the company, ordered by tmwindate, through ClsDataManage on the
    /// already-open connection, into the table "V_TmWinManage". It then adds one HTML row per
    /// record to MyTbody. The cells hold the number, the name, four times formatted yy-MM-dd
    /// HH:mm:ss, the manager name, a status label and edit/delete links.
    /// </summary>
    private void DataShow()
    {
        String MySql = "";
        MySql = "SELECT SysId, tmwinno, tmwindate,  tmwinName,tmwinstart,tmwinzmend, tmwinend, CoNo,TmDate,Manageid,ManageName,CoNo,WinState  FROM TmNoDate  where CoNo = '" + Session["CoNo"].ToString() + "' order by tmwindate ";
        DataSet myds = new DataSet();
        ClsDataManage SC = new ClsDataManage(Application["TimeZone"].ToString());
        SC.SetMyConnection = myConnection;
        SC.GetDataSet(this.Page, ref myds, MySql, "V_TmWinManage");

        HtmlTableRow RowDemo;
        HtmlTableCell CellDemo;
        Label MyLabel;
        for (int i = 0; i < myds.Tables["V_TmWinManage"].Rows.Count; ++i)
        {
            RowDemo = new HtmlTableRow();
            DataRow MyRow = myds.Tables["V_TmWinManage"].Rows[i];
            CellDemo = new HtmlTableCell();
            CellDemo.InnerHtml = " <P   align=\"center\">" + MyRow["tmwinno"].ToString() + "</P>";
            RowDemo.Controls.Add(CellDemo);
            //开奖期数
            CellDemo = new HtmlTableCell();
            CellDemo.InnerHtml = " <P   align=\"center\">" + MyRow["tmwinName"].ToString() + "</P>";
            RowDemo.Controls.Add(CellDemo);
            //开奖日期
            CellDemo = new HtmlTableCell();
            // Each time column must parse as a DateTime; an unparsable value throws and stops the
            // whole table.
            CellDemo.InnerHtml = " <P   align=\"center\">" + DateTime.Parse(MyRow["tmwindate"].ToString()).ToString("yy-MM-dd HH:mm:ss") + "</P>";
            RowDemo.Controls.Add(CellDemo);
            //开盘时间
            CellDemo = new HtmlTableCell();
            CellDemo.InnerHtml = " <P   align=\"center\">" + DateTime.Parse(MyRow["tmwinstart"].ToString()).ToString("yy-MM-dd HH:mm:ss") + "</P>";
            RowDemo.Controls.Add(CellDemo);
            //封盘时间
            CellDemo = new HtmlTableCell();
            CellDemo.InnerHtml = " <P   align=\"center\">" + DateTime.Parse(MyRow["tmwinzmend"].ToString()).ToString("yy-MM-dd HH:mm:ss") + "</P>";
            RowDemo.Controls.Add(CellDemo);
            //收盘时间
            CellDemo = new HtmlTableCell();
            CellDemo.InnerHtml = " <P   align=\"center\">" + DateTime.Parse(MyRow["tmwinend"].ToString()).ToString("yy-MM-dd HH:mm:ss") + "</P>";
            RowDemo.Controls.Add(CellDemo);
            //默认管理员
            CellDemo = new HtmlTableCell();
            CellDemo.InnerHtml = " <P   align=\"center\">" + MyRow["ManageName"].ToString() + "</P>";
            RowDemo.Controls.Add(CellDemo);
            //是否开奖
            CellDemo = new HtmlTableCell();
            MyLabel = new Label();
            // The label ID and row ID carry SysId, which is the same key passed to the edit page
            // and to del_WinNoRow.
            MyLabel.ID = "User-" + MyRow["SysId"].ToString();
            // Only "0" shows as not executed. Every other WinState value shows as executed with a
            // red background.
            if (MyRow["WinState"].ToString() == "0")
            {
                MyLabel.Text = "未执行";
            }
            else
            {
                MyLabel.Text = "已执行";
                MyLabel.BackColor = System.Drawing.Color.Red;
            }
            CellDemo.Controls.Add(MyLabel);
            RowDemo.Controls.Add(CellDemo);
            //more
            CellDemo = new HtmlTableCell();
            CellDemo.InnerHtml = " <a onclick ='' " + " href=\"WebAwardDateSetup.aspx?id=" + MyRow["SysId"].ToString() + "\">修改</a>" +
                "  <a href=\"javascript:del_WinNoRow('" + MyRow["SysId"].ToString() + "')\">删除</a>";
            RowDemo.Controls.Add(CellDemo);
           
            RowDemo.Attributes.Add("class", "m_rig");
            RowDemo.Attributes.Add("onmousedown", "light_bar(this,'clk')");
            RowDemo.Attributes.Add("onmouseover", "light_bar(this,'ovr')");
            RowDemo.Attributes.Add("onmouseout", "light_bar(this,'out')");
            RowDemo.ID = "row_" + MyRow["SysId"].ToString();
            MyTbody.Controls.Add(RowDemo);
        }
        // The rows have already been copied into controls, so the dataset is released here.
        myds.Clear();
        myds.Dispose();
    }



    /// <summary>
    /// Normalises the entered draw number, then overwrites the company's TmNoWin settings from the
    /// form in one UPDATE. On success it copies the number, date and name into session. Any
    /// exception closes the connection and is shown as an alert.
    /// </summary>
    protected void ButData_Click(object sender, EventArgs e)
    {
         
            try
            {
                // Non-numeric input throws here, and the general catch below reports it.
                int vEnteredNo = int.Parse(Ttmwinno.Text);
                String vWinNo = "";
                // A number shorter than four digits gets the two-digit current year in front and
                // is zero-padded to three digits. For example, 7 becomes YY007 (25007 when YY is
                // 25). A number such as 1234 is kept as entered.
                if (vEnteredNo.ToString().Length<4)
                {
                    DateTime dtTemp = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString());
                    vWinNo = dtTemp.ToString("yy") + vEnteredNo.ToString("000");
                }
                else
                {
                    vWinNo = vEnteredNo.ToString();
                }
                // Re-parsing drops any leading zero from the year, so "05007" shows as 5007. The
                // UPDATE still uses vWinNo exactly as it was built.
                Ttmwinno.Text = int.Parse(vWinNo).ToString();
                myConnection.Open();
                String tmwinmemo = "";
                tmwinmemo = Ttmwinmemo.Text;
                String tmManageMemo = "";
                tmManageMemo = TtmManageMemo.Text;
                // The initial "1" is always replaced by one of the two branches.
                String ChkAutoextPlayWinValue = "1";
                if (ChkAutoextPlayWin.Checked)
                {
                    ChkAutoextPlayWinValue = "1";
                }
                else
                {
                    ChkAutoextPlayWinValue = "0";
                }
                String ChkAutoextClearZreoValue = "1";
                if (ChkAutoextClearZreo.Checked)
                {
                    ChkAutoextClearZreoValue = "1";
                }
                else
                {
                    ChkAutoextClearZreoValue = "0";
                }
                // UrlWinNoInfo is written only when its box is non-empty; otherwise the stored
                // value is left untouched.
                String UrlWinNoInfoStr = "";
                if (this.TxtUrlWinNoInfo.Value.Trim().Length !=0)
                {
                    UrlWinNoInfoStr = "UrlWinNoInfo=?,";
                }
                
                // OleDb binds ? placeholders by position, not by name. The parameters below must
                // therefore be added in the same order as the placeholders, with UrlWinNoInfo
                // between ManageName and DelayTime. The statement also zeroes all TmZm totals,
                // resets WinState to 0 and stamps ManageDate with the database's Now().
                OleDbCommand myda = new OleDbCommand("update TmNoWin  set tmwinno ='" + vWinNo + "',tmwinName =?" +
                    ",tmwinstart =?" +
                    ",tmwindate =?" +
                    ",tmwinzmend =?" +
                    ",tmwinend =?" +
                    ",tmwinmemo =?,tmManageMemo =?" +
                    ", TmZma =0, TmZmb =0, TmZmc =0, TmZmd =0, TmZme =0, TmZmf =0, TmZm =0, TmZmSum =0, TmZmDa =0, TmZmXa =0, TmZmHeda =0, TmZmSumda =0, TmZmSumxa =0,WinState=0,ManageDate =Now(),Manageid =?,ManageName =?," + UrlWinNoInfoStr + "AutoextPlayWin=" + ChkAutoextPlayWinValue + ",AutoextClearZreo=" + ChkAutoextClearZreoValue + ",DelayTime=? where CoNo = ? ", myConnection);
                myda.Parameters.AddWithValue("@tmwinName", TtmwinName.Text);
                // Each time is sent as the text "date HH:mm" built from the three fields. The
                // database converts it to a datetime.
                myda.Parameters.AddWithValue("@tmwinstart", this.Ttmwinstart.Text + " " + TtmwinstartTH.Value + ":" + TtmwinstartTM.Value);
                myda.Parameters.AddWithValue("@tmwindate", this.Ttmwindate.Text + " " + TtmwindateTH.Value + ":" + TtmwindateTM.Value);
                myda.Parameters.AddWithValue("@tmwinzmend", this.Ttmwinzmend.Text + " " + TtmwinzmendTH.Value + ":" + TtmwinzmendTM.Value);
                myda.Parameters.AddWithValue("@tmwinend", this.Ttmwinend.Text + " " + TtmwinendTH.Value + ":" + TtmwinendTM.Value);
                myda.Parameters.AddWithValue("@tmwinmemo", tmwinmemo);
                myda.Parameters.AddWithValue("@tmManageMemo", tmManageMemo);
                myda.Parameters.AddWithValue("@Manageid", Convert.ToString(Session["AdminId"]));
                myda.Parameters.AddWithValue("@ManageName", Convert.ToString(Session["AdminName"]));
                if (UrlWinNoInfoStr.Length != 0)
                {
                    myda.Parameters.AddWithValue("@UrlWinNoInfo", this.TxtUrlWinNoInfo.Value.Trim());
                }
                myda.Parameters.AddWithValue("@DelayTime", TxtDelayTime.Value);
                myda.Parameters.AddWithValue("@CoNo", Session["CoNo"].ToString());
                // The alert and session update happen only when exactly one row changed. With zero
                // or several rows the method continues silently.
                if (myda.ExecuteNonQuery() == 1)
                {
                    Session["tmwinno"] = Ttmwinno.Text;
                    Session["tmwindate"] = this.Ttmwindate.Text + " " + TtmwindateTH.Value + ":" + TtmwindateTM.Value;
                    Session["tmwinName"] = TtmwinName.Text;
                    Response.Write("<script>alert('下期开奖信息设置完成！')</script>");
                }
                // Page_Load has already ended the response for every other level, so this branch
                // is taken whenever the method gets this far.
                if (Session["AdminLevel"].ToString() == "0")
                {
                    String CoNo = Session["CoNo"].ToString();
                    SystemItemClass MySystemItemClass = new SystemItemClass();
                    // Runs while the connection is still open, before it is closed below.
                    MySystemItemClass.LoginCheck(this.Page,CoNo, "tm", myConnection);
                }
                myConnection.Close();
            }
            catch (OleDbException OleDbErr)
            {
                myConnection.Close();
                Response.Write("<script>alert('提示信息！ " + OleDbErr.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            }
            catch (Exception Err)
            {
                myConnection.Close();
                Response.Write("<script>alert('错误信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            }

    }

    /// <summary>
    /// Updates only the two memo fields for the company. The parameters are added in placeholder
    /// order, and the alert appears only when exactly one row changed.
    /// </summary>
    protected void ButMessage_Click(object sender, EventArgs e)
    {
        try
        {
            myConnection.Open();
            OleDbCommand myda = new OleDbCommand("update TmNoWin  set tmwinmemo =?,tmManageMemo =?  where CoNo = ? ", myConnection);
            myda.Parameters.AddWithValue("@tmwinmemo", Ttmwinmemo.Text);
            myda.Parameters.AddWithValue("@tmManageMemo", TtmManageMemo.Text);
            myda.Parameters.AddWithValue("@CoNo", Session["CoNo"].ToString());
            if (myda.ExecuteNonQuery() == 1)
            {
                Response.Write("<script>alert('信息设置完成！')</script>");
            }
            myConnection.Close();
        }
        catch (OleDbException OleDbErr)
        {
            // The connection is closed on the error path too, because the next request creates a
            // new one.
            myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + OleDbErr.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Err)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
}
