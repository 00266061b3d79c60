using System;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>The manager's sign-in: checks it on each page and loads the period into the session.</summary>
public class SystemItemClass
{
    private readonly string mTimeZone;

    /// <summary>The connection string of the database, for Manage_Login_Verification.</summary>
    public string SqlConn = "";

    public SystemItemClass()
    {
    }

    public SystemItemClass(string vTimeZone)
    {
        mTimeZone = vTimeZone;
    }

    /// <summary>
    /// True when a manager is signed in and still stands, not frozen, in v_ManageAdmin_login;
    /// else sends the browser to vLogoutUrl and returns false.
    /// </summary>
    public bool Manage_Login_Verification(Page vPage, string vLogoutUrl)
    {
        bool vOk = false;
        if (vPage.Session["AdminId"] != null)
        {
            OleDbConnection myConnection = new OleDbConnection(SqlConn);
            myConnection.Open();
            OleDbCommand myCommand = new OleDbCommand("SELECT unpass FROM v_ManageAdmin_login WHERE AdminId = ? and CoNo = ?", myConnection);
            myCommand.Parameters.AddWithValue("@AdminId", vPage.Session["AdminId"].ToString());
            myCommand.Parameters.AddWithValue("@CoNo", Convert.ToString(vPage.Session["CoNo"]));
            object vUnpass = myCommand.ExecuteScalar();
            myConnection.Close();
            vOk = vUnpass != null && vUnpass.ToString() != "1";
        }
        if (!vOk)
        {
            vPage.Session.Clear();
            vPage.Response.Redirect(vLogoutUrl, false);
        }
        return vOk;
    }

    /// <summary>
    /// Loads the company's current period (tmwinno, tmwindate, tmwinName, TmMessage) and
    /// whether it takes bets (TmStop) into the session.
    /// </summary>
    public void LoginCheck(Page vPage, string vCoNo, string vGameType, OleDbConnection vConnection)
    {
        OleDbCommand myCommand = new OleDbCommand("SELECT tmwinno, tmwindate, tmwinName, tmwinmemo FROM TmNoWin WHERE CoNo = ?", vConnection);
        myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        if (myReader.Read())
        {
            vPage.Session["tmwinno"] = myReader["tmwinno"].ToString();
            vPage.Session["tmwindate"] = myReader["tmwindate"].ToString();
            vPage.Session["tmwinName"] = myReader["tmwinName"].ToString();
            vPage.Session["TmMessage"] = myReader["tmwinmemo"].ToString();
        }
        myReader.Close();
        string vTimeZone = mTimeZone ?? vPage.Application["TimeZone"].ToString();
        vPage.Session["TmStop"] = new ClsPlayStop().RefreshSessionStop(vPage, vCoNo, vTimeZone, vConnection, "tmwinend", vGameType);
    }

    /// <summary>
    /// 1 when the signed-in manager is a level-0 manager of company vCoNo and not a helper, else
    /// 0; vFlag gets the manager's flag.
    /// </summary>
    public short LoginCodeCheck(Page vPage, string vCoNo, string vGameType, ref int vMenuId, ref string vFlag, OleDbConnection vConnection)
    {
        OleDbCommand myCommand = new OleDbCommand("SELECT AdminLevel, AdminHelper, flag FROM v_ManageAdmin_login WHERE AdminId = ? and CoNo = ?", vConnection);
        myCommand.Parameters.AddWithValue("@AdminId", Convert.ToString(vPage.Session["AdminId"]));
        myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        short vCode = 0;
        if (myReader.Read())
        {
            vFlag = myReader["flag"].ToString();
            if (myReader["AdminLevel"].ToString() == "0" && myReader["AdminHelper"].ToString() == "0")
                vCode = 1;
        }
        myReader.Close();
        return vCode;
    }
}
