/*
 * Loads one bet record, chosen by the ChipId query string, into edit controls for an administrator
 * and saves the edited fields back to tmWin. Page_Load verifies the manager login and the session
 * flags, sending the browser back if any check fails. On the first request it has ImageShow read
 * the record, and ImageShow calls TypeShow to fill the type list before selecting the record's
 * type. ButData_Click writes the edits and notifies the parent frame. Every query is limited to
 * the session's CoNo.
 */
using System;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Web.UI.WebControls;

public partial class adminZ_MWebLh_admin_EditChip : System.Web.UI.Page
{
    /// <summary>
    /// Created on each request in Page_Load. TypeShow and ImageShow expect it to be open already,
    /// while ButData_Click opens and closes it itself.
    /// </summary>
    private OleDbConnection myConnection;

    protected void Page_Load(object sender, EventArgs e)
    {

        #region 数据库验证
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        SystemItemClass ObjSystem = new SystemItemClass(Application["TimeZone"].ToString());
        ObjSystem.SqlConn = Application["MySqlConn"].ToString();
        if (ObjSystem.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false) { return; }
        if (Session["AdminLevel"].ToString() != "0")
        {
            // Response.End stops the request after the script is written, so a rejected user never
            // reaches the later checks or the loading.
            Response.Write("<script>history.back()</script>"); Response.End();
        }
        // Only the session values "1" or "2" allow editing. A missing value is rejected before
        // ToString is called on it.
        if (Session["EditChip"] == null ||( Session["EditChip"].ToString() != "1" && Session["EditChip"].ToString() != "2"))
        {
            Response.Write("<script>history.back()</script>"); Response.End();
        }
        // A helper account (AdminHelper not "0") is turned back when its ChipList flag is "0".
        if (Session["AdminHelper"].ToString() != "0" && Session["ChipList"].ToString() == "0")
        {
            Response.Write("<script>history.back()</script>"); Response.End();
        }
        #endregion
        TableTit.Text = Request.QueryString["ChipId"].ToString();                             //下注ID 
        // The record is loaded only on the first request, so on a postback the controls keep the
        // values the user posted for ButData_Click to save.
        if (!this.Page.IsPostBack)
        {
            myConnection.Open();
            try
            {
                ImageShow();                                                      //初始化分类列表框  
            }
            finally
            {
                myConnection.Close();
            }
        }
    }
    #region 加载分类列表
    /// <summary>
    /// Fills SelectTm with this class's types in sysid order and stores their values in
    /// TxtItemValue, each followed by a dot. For example, values A and B give "A.B.". For class
    /// "20" only the dots are kept, so two rows give "..".
    /// </summary>
    private void TypeShow(string vTmClassId) //分类
    {
        string sql;
        string TmTypeValue;
        ListItem li;
        string mvalue = vTmClassId;
        OleDbCommand myCommand;
        OleDbDataReader myReader;

        sql = "SELECT   TmTypeId, TmTypeName, TmTypeValue    FROM TmType  WHERE  TmClassId = ? and CoNo=? ORDER BY sysid  ";

        myCommand = new OleDbCommand(sql, myConnection);
        myCommand.Parameters.AddWithValue("?", mvalue);
        myCommand.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
        myReader = myCommand.ExecuteReader();
        TmTypeValue = "";
        SelectTm.Items.Clear();
        while (myReader.Read())
        {
            li = new ListItem();
            li.Text = myReader["TmTypeName"].ToString();
            li.Value = myReader["TmTypeId"].ToString();

            SelectTm.Items.Add(li);
            if (mvalue != "20") { TmTypeValue = TmTypeValue + myReader["TmTypeValue"].ToString() + "."; }
            else { TmTypeValue += "."; }
        }
        myReader.Close();
        TxtItemValue.Value = TmTypeValue;
    }
    #endregion
    #region 显示下注项
    /// <summary>
    /// If more than one row matched, the loop leaves the last row's values in the controls.
    /// </summary>
    private void ImageShow()
    {
        OleDbCommand myCommand;
        string vTmClassId;
        string sql;
     
        OleDbDataReader myReader;
        sql = "SELECT  sysid,  TmTypeId, tmno,tmnoMemo, tmje, TmTypePl,  tmnoValue,UserId ,manageover,TmClassId   FROM v_tmWin  WHERE Sysid = ? and CoNo=? ORDER BY sysid DESC ";
        myCommand = new OleDbCommand(sql, myConnection);
        myCommand.Parameters.AddWithValue("?", Convert.ToString(Request.QueryString["ChipId"]));
        myCommand.Parameters.AddWithValue("?", Convert.ToString(Session["CoNo"]));
        vTmClassId = "";
        string mTmTypeId;
        mTmTypeId = "";
        myReader = myCommand.ExecuteReader();
        while (myReader.Read())
        {
            DLParentAdminId.Text = myReader["UserId"].ToString();
            TxttmnoMemo.Text = myReader["tmnoMemo"].ToString();
            TxttmnoValue.Text = myReader["tmnoValue"].ToString();

            Txttmwinje.Text = myReader["tmje"].ToString();
            TxttmplValue.Text = myReader["TmTypePl"].ToString();

            mTmTypeId = myReader["TmTypeId"].ToString();
            vTmClassId = myReader["TmClassId"].ToString();
        }
        myReader.Close();
        // An empty class id means no row matched, or its class was empty. The save button is then
        // hidden and the type list is left unfilled.
        if (vTmClassId == "")
        {
            ButData.Visible = false;
            Response.Write("<script>alert('無註單號!');</script>"); return;
        }
        TypeShow(vTmClassId);
        // This is set after TypeShow so the list already holds the option to select.
        SelectTm.Value = mTmTypeId;
    }
    #endregion
    protected void ButData_Click(object sender, EventArgs e)     
    {

        try
        {
            myConnection.Open();
          
            OleDbCommand cmd = null;
            string SqlText ="";

            // OleDb parameters are positional, so the AddWithValue calls below must keep the order
            // of the ? marks. Every save also sets ChipEdit to 2.
            SqlText = "Update tmWin set   " +
                      " TmTypeId = ?" +
                ", tmnoMemo = ?" +
                ", tmje = ?" +
                " ,  TmTypePl = ?" +
                " , tmnoValue = ?" +
                " ,ChipEdit = 2" +
                "  WHERE Sysid = ?" +
                " and CoNo=?";
            cmd = new OleDbCommand(SqlText, myConnection);
            cmd.Parameters.AddWithValue("?", Convert.ToString(SelectTm.Value));
            cmd.Parameters.AddWithValue("?", TxttmnoMemo.Text);
            cmd.Parameters.AddWithValue("?", Txttmwinje.Text);
            cmd.Parameters.AddWithValue("?", TxttmplValue.Text);
            cmd.Parameters.AddWithValue("?", TxttmnoValue.Text);
            cmd.Parameters.AddWithValue("?", Request.QueryString["ChipId"].ToString());
            cmd.Parameters.AddWithValue("?", Session["CoNo"].ToString());
            // The parent frame is notified only when exactly one row changed.
            if (cmd.ExecuteNonQuery() == 1)
                 {
                     Response.Write("<script>this.parent.EChipOver();</script>");
                 } 
            myConnection.Close();
        }
        catch (OleDbException eOleDb)
        {
            myConnection.Close();
            // Quotes and line breaks become spaces so the message cannot end the JavaScript string
            // early.
            Response.Write("<script>alert('提示信息！ " + eOleDb.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception err)
        {
            myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

}
