using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

/// <summary>Pays out a drawn Mark Six period: decides each open bet on the special number.</summary>
public class ClsTmWinMoneyCompute
{
    public string TmWinNo = "";
    public string CoNo = "";
    public string AdminId = "";
    public string GameType = "";
    private OleDbConnection myConnection;

    /// <summary>The open connection the payout works on.</summary>
    public OleDbConnection SetMyConnection
    {
        set { myConnection = value; }
    }

    /// <summary>
    /// Only when the company's TmNoWin is period TmWinNo with WinState 1: each open bet of the
    /// period wins (tmwinje = tmje * TmTypePl - tmje) when the special number TmZm is among its
    /// numbers, ties (0) when TmZm is 49 on a two-sided, half-wave or sign-group bet, else loses
    /// (-tmje); each gets manageover 1 and the period WinState 2, in one transaction. False and
    /// no change otherwise.
    /// </summary>
    public bool WinMoney_Compute()
    {
        OleDbCommand myCommand = new OleDbCommand("SELECT tmwinno, WinState, TmZm FROM TmNoWin WHERE CoNo = ?", myConnection);
        myCommand.Parameters.AddWithValue("@CoNo", CoNo);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        int vTmZm = 0;
        bool vDrawn = false;
        if (myReader.Read())
        {
            vDrawn = myReader["tmwinno"].ToString() == TmWinNo && myReader["WinState"].ToString() == "1";
            vTmZm = int.Parse(myReader["TmZm"].ToString());
        }
        myReader.Close();
        if (!vDrawn)
            return false;

        // Each sign's value with its numbers, for the sign bets of class 20.
        Dictionary<string, string> vSigns = new Dictionary<string, string>();
        myCommand = new OleDbCommand("SELECT TmValue, TmNo FROM tmCombo WHERE TmCaption = 'tmproperty' ORDER BY Tmid", myConnection);
        myReader = myCommand.ExecuteReader();
        while (myReader.Read())
            vSigns[myReader["TmValue"].ToString()] = myReader["TmNo"].ToString();
        myReader.Close();

        Dictionary<string, string> vTypeValues = new Dictionary<string, string>();
        myCommand = new OleDbCommand("SELECT TmTypeId, TmTypeValue FROM TmType WHERE CoNo = ?", myConnection);
        myCommand.Parameters.AddWithValue("@CoNo", CoNo);
        myReader = myCommand.ExecuteReader();
        while (myReader.Read())
            vTypeValues[myReader["TmTypeId"].ToString()] = myReader["TmTypeValue"].ToString();
        myReader.Close();

        DataSet vBets = new DataSet();
        OleDbDataAdapter vAdapter = new OleDbDataAdapter("SELECT sysid, TmClassId, TmTypeId, tmnoValue, tmje, TmTypePl FROM tmWin WHERE CoNo = ? and tmDateNo = ? and manageover = 0 and ManageDelete = 0", myConnection);
        vAdapter.SelectCommand.Parameters.AddWithValue("@CoNo", CoNo);
        vAdapter.SelectCommand.Parameters.AddWithValue("@tmDateNo", TmWinNo);
        vAdapter.Fill(vBets, "tmWin");

        OleDbTransaction myTrans = myConnection.BeginTransaction();
        try
        {
            foreach (DataRow vBet in vBets.Tables["tmWin"].Rows)
            {
                string vClassId = vBet["TmClassId"].ToString();
                string vTypeId = vBet["TmTypeId"].ToString();
                string vNumbers;
                if (vClassId == "01" || vClassId == "41")
                    vNumbers = vBet["tmnoValue"].ToString();
                else if (vClassId == "20")
                    vNumbers = SignNumbers(vBet["tmnoValue"].ToString(), vTypeId == "552", vSigns);
                else
                    vNumbers = vTypeValues.ContainsKey(vTypeId) ? vTypeValues[vTypeId] : "";

                bool vWin = false;
                foreach (string vNo in vNumbers.Split('.', ';'))
                {
                    int vNumber;
                    if (int.TryParse(vNo.Trim(), out vNumber) && vNumber == vTmZm)
                        vWin = true;
                }
                int vType;
                int.TryParse(vTypeId, out vType);
                bool vTie = vTmZm == 49 && (vClassId == "20" || (vType >= 52 && vType <= 57) || (vType >= 2101 && vType <= 2112));

                double vTmje = double.Parse(vBet["tmje"].ToString());
                double vWinje = vWin ? vTmje * double.Parse(vBet["TmTypePl"].ToString()) - vTmje : (vTie ? 0 : -vTmje);

                myCommand = new OleDbCommand("UPDATE tmWin SET tmwinje = ?, manageover = 1 WHERE sysid = ?", myConnection);
                myCommand.Transaction = myTrans;
                myCommand.Parameters.AddWithValue("@tmwinje", vWinje);
                myCommand.Parameters.AddWithValue("@sysid", vBet["sysid"]);
                myCommand.ExecuteNonQuery();
            }
            myCommand = new OleDbCommand("UPDATE TmNoWin SET WinState = 2 WHERE CoNo = ?", myConnection);
            myCommand.Transaction = myTrans;
            myCommand.Parameters.AddWithValue("@CoNo", CoNo);
            myCommand.ExecuteNonQuery();
            myTrans.Commit();
            return true;
        }
        catch (Exception)
        {
            myTrans.Rollback();
            return false;
        }
    }

    /// <summary>
    /// The numbers of the signs "value;value;" of a class-20 bet; with vExcept (type 552) the
    /// numbers of the signs not listed.
    /// </summary>
    private static string SignNumbers(string vTmnoValue, bool vExcept, Dictionary<string, string> vSigns)
    {
        List<string> vChosen = new List<string>();
        foreach (string vSign in vTmnoValue.Split(';'))
            if (vSign.Trim() != "")
                vChosen.Add(vSign.Trim());
        string vNumbers = "";
        foreach (KeyValuePair<string, string> vSign in vSigns)
            if (vChosen.Contains(vSign.Key) != vExcept)
                vNumbers += vSign.Value;
        return vNumbers;
    }
}
