/*
 * Serves a plain-text batch of up to 300 v_tmWin records to a signed-in admin session. Page_Load
 * checks session flags, opens an OLE DB connection from the application's connection string and
 * calls ImageShow. ImageShow queries the rows above the requested Sysid and adds one line per row
 * to mChipArr. Page_Load then joins those lines with a row separator behind a "GetMessage="
 * prefix. ImageShow reads the class_id, CoNo and tmwinno session values that sLogin and tmwinno
 * store, so those have to be set beforehand.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;


public partial class adminZ_MWebLh_ztoday_chip_Download_Data : Page, IRequiresSessionState
{
    /// <summary>
    /// Shared by ImageShow, sLogin and tmwinno, which all expect Page_Load to have opened it
    /// already.
    /// </summary>
    private OleDbConnection myConnection;
    public string[] mChipStr;
    /// <summary>
    /// Receives one column-separated line per row from ImageShow, which Page_Load then joins; a new
    /// page object per request means it starts empty each time.
    /// </summary>
    public ArrayList mChipArr = new ArrayList();
    /// <summary>
    /// Holds the latest error or login-failure text: the catch blocks write it out, and sLogin sets
    /// it when a login is rejected.
    /// </summary>
    private string mMessagebox = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        string vRowSplit = "";
        try
        {
            // Built before the session checks so both catch blocks can use the same row separator
            // if anything below throws.
            vRowSplit = Encoding.ASCII.GetString(new byte[] { 10, 13 });
            // Without an admin session the response stays empty; if ChipList is missing, ToString
            // throws and the generic catch sends an error reply instead.
            if (Session["AdminId"] == null) return;
            if (Session["ChipList"].ToString() == "0") return;

            string vSysid = "0";
            // A missing Sysid defaults to "0", so the first call returns the lowest sysids above
            // zero.
            if (Request.Params["Sysid"] != null)
            { vSysid = Request.Params["Sysid"].ToString(); }

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            myConnection.Open();
            ImageShow(vSysid);
            // ToArray(typeof(string)) works because ImageShow only adds strings; with zero rows
            // the reply is just "GetMessage=".
            string vgetChip = string.Join(vRowSplit, (string[])mChipArr.ToArray(typeof(string)));
            Response.Write("GetMessage=" + vgetChip);
            myConnection.Close();
        }
        catch (OleDbException Ex)
        {
            // The connection is null when the failure happened before it was created, hence the
            // check.
            if (myConnection != null) myConnection.Close();
            // Single quotes in the message become spaces, and the reply starts with Error-info
            // plus the row separator instead of GetMessage=.
            mMessagebox = "提示信息！" + Ex.Message.ToString().Replace("'", " ");
            Response.Write("Error-info" + vRowSplit + mMessagebox);
        }
        catch (Exception Ex)
        {
            if (myConnection != null) myConnection.Close();
            mMessagebox = "提示信息！" + Ex.Message.ToString().Replace("'", " ");
            Response.Write("Error-info" + vRowSplit + mMessagebox);
        }
    }


    /// <summary>
    /// Returns at most 300 rows, only those with sysid above vSysid, in ascending sysid order, so
    /// the final sysid of one batch can be sent as the next Sysid to continue; Sysid=500 yields
    /// sysids 501 and up. Rows with ManageDelete or manageover other than 0 are excluded.
    /// </summary>
    private string ImageShow(string vSysid)
    {
        string vSqlx = "and Sysid > ?";

        OleDbDataAdapter myCommand = new OleDbDataAdapter(" SELECT  top 300 sysid, tmDateNo, TmTypeId, TmTypeName,  tmno,tmnoMemo, tmje, TmTypePl, TmTypeFs, UserId,UserName, userDate,CoNo,TmClassId ,TmClassName,IpAddress,tmnouser,UserLevel, RateMoney,PercentNumD,PercentNumC,PercentNumB,PercentNumA, AdminIdB,AdminnameB,AdminIdC,AdminnameC,AdminId,Adminname,TmTypeFsA, TmTypeFsC, TmTypeFsB   FROM v_tmWin  WHERE ManageDelete =0 and manageover = 0  and CoNo=? and class_id like ? and tmDateNo =? " + vSqlx + " ORDER BY sysid  ", myConnection);
        // OLE DB binds ? placeholders by position, not by name, so these four calls must stay in
        // the same order as CoNo, class_id, tmDateNo and Sysid in the SQL.
        myCommand.SelectCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
        // The appended % makes class_id a prefix match, so a session class_id of "A1" also selects
        // "A15".
        myCommand.SelectCommand.Parameters.AddWithValue("@ClassId", Session["class_id"].ToString() + "%");
        myCommand.SelectCommand.Parameters.AddWithValue("@TmDateNo", Session["tmwinno"].ToString());
        myCommand.SelectCommand.Parameters.AddWithValue("@Sysid", vSysid);
        DataSet MyDataSet = new DataSet();
        myCommand.Fill(MyDataSet, "tmWin");

        string vTmMessage = "";
        string vRowSplit = Encoding.ASCII.GetString(new byte[] { 10, 13 });
        // Placed between the fields of one row; Page_Load supplies the row separator when joining.
        string vColSplit = Encoding.ASCII.GetString(new byte[] { 9 });
        for (int I = 0; I < MyDataSet.Tables["tmWin"].Rows.Count; I++)
        {
            DataRow myRs = MyDataSet.Tables["tmWin"].Rows[I];
            // Fields go out in a fixed order, with sysid both first and last. Decimals lose
            // trailing zeros: TmTypePl 1.9850 with 0.### gives "1.985", a fee of 12.50 with 0.##
            // gives "12.5", and a PercentNum of 30.0 with 0.# gives "30". userDate keeps only its
            // time. A null or non-numeric value in a parsed column makes Parse throw, and the
            // whole request ends in Page_Load's error reply.
            string vChipRow = myRs["sysid"].ToString() +
                vColSplit + myRs["tmDateNo"].ToString() +
                vColSplit + myRs["TmTypeId"].ToString() +
                vColSplit + myRs["TmTypeName"].ToString() +
                vColSplit + myRs["tmno"].ToString() +
                vColSplit + myRs["tmnoMemo"].ToString() +
                vColSplit + myRs["tmje"].ToString() +
                vColSplit + decimal.Parse(myRs["TmTypePl"].ToString()).ToString("0.###") +
                vColSplit + decimal.Parse(myRs["TmTypeFs"].ToString()).ToString("0.##") +
                vColSplit + myRs["UserId"].ToString() +
                vColSplit + myRs["userName"].ToString() +
                vColSplit + DateTime.Parse(myRs["userDate"].ToString()).ToString("HH:mm:ss") +
                vColSplit + myRs["Cono"].ToString() +
                vColSplit + myRs["TmClassId"].ToString() +
                vColSplit + myRs["TmClassName"].ToString() +
                vColSplit + myRs["IpAddress"].ToString() +
                vColSplit + myRs["tmnouser"].ToString() +
                vColSplit + myRs["UserLevel"].ToString() +
                vColSplit + myRs["RateMoney"].ToString() +
                vColSplit + decimal.Parse(myRs["PercentNumD"].ToString()).ToString("0.#") +
                vColSplit + decimal.Parse(myRs["PercentNumC"].ToString()).ToString("0.#") +
                vColSplit + decimal.Parse(myRs["PercentNumB"].ToString()).ToString("0.#") +
                vColSplit + decimal.Parse(myRs["PercentNumA"].ToString()).ToString("0.#") +
                vColSplit + myRs["AdminIdB"].ToString() +
                vColSplit + myRs["AdminnameB"].ToString() +
                vColSplit + decimal.Parse(myRs["TmTypeFsA"].ToString()).ToString("0.##") +
                vColSplit + myRs["AdminIdC"].ToString() +
                vColSplit + myRs["AdminnameC"].ToString() +
                vColSplit + decimal.Parse(myRs["TmTypeFsB"].ToString()).ToString("0.##") +
                vColSplit + myRs["AdminId"].ToString() +
                vColSplit + myRs["Adminname"].ToString() +
                vColSplit + decimal.Parse(myRs["TmTypeFsC"].ToString()).ToString("0.##") +
                vColSplit + myRs["sysid"].ToString();
            mChipArr.Add(vChipRow);
        }
        vTmMessage = HttpUtility.UrlEncodeUnicode(vTmMessage);
        // By now every row has been copied into mChipArr as a string, so the DataSet can be
        // released.
        MyDataSet.Clear();
        MyDataSet.Dispose();
        return vTmMessage;
    }


    /// <summary>
    /// Looks up an AdminLevel 0 account by id and password. On success it copies class_id, AdminId,
    /// name and CoNo into the session and calls tmwinno. It returns false with mMessagebox set when
    /// no row matches, when unpass is "1", or when the returned AdminId differs.
    /// </summary>
    private bool sLogin(string vUsername, string vUserPassword)
    {
        OleDbDataAdapter myCommand = new OleDbDataAdapter("select class_id, AdminId, Adminname, pwd,CoNo, flag,  xynd,xyndyy, PercentNum,unpass, AdminLevel, AdminHelper FROM v_ManageAdmin_login where AdminLevel = 0 AND AdminId = ? and pwd = ?", myConnection);
        myCommand.SelectCommand.Parameters.AddWithValue("@AdminId", vUsername ?? "");
        myCommand.SelectCommand.Parameters.AddWithValue("@Pwd", vUserPassword ?? "");
        DataSet MyDataSet = new DataSet();
        myCommand.Fill(MyDataSet, "ManageAdmin");

        DataView MyDataView = MyDataSet.Tables["ManageAdmin"].DefaultView;
        if (MyDataSet.Tables["ManageAdmin"].Rows.Count == 0)
        {
            mMessagebox = "错误信息！用户名或密码错误!  ";
            return false;
        }

        DataRow myRs = MyDataSet.Tables["ManageAdmin"].Rows[0];
        // This C# comparison is exact and case-sensitive, so a row whose AdminId differs from
        // vUsername only in case or padding is rejected even though the query returned it.
        if (myRs["AdminId"].ToString() == vUsername)
        {
            if ("1" == myRs["unpass"].ToString())
            {
                mMessagebox = "错误信息！用户帐号冻结，不能提交  ";
                return false;
            }

            // Trimmed because ImageShow appends % to it for a LIKE prefix, where trailing spaces
            // would change what matches.
            Session["class_id"] = myRs["class_id"].ToString().Trim();
            Session["Manager"] = vUsername;
            Session["AdminId"] = myRs["AdminId"].ToString();
            Session["AdminName"] = myRs["Adminname"].ToString();
            Session["CoNo"] = myRs["CoNo"].ToString();
            // Runs after CoNo is stored, because tmwinno filters TmNoWin by Session["CoNo"].
            tmwinno();
            return true;

        }
        else
        {
            mMessagebox = "错误信息！用户名或密码错误，不能提交  ";

            return false;
        }
    }


    /// <summary>
    /// Reads only the first TmNoWin row for the session's CoNo; with no row, the tmwinno, tmwindate
    /// and TmMessage session values keep whatever they held before. ImageShow's tmDateNo filter
    /// uses the stored tmwinno.
    /// </summary>
    private void tmwinno()
    {
        OleDbCommand myCommand = new OleDbCommand("SELECT SysId, tmwinno, tmwindate,  tmwinName, tmwinmemo, tmwinstart, tmwinend, CoNo FROM TmNoWin where CoNo = ?", myConnection);
        myCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(Session["CoNo"]));
        OleDbDataReader myReader;
        myReader = myCommand.ExecuteReader();
        if (myReader.Read())
        {
            Session["tmwinno"] = myReader["tmwinno"].ToString();
            Session["tmwindate"] = myReader["tmwindate"].ToString();
            Session["TmMessage"] = myReader["tmwinmemo"].ToString();

        }
        // Closing the reader frees the shared connection for later commands.
        myReader.Close();
    }



}
