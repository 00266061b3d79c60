/*
 * Gives the report pages paged reads and row counts, and handles the company's supplement bets on
 * the special number, all over one OleDb connection that a page hands in through SetMyConnection.
 * None of the methods opens or closes that connection. GetData_ChipSupplementSetup reads a
 * manager's MaxMoney limit and the open stakes of a class, and UpdateData_ChipSupplementSetup
 * saves that limit. WagerSplit turns the typed WagerTxt into the chip lists that
 * DataButtonManageChip then writes into tmWin, after ClsPlayStop confirms that the period is open.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Web.UI;

/// <summary>Reads pages of data for the reports and writes the company's supplement bets.</summary>
public class ClsDataManage
{
    /// <summary>
    /// Set only through SetMyConnection, and the caller owns its lifetime. ExecuteScalar,
    /// ExecuteReader and BeginTransaction below all need it to be open already.
    /// </summary>
    private OleDbConnection myConnection;
    private readonly string mTimeZone = "8";

    public ClsDataManage()
    {
    }

    public ClsDataManage(string vTimeZone)
    {
        mTimeZone = vTimeZone;
    }

    /// <summary>The open connection the methods work on.</summary>
    public OleDbConnection SetMyConnection
    {
        set { myConnection = value; }
    }

    /// <summary>Fills the table vTableName of vDataSet with the rows of vSql.</summary>
    public void GetDataSet(Page vPage, ref DataSet vDataSet, string vSql, string vTableName)
    {
        // Fill creates the table vTableName when the DataSet lacks it, and appends rows when it
        // already exists.
        new OleDbDataAdapter(vSql, myConnection).Fill(vDataSet, vTableName);
    }

    /// <summary>Fills vDataSet with vCount rows of vSql from row vStart (counted from 0).</summary>
    public void GetDataSetList(ref DataSet vDataSet, string vSql, int vStart, long vCount)
    {
        // The adapter still reads and skips every row before vStart, and a vCount of 0 makes Fill
        // return all rows after vStart. For example, page 3 at 20 rows per page is vStart 40,
        // vCount 20, filled into the table named "Table".
        new OleDbDataAdapter(vSql, myConnection).Fill(vDataSet, vStart, (int)vCount, "Table");
    }

    /// <summary>The number of rows of vTable that vWhere (with its "where") selects.</summary>
    public long GetRecordCount(Page vPage, string vTable, string vWhere)
    {
        // vWhere is pasted straight after the table name, so it must be empty or begin with
        // "where".
        OleDbCommand myCommand = new OleDbCommand("select count(*) from " + vTable + " " + vWhere, myConnection);
        // count(*) comes back boxed. Going through its text gives a long whatever integer type the
        // provider returns.
        return long.Parse(myCommand.ExecuteScalar().ToString());
    }

    /// <summary>
    /// Reads the supplement setting MaxMoney of a manager, class and game, with the open stakes of
    /// that class: the members' (vSumMoney22) and the supplement bets' amount and count.
    /// </summary>
    public void GetData_ChipSupplementSetup(Page vPage, string vCoNo, string vAdminId, string vClassId, string vGameType, ref string vMaxMoney, ref string vSumMoney22, ref string vSumMoney0, ref string vSumChip0)
    {
        // OleDb binds ? placeholders by position, not by name, so parameters must be added in
        // placeholder order. This holds for every command in this class.
        OleDbCommand myCommand = new OleDbCommand("SELECT MaxMoney FROM ChipSupplementSetup WHERE CoNo = ? and AdminId = ? and TmClassId = ? and GameType = ?", myConnection);
        myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        myCommand.Parameters.AddWithValue("@AdminId", vAdminId);
        myCommand.Parameters.AddWithValue("@TmClassId", vClassId);
        myCommand.Parameters.AddWithValue("@GameType", vGameType);
        object vMax = myCommand.ExecuteScalar();
        // ExecuteScalar gives null when there is no setting row for this manager, class and game,
        // and that case is reported as "0".
        vMaxMoney = vMax == null ? "0" : vMax.ToString();

        // ChipSupplement is 1 on the supplement bets DataButtonManageChip writes and 0 otherwise,
        // so tmje*(1-ChipSupplement) keeps only members' stakes and sum(ChipSupplement) counts
        // supplement bets. For example, open bets of 100 (flag 0) and 30 (flag 1) give Money22
        // 100, Money0 30 and Chip0 1.
        myCommand = new OleDbCommand("SELECT sum(tmje * (1 - ChipSupplement)) as Money22, sum(tmje * ChipSupplement) as Money0, sum(ChipSupplement) as Chip0 FROM tmWin WHERE CoNo = ? and TmClassId = ? and manageover = 0 and ManageDelete = 0", myConnection);
        myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        myCommand.Parameters.AddWithValue("@TmClassId", vClassId);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        // Sums over no matching rows still return one row, holding database nulls, so the three
        // refs are set whenever the query runs.
        if (myReader.Read())
        {
            vSumMoney22 = myReader["Money22"].ToString();
            vSumMoney0 = myReader["Money0"].ToString();
            vSumChip0 = myReader["Chip0"].ToString();
        }
        myReader.Close();
    }

    /// <summary>Saves the supplement setting MaxMoney of a manager, class and game.</summary>
    public void UpdateData_ChipSupplementSetup(Page vPage, string vCoNo, string vAdminId, string vClassId, string vGameType, string vMaxMoney)
    {
        // The update runs first. When no row matches, ExecuteNonQuery returns 0 and the setting is
        // inserted, so one call both creates and changes the limit.
        OleDbCommand myCommand = new OleDbCommand("UPDATE ChipSupplementSetup SET MaxMoney = ? WHERE CoNo = ? and AdminId = ? and TmClassId = ? and GameType = ?", myConnection);
        // decimal.Parse throws on non-numeric text before any command runs, so bad input writes
        // nothing.
        myCommand.Parameters.AddWithValue("@MaxMoney", decimal.Parse(vMaxMoney));
        myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        myCommand.Parameters.AddWithValue("@AdminId", vAdminId);
        myCommand.Parameters.AddWithValue("@TmClassId", vClassId);
        myCommand.Parameters.AddWithValue("@GameType", vGameType);
        if (myCommand.ExecuteNonQuery() == 0)
        {
            // Here the values follow the column list with MaxMoney last, unlike the update, where
            // MaxMoney is the first placeholder.
            myCommand = new OleDbCommand("INSERT INTO ChipSupplementSetup (CoNo, AdminId, TmClassId, GameType, MaxMoney) VALUES (?, ?, ?, ?, ?)", myConnection);
            myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
            myCommand.Parameters.AddWithValue("@AdminId", vAdminId);
            myCommand.Parameters.AddWithValue("@TmClassId", vClassId);
            myCommand.Parameters.AddWithValue("@GameType", vGameType);
            myCommand.Parameters.AddWithValue("@MaxMoney", decimal.Parse(vMaxMoney));
            myCommand.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Parses the hotspot's WagerTxt, "number/amount;number/amount;..." (a special number 1 to 49
    /// and a whole amount above 0), into the chip lists: vChipArr[0] the numbers ("05"),
    /// vChipArr[1] the amounts. vBuyName gets the numbers as "05.49.", vBuyGame "TM",
    /// vBuySumMoney the sum, vIsAllNumber "1" when all 49 numbers are bought. A bad number or
    /// amount throws, and nothing is parsed.
    /// </summary>
    public void WagerSplit(string vWagerTxt, string vTmTypeStop, ref string vIsAllNumber, ref string vBuyName, ref string vBuyGame, ref long vBuySumMoney, ref ArrayList[] vChipArr)
    {
        // Chips are gathered in locals and copied to the ref arguments only after the loop, so a
        // throw leaves the caller's values as they were.
        ArrayList vNumbers = new ArrayList();
        ArrayList vMoneys = new ArrayList();
        long vSum = 0;
        string vName = "";
        foreach (string vChip in vWagerTxt.Split(';'))
        {
            // Blank pieces, such as the one after a trailing ";", are skipped.
            if (vChip.Trim() == "")
                continue;
            string[] vPart = vChip.Split('/');
            int vNumber;
            long vMoney;
            if (vPart.Length != 2 || !int.TryParse(vPart[0].Trim(), out vNumber) || vNumber < 1 || vNumber > 49)
                throw new ArgumentException("号码错误: " + vChip);
            if (!long.TryParse(vPart[1].Trim(), out vMoney) || vMoney <= 0)
                throw new ArgumentException("金额错误: " + vChip);
            // Numbers are zero-padded to two digits. For example, "5/100;49/20;" yields numbers
            // "05" and "49", amounts 100 and 20, vBuyName "05.49." and vBuySumMoney 120.
            vNumbers.Add(vNumber.ToString("00"));
            vMoneys.Add(vMoney);
            vName += vNumber.ToString("00") + ".";
            vSum += vMoney;
        }
        // Input holding no chip at all, whether empty or only separators, is refused.
        if (vNumbers.Count == 0)
            throw new ArgumentException("无补货号码");
        vChipArr = new ArrayList[] { vNumbers, vMoneys };
        vBuyName = vName;
        vBuyGame = "TM";
        vBuySumMoney = vSum;
        vIsAllNumber = vNumbers.Count == 49 ? "1" : "0";
    }

    /// <summary>
    /// Writes the chips of WagerSplit as the company's supplement bets on the special number
    /// (class 01) of period vWinNo, in one transaction: ChipSupplement 1, the shares given, the
    /// odds read from TmType with the column list vSqlMoneyDt. A closed period, a stopped type, or
    /// any error, writes nothing: the page is told why and false comes back.
    /// </summary>
    public bool DataButtonManageChip(Page vPage, string vGameType, string vChipSpeed, string vTimeZone, string vCoNo, string vAdminId, string vBuyGame, string vWinNo, string vClientIP, string vAdminLevel, string vSqlMoneyDt, string vPercentNumD, string vPercentNumC, string vPercentNumB, string vPercentNumA, int vRandomNo, string vSysNowDt, ArrayList[] vChipArr, OleDbTransaction vTrans)
    {
        // The period must be open now, judged by the tmwinend column. Any game type other than
        // "TM" always gets "stop" and is refused here.
        if (new ClsPlayStop().RefreshSessionStop(vPage, vCoNo, vTimeZone, myConnection, "tmwinend", vGameType) != "play")
        {
            vPage.Response.Write("<script>alert('提示信息！ 已封盘不能提交！ ')</script>");
            return false;
        }
        // vSqlMoneyDt must supply columns named TmTypeStop and TmTypePl, because both are read
        // below. Only the first class-01 row of the company is used.
        OleDbCommand myCommand = new OleDbCommand("SELECT TmTypeId, TmTypeName, TmClassId, TmClassName, " + vSqlMoneyDt + " FROM TmType WHERE CoNo = ? and TmClassId = '01'", myConnection);
        myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        if (!myReader.Read())
        {
            myReader.Close();
            vPage.Response.Write("<script>alert('提示信息！ 无特码玩法！ ')</script>");
            return false;
        }
        string vTmTypeId = myReader["TmTypeId"].ToString();
        string vTmTypeName = myReader["TmTypeName"].ToString();
        string vTmClassName = myReader["TmClassName"].ToString();
        string vTmTypeStop = myReader["TmTypeStop"].ToString();
        double vTmTypePl = double.Parse(myReader["TmTypePl"].ToString());
        myReader.Close();
        // Both refusals happen before the transaction begins, so nothing is written.
        if (vTmTypeStop == "1")
        {
            vPage.Response.Write("<script>alert('提示信息！ " + vTmTypeName + " 已停止下注！ ')</script>");
            return false;
        }

        // The time is taken once, so every chip of one submission gets the same userDate.
        string vNow = ClsGetNow.GetNowTimeZone(vTimeZone).ToString("yyyy-MM-dd HH:mm:ss");
        vTrans = myConnection.BeginTransaction();
        try
        {
            // vChipArr[0] and vChipArr[1] are parallel lists: the i-th number goes with the i-th
            // amount.
            for (int i = 0; i < vChipArr[0].Count; i++)
            {
                string vNumber = vChipArr[0][i].ToString();
                double vMoney = Convert.ToDouble(vChipArr[1][i]);
                // Literals fill tmnouser (0), TmClassId ('01') and ChipSupplement (1). The 24
                // placeholders take the parameters below in the order they are added.
                myCommand = new OleDbCommand("INSERT INTO tmWin (tmDateNo, CoNo, class_id, UserId, UserName, UserLevel, userDate, IpAddress, tmnouser, TmClassId, TmClassName, TmTypeId, TmTypeName, tmno, tmnoMemo, tmnoValue, tmje, TmTypePl, tmwinje, PercentNumA, PercentNumB, PercentNumC, PercentNumD, AdminIdA, AdminId, Adminname, ChipSupplement)"
                    + " VALUES (?, ?, ?, ?, ?, ?, ?, ?, 0, '01', ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 1)", myConnection);
                // Each command must be enlisted in the transaction, because OleDb refuses to run a
                // command without one while the connection has a transaction pending.
                myCommand.Transaction = vTrans;
                myCommand.Parameters.AddWithValue("@tmDateNo", vWinNo);
                myCommand.Parameters.AddWithValue("@CoNo", vCoNo);
                // class_id and AdminName are the session values that Login sets at sign-in.
                myCommand.Parameters.AddWithValue("@class_id", Convert.ToString(vPage.Session["class_id"]));
                myCommand.Parameters.AddWithValue("@UserId", vAdminId);
                myCommand.Parameters.AddWithValue("@UserName", Convert.ToString(vPage.Session["AdminName"]));
                myCommand.Parameters.AddWithValue("@UserLevel", vAdminLevel);
                myCommand.Parameters.AddWithValue("@userDate", vNow);
                myCommand.Parameters.AddWithValue("@IpAddress", vClientIP);
                myCommand.Parameters.AddWithValue("@TmClassName", vTmClassName);
                myCommand.Parameters.AddWithValue("@TmTypeId", vTmTypeId);
                myCommand.Parameters.AddWithValue("@TmTypeName", vTmTypeName);
                myCommand.Parameters.AddWithValue("@tmno", vNumber);
                myCommand.Parameters.AddWithValue("@tmnoMemo", vTmTypeName + " " + vNumber);
                myCommand.Parameters.AddWithValue("@tmnoValue", vNumber);
                myCommand.Parameters.AddWithValue("@tmje", vMoney);
                myCommand.Parameters.AddWithValue("@TmTypePl", vTmTypePl);
                // This stores the net win if the number comes in. A stake of 100 at odds 42.5
                // gives 100*42.5-100 = 4150, the same formula ClsTmWinMoneyCompute writes for a
                // winning bet.
                myCommand.Parameters.AddWithValue("@tmwinje", vMoney * vTmTypePl - vMoney);
                myCommand.Parameters.AddWithValue("@PercentNumA", vPercentNumA);
                myCommand.Parameters.AddWithValue("@PercentNumB", vPercentNumB);
                myCommand.Parameters.AddWithValue("@PercentNumC", vPercentNumC);
                myCommand.Parameters.AddWithValue("@PercentNumD", vPercentNumD);
                myCommand.Parameters.AddWithValue("@AdminIdA", vAdminId);
                myCommand.Parameters.AddWithValue("@AdminId", vAdminId);
                myCommand.Parameters.AddWithValue("@Adminname", Convert.ToString(vPage.Session["AdminName"]));
                myCommand.ExecuteNonQuery();
            }
            // Commit comes only after every chip is inserted, so an OleDb failure on any chip
            // rolls back all of them.
            vTrans.Commit();
            return true;
        }
        catch (OleDbException e)
        {
            vTrans.Rollback();
            // Quotes and line breaks are replaced so the message cannot end the script's string
            // literal early.
            vPage.Response.Write("<script>alert('提示信息！ " + e.Message.Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            return false;
        }
    }
}
