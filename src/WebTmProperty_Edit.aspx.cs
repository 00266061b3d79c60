/*
 * Admin page that loads and saves which of the numbers 1 to 49 belong to each of twelve signs
 * (boxes TDsx1 to TDsx12) and each of five element groups (boxes TDsx32 to TDsx36), each kept as a
 * dot-separated list. On a first load, Page_Load checks session and application flags, then
 * TmPropertyshow fills the boxes from tmCombo rows. ButData_Click writes each sign list back to
 * tmCombo, to the per-number tmproperty rows and to tmTypeSys and tmType, then rebuilds six
 * summary lists from the numbers' attributes. ButDataWX_Click does the same for the element lists
 * through the WX column. Both handlers reuse the connection object built in Page_Load and do all
 * their writes in one transaction.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
public class adminZ_MWebLh_WebTmProperty_Edit : System.Web.UI.Page
{

    /// <summary>
    /// mtmproperty is rebuilt on each save click as a table with one row per attribute and one
    /// column per sign or element. myConnection is created in Page_Load and reopened by the click
    /// handlers, so it relies on Page_Load running earlier in the same request. myTrans is a field
    /// so the catch blocks can roll it back.
    /// </summary>
    private string[,] mtmproperty; private OleDbConnection myConnection; private OleDbTransaction myTrans;

    protected Label TableTit;
    /// <summary>
    /// FindControl looks each TDsx box up by its number, so TDsx1 to TDsx12 must match tmCombo Tmid
    /// values 1 to 12, and TDsx32 to TDsx36 must match Tmid values 32 to 36.
    /// </summary>
    protected TextBox TDsx1;
    protected TextBox TDsx7;
    protected TextBox TDsx2;
    protected TextBox TDsx8;
    protected TextBox TDsx3;
    protected TextBox TDsx9;
    protected TextBox TDsx4;
    protected TextBox TDsx10;
    protected TextBox TDsx5;
    protected TextBox TDsx11;
    protected TextBox TDsx6;
    protected TextBox TDsx12;
    protected Button ButData;
    protected TextBox TDsx32;
    protected TextBox TDsx33;
    protected TextBox TDsx34;
    protected TextBox TDsx35;
    protected TextBox TDsx36;
    protected Button ButDataWX;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, System.EventArgs e)                            //窗口装载页面触发的装在事件
    {
        string MyPowerCode; string MyA;  
        int MyMainMenuId = 0;                                    //权限认证码，管理员Session["AdminId"]与标志A
        try
        {
            // Each failed check writes a script that sends the browser back, and returns before
            // the connection is created. The checks run in order, so a null AdminId stops the load
            // before the other session values are read.
            if (Session["AdminId"] == null)
            { Response.Write("<script>history.back()</script>"); return; }
            if (Application["ExclusiveModeUse"].ToString() != "1")
            {  //判断系统是否在独占模式下使用中
                Response.Write("<script>history.back()</script>"); return;
            }
            if (Session["AdminLevel"].ToString() != "0")
            { Response.Write("<script>history.back()</script>"); return; }           //判断是否为超级管理员
            if (Session["AdminHelper"].ToString() != "0")
            { Response.Write("<script>history.back()</script>"); return; }           //判断是否为副超级管理员

            // The connection is opened on every request, postbacks included, and closed below.
            // Click handlers that run after Page_Load open this same object again.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            myConnection.Open();
            if (!this.Page.IsPostBack)
            {
                MyA = "";
                MyPowerCode = Session["CoNo"].ToString();
                SystemItemClass myitemclass = new SystemItemClass();
                { short shorttemp = myitemclass.LoginCodeCheck(this.Page, MyPowerCode, "tm", ref MyMainMenuId, ref MyA, myConnection); if (shorttemp != 1 && shorttemp != 2) { ButData.Visible = false; ButData.Enabled = false; ButDataWX.Visible = false; ButDataWX.Enabled = false; } else { TmPropertyshow("tmproperty"); TmPropertyshow("wx"); } }
            }
            myConnection.Close();
        }
        catch (OleDbException Err)
        {
            // Closed here because the exception can arrive after Open and before the Close above.
            myConnection.Close();
            // Single quotes and line breaks in the message are replaced so they cannot end the
            // JavaScript string literal early.
            Response.Write("<script>alert('提示信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Err)
        {
            Response.Write("<script>alert('错误信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    private void TmPropertyshow(string vtmClassId)  //显示
    {
        // The caption parameter selects the group: the tmproperty rows feed the sign boxes and the
        // wx rows feed the element boxes.
        string mySQL = "SELECT Tmid, TmCombo, TmNo, TmCaption  FROM tmCombo WHERE TmCaption  = ? ORDER By Tmid ";
        try
        {
            OleDbCommand myOleDbCommand = new OleDbCommand(mySQL, myConnection);  // OleDbCommand to execute the query
            myOleDbCommand.Parameters.AddWithValue("@TmCaption", vtmClassId);
            OleDbDataReader myOleDbDataReader = myOleDbCommand.ExecuteReader();   // Execute the query
            while (myOleDbDataReader.Read())
            {
                // Each row's Tmid picks the box TDsx plus Tmid, so Tmid 7 puts that row's TmNo
                // into TDsx7. If no box has that Tmid, FindControl returns null and the assignment
                // throws, so the general catch shows an alert and later rows are not shown.
                TextBox texttemp = (TextBox)this.FindControl("TDsx" + myOleDbDataReader["Tmid"].ToString()); { texttemp.Text = myOleDbDataReader["TmNo"].ToString(); }
            }
            myOleDbDataReader.Close();
        }
        catch (OleDbException Err)
        {
            Response.Write("<script>alert('提示信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Err)
        {
            Response.Write("<script>alert('错误信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }

    protected void ButData_Click(object sender, System.EventArgs e)                       //基本资料内容修改
    {
        try
        {
            // Demo mode stops the save before any table is touched.
            if (Application["SystemDemoMode"].ToString() == "1") { Response.Write("<script>alert('系统为演示！\\r用户基本信息不充许修改！')</script>"); return; }
            // The rows hold the caption, the qx/hx group, the jq/ys group, the td_t/td_d group and
            // the tmproperty code. Column i is the sign whose numbers sit in box TDsx(i+1), so the
            // column order below must match the box order.
            mtmproperty = new string[5, 12];
            int i = 0;

            mtmproperty[0, i] = "鼠";       //ismtproperty  //qx hx  //ysjq      // td_t  td_d   //sx
            mtmproperty[1, i] = "qx";
            mtmproperty[2, i] = "ys";
            mtmproperty[3, i] = "td_d";
            mtmproperty[4, i] = "x-su";
            i = i + 1;
            mtmproperty[0, i] = "牛";
            mtmproperty[1, i] = "qx";
            mtmproperty[2, i] = "jq";
            mtmproperty[3, i] = "td_t";
            mtmproperty[4, i] = "x-niu";
            i = i + 1;
            mtmproperty[0, i] = "虎";
            mtmproperty[1, i] = "qx";
            mtmproperty[2, i] = "ys";
            mtmproperty[3, i] = "td_d";
            mtmproperty[4, i] = "x-hu";
            i = i + 1;
            mtmproperty[0, i] = "兔";
            mtmproperty[1, i] = "qx";
            mtmproperty[2, i] = "ys";
            mtmproperty[3, i] = "td_t";
            mtmproperty[4, i] = "x-tu";
            i = i + 1;
            mtmproperty[0, i] = "龙";
            mtmproperty[1, i] = "qx";
            mtmproperty[2, i] = "ys";
            mtmproperty[3, i] = "td_t";
            mtmproperty[4, i] = "x-long";
            i = i + 1;
            mtmproperty[0, i] = "蛇";
            mtmproperty[1, i] = "qx";
            mtmproperty[2, i] = "ys";
            mtmproperty[3, i] = "td_d";
            mtmproperty[4, i] = "x-se";
            i = i + 1;
            mtmproperty[0, i] = "马";
            mtmproperty[1, i] = "hx";
            mtmproperty[2, i] = "jq";
            mtmproperty[3, i] = "td_t";
            mtmproperty[4, i] = "x-ma";
            i = i + 1;
            mtmproperty[0, i] = "羊";
            mtmproperty[1, i] = "hx";
            mtmproperty[2, i] = "jq";
            mtmproperty[3, i] = "td_d";
            mtmproperty[4, i] = "x-yang";
            i = i + 1;
            mtmproperty[0, i] = "猴";
            mtmproperty[1, i] = "hx";
            mtmproperty[2, i] = "ys";
            mtmproperty[3, i] = "td_t";
            mtmproperty[4, i] = "x-huo";
            i = i + 1;
            mtmproperty[0, i] = "鸡";
            mtmproperty[1, i] = "hx";
            mtmproperty[2, i] = "jq";
            mtmproperty[3, i] = "td_d";
            mtmproperty[4, i] = "x-ji";
            i = i + 1;
            mtmproperty[0, i] = "狗";
            mtmproperty[1, i] = "hx";
            mtmproperty[2, i] = "jq";
            mtmproperty[3, i] = "td_d";
            mtmproperty[4, i] = "x-guo";
            i = i + 1;
            mtmproperty[0, i] = "猪";
            mtmproperty[1, i] = "hx";
            mtmproperty[2, i] = "jq";
            mtmproperty[3, i] = "td_t";
            mtmproperty[4, i] = "x-zu";
            i = i + 1;
            // Every update below joins myTrans, so the early-return path and both catch blocks can
            // undo every row this click changed.
            myConnection.Open();
            myTrans = myConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
            OleDbCommand myOleDbCommand = null;
            string vSql = ""; //判断前后个数，文字，家禽野生，天、地
            // For number n, vNumberProperty column n-1 holds the five attributes of the sign that
            // listed it. A column no sign listed stays null.
            string[,] vNumberProperty = new string[5, 49]; string vqx = ""; string vhx = ""; string vjq = ""; string vys = ""; string vtd_t = ""; string vtd_d = "";
            for (int ii = 0; ii < 12; ii++) //更新combo选项
            {

                TextBox textboxtemp = (TextBox)this.FindControl("TDsx" + (ii + 1).ToString());
                // Splitting on '.' turns "01.13.25." into "01", "13", "25" and an empty last
                // piece, which the check below skips. The box text itself is stored unchanged in
                // tmCombo.
                string[] vNumbers = textboxtemp.Text.Split('.'); { vSql = "update  tmCombo  set TmNo = ?   where TmCaption = 'tmproperty' and Tmid = " + (ii + 1).ToString() + ""; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Parameters.AddWithValue("@TmNo", textboxtemp.Text); myOleDbCommand.Transaction = myTrans; }
                // Exactly one combo row must change; zero or several rolls back everything done so
                // far and stops the save. After its numbers are handled, the same text is copied
                // into tmTypeSys and tmType rows captioned 'yx' or 'sx12' plus ii+1, so ii 0 gives
                // 'yx1' or 'sx121'.
                if (myOleDbCommand.ExecuteNonQuery() == 1) //更新combo选项成功，看是否有属相成功
                {
                    foreach (string vNo in vNumbers)
                    {
                        if (vNo != "")
                        {
                            // Number n is stored at index n-1, so only 1 to 49 fit. A non-numeric
                            // piece makes int.Parse throw FormatException, and a number outside 1
                            // to 49 throws IndexOutOfRangeException; both roll the save back in the general catch.
                            // If a number appears under two signs, the later sign overwrites it
                            // here and in its tmproperty row.
                            vNumberProperty[0, int.Parse(vNo) - 1] = mtmproperty[0, ii];
                            vNumberProperty[1, int.Parse(vNo) - 1] = mtmproperty[1, ii];
                            vNumberProperty[2, int.Parse(vNo) - 1] = mtmproperty[2, ii];
                            vNumberProperty[3, int.Parse(vNo) - 1] = mtmproperty[3, ii];
                            vNumberProperty[4, int.Parse(vNo) - 1] = mtmproperty[4, ii];

                            // The number is written with two digits to match the Tmid keys, so 5
                            // becomes '05'. tmpropertyid records the sign position ii+1. The
                            // affected row count is not checked, so a number with no tmproperty
                            // row is passed over without error.
                            vSql = "update  tmproperty   set tmproperty = '" + mtmproperty[4, ii] + "' , tmpropertyCaption = '" + mtmproperty[0, ii] + "' , tmpropertyType = '" + mtmproperty[2, ii] + "' , TmTianDi = '" + mtmproperty[3, ii] + "' , TmQianHou = '" + mtmproperty[1, ii] + "' , tmpropertyid = '" + (ii + 1).ToString()
                                + "'  where cono = '123' and Tmid = '" + int.Parse(vNo).ToString("00") + "'";
                            myOleDbCommand = new OleDbCommand(vSql, myConnection);
                            myOleDbCommand.Transaction = myTrans;
                            myOleDbCommand.ExecuteNonQuery();
                        }
                    }
                    { vSql = "update  tmTypeSys  set tmTypeValue = ?   where cono = '123' and (tmTypeCaption = 'yx" + (ii + 1).ToString() + "' or tmTypeCaption = 'sx12" + (ii + 1).ToString() + "') "; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Parameters.AddWithValue("@tmTypeValue", textboxtemp.Text); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery(); }
                    { vSql = "update  tmType  set tmTypeValue = ?   where (tmTypeCaption = 'yx" + (ii + 1).ToString() + "' or tmTypeCaption = 'sx12" + (ii + 1).ToString() + "') "; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Parameters.AddWithValue("@tmTypeValue", textboxtemp.Text); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery(); }
                }//更新combo选项成功，看是否有属相成功
                else { myTrans.Rollback(); myConnection.Close(); Response.Write("<script>alert('错误！')</script>"); return; }

            }
            //更新非十二属相的			


            vqx = ""; vhx = "";
            // Builds six dot-terminated two-digit lists from vNumberProperty. Each test has only
            // an if and an else, so a number no sign listed has null attributes and falls into hx,
            // ys and td_d. For example, if only 01 is listed, under a qx sign, then vqx is "01."
            // and vhx runs "02.03." up to "49.".
            for (int num = 0; num < 49; num++)
            {
                if (vNumberProperty[1, num] == "qx") { vqx = vqx + (num + 1).ToString("00") + "."; }
                else { vhx = vhx + (num + 1).ToString("00") + "."; } if (vNumberProperty[2, num] == "jq") { vjq = vjq + (num + 1).ToString("00") + "."; }
                else { vys = vys + (num + 1).ToString("00") + "."; } if (vNumberProperty[3, num] == "td_t") { vtd_t = vtd_t + (num + 1).ToString("00") + "."; }
                else { vtd_d = vtd_d + (num + 1).ToString("00") + "."; }
            }
            // The six summary rows are written inside the same transaction, so they commit or roll
            // back together with the per-sign updates.
            vSql = "update  tmCombo  set TmNo ='" + vjq + "'   where TmCaption = 'tmpropertytype' and Tmid =  13"; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery();
            vSql = "update  tmCombo  set TmNo ='" + vys + "'   where TmCaption = 'tmpropertytype' and Tmid =  14"; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery();

            vSql = "update  tmCombo  set TmNo ='" + vqx + "'   where TmCaption = 'TmQianHou' and Tmid =  15"; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery();
            vSql = "update  tmCombo  set TmNo ='" + vhx + "'   where TmCaption = 'TmQianHou' and Tmid =  16"; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery();

            vSql = "update  tmCombo   set TmNo ='" + vtd_t + "'   where TmCaption = 'tmproperty_td' and Tmid =  37"; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery();
            vSql = "update  tmCombo   set TmNo ='" + vtd_d + "'   where TmCaption = 'tmproperty_td' and Tmid =  38"; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery();

            // The commit comes only after every statement has run; any exception before this point
            // is rolled back in a catch.
            myTrans.Commit();
            myConnection.Close();
            Response.Write("<script>alert('修改完成！')</script>");
        }
        catch (OleDbException Err)
        {
            // myTrans is null here only if the error came before BeginTransaction, for example
            // from Open.
            if (myTrans != null) myTrans.Rollback(); myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Err)
        {
            myTrans.Rollback(); myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }


    protected void TDsx12_TextChanged(object sender, System.EventArgs e)
    {

    }
    /// <summary>
    /// Saves the five element lists the same way ButData_Click saves the sign lists, except that
    /// each listed number only has its WX column set.
    /// </summary>
    protected void ButDataWX_Click(object sender, System.EventArgs e)                     //基本资料内容修改
    {
        try
        {
            if (Application["SystemDemoMode"].ToString() == "1") { Response.Write("<script>alert('系统为演示！\\r用户基本信息不充许修改！')</script>"); return; }
            // Same layout as the sign table, with three rows: the caption twice, then the WX code.
            // Column ii is the element whose numbers sit in box TDsx(ii+32).
            mtmproperty = new string[3, 5];
            int i = 0;

            mtmproperty[0, i] = "金";       
            mtmproperty[1, i] = "金";
            mtmproperty[2, i] = "wx_j";
            i = i + 1;
            mtmproperty[0, i] = "木";
            mtmproperty[1, i] = "木";
            mtmproperty[2, i] = "wx_m";
            i = i + 1;
            mtmproperty[0, i] = "水";
            mtmproperty[1, i] = "水";
            mtmproperty[2, i] = "wx_s";
            i = i + 1;
            mtmproperty[0, i] = "火";
            mtmproperty[1, i] = "火";
            mtmproperty[2, i] = "wx_h";
            i = i + 1;
            mtmproperty[0, i] = "土";
            mtmproperty[1, i] = "土";
            mtmproperty[2, i] = "wx_t";
            i = i + 1;
            myConnection.Open();
            myTrans = myConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
            OleDbCommand myOleDbCommand = null;
            string vSql = "";
            string[,] vNumberProperty = new string[3, 49]; 
            for (int ii = 0; ii < 5; ii++) //更新combo选项
            {

                // The box and the combo Tmid both use ii+32, so ii 0 reads TDsx32 and updates the
                // WX row with Tmid 32.
                TextBox textboxtemp = (TextBox)this.FindControl("TDsx" + (ii + 32).ToString());
                string[] vNumbers = textboxtemp.Text.Split('.'); { vSql = "update  tmCombo  set TmNo = ?   where TmCaption = 'WX' and Tmid = " + (ii + 32).ToString() + ""; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Parameters.AddWithValue("@TmNo", textboxtemp.Text); myOleDbCommand.Transaction = myTrans; }
                // As with the signs, exactly one combo row must change or the whole save is rolled
                // back. After that, the text is copied to the tmTypeSys and tmType rows with
                // tmClassId '36' and captions 'wx1' to 'wx5'.
                if (myOleDbCommand.ExecuteNonQuery() == 1) //更新combo选项成功，看是否有属相成功
                {
                    foreach (string vNo in vNumbers)
                    {
                        if (vNo != "")
                        {
                            // Parsing works as in the sign save: each piece must be a whole number
                            // from 1 to 49, or the exception rolls back the save in the general
                            // catch.
                            vNumberProperty[0, int.Parse(vNo) - 1] = mtmproperty[0, ii];
                            vNumberProperty[1, int.Parse(vNo) - 1] = mtmproperty[1, ii];
                            vNumberProperty[2, int.Parse(vNo) - 1] = mtmproperty[2, ii];


                            // Only the WX column changes, so the sign attributes written by
                            // ButData_Click stay as they are. A number listed under two elements
                            // ends up with the later element's code.
                            vSql = "update  tmproperty  set WX = '" + mtmproperty[2, ii] + "'   where cono = '123' and Tmid = '" + int.Parse(vNo).ToString("00") + "'";
                            myOleDbCommand = new OleDbCommand(vSql, myConnection);
                            myOleDbCommand.Transaction = myTrans;
                            myOleDbCommand.ExecuteNonQuery();
                        }
                    }
                    { vSql = "update  tmTypeSys  set tmTypeValue = ?   where cono = '123' and (tmClassId = '36' and tmTypeCaption = 'wx" + (ii + 1).ToString() + "') "; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Parameters.AddWithValue("@tmTypeValue", textboxtemp.Text); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery(); }
                    { vSql = "update  tmType  set tmTypeValue = ?   where (tmClassId = '36' and tmTypeCaption = 'wx" + (ii + 1).ToString() + "') "; myOleDbCommand = new OleDbCommand(vSql, myConnection); myOleDbCommand.Parameters.AddWithValue("@tmTypeValue", textboxtemp.Text); myOleDbCommand.Transaction = myTrans; myOleDbCommand.ExecuteNonQuery(); }
                }//更新combo选项成功，看是否有属相成功
                else { myTrans.Rollback(); myConnection.Close(); Response.Write("<script>alert('错误！')</script>"); return; }

            }


            // No summary lists are rebuilt here. The commit covers only the combo, tmproperty and
            // type-table updates.
            myTrans.Commit();
            myConnection.Close();
            Response.Write("<script>alert('修改完成！')</script>");
        }
        catch (OleDbException Err)
        {
            if (myTrans != null) myTrans.Rollback(); myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Err)
        {
            myTrans.Rollback(); myConnection.Close();
            Response.Write("<script>alert('错误信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
}
