using System;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>Tells whether a game's current period takes bets.</summary>
public class ClsPlayStop
{
    /// <summary>
    /// "play" while the company's period is open (now from tmwinstart up to the time in the
    /// column vEndColumn, and not drawn), else "stop". Only Mark Six ("TM") has a period here.
    /// </summary>
    public string RefreshSessionStop(Page vPage, string vCoNo, string vTimeZone, OleDbConnection vConnection, string vEndColumn, string vGameType)
    {
        if (vGameType.ToUpper() != "TM")
            return "stop";
        string vStop = "stop";
        OleDbCommand myCommand = new OleDbCommand("SELECT tmwinstart, " + vEndColumn + " AS tmwinstop, WinState FROM TmNoWin WHERE CoNo = ?", vConnection);
        myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        if (myReader.Read())
        {
            DateTime vNow = ClsGetNow.GetNowTimeZone(vTimeZone);
            if (myReader["WinState"].ToString() == "0"
                && vNow >= Convert.ToDateTime(myReader["tmwinstart"])
                && vNow < Convert.ToDateTime(myReader["tmwinstop"]))
                vStop = "play";
        }
        myReader.Close();
        return vStop;
    }
}
