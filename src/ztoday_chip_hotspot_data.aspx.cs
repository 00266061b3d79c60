/*
 * Builds a per-number summary of wagered amounts for numbers 1 to 49, for the session's draw,
 * company and class prefix, and writes it to the response as plain text. Page_Load checks login
 * and permission, then calls loaders chosen by the tmclassid query string. Each loader runs one
 * query and adds its rows into shared 50-slot decimal arrays, spreading amounts of grouped bet
 * types over the numbers they cover. A loader signals failure by returning false and leaving error
 * text in mMessagebox. GettmStr then reads the arrays, optionally sorted by amount and reversed,
 * and produces the output. Each request gets a new page instance, so the arrays start at zero and
 * the loaders only ever add to them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class adminZ_MWebLh_ztoday_chip_hotspot_data : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every loader. It is opened once in Page_Load after the permission checks and
    /// closed at the end of the normal path.
    /// </summary>
    OleDbConnection myConnection;
    /// <summary>
    /// Amount per number, indexed by the number itself (1..49), with slot 0 never printed. Every
    /// loader adds to it. GettmStr may sort it in place, after which a slot's index no longer
    /// equals its number.
    /// </summary>
    decimal[] mTmDataJe = new decimal[50];
    /// <summary>
    /// Amounts from rows with ChipSupplement = 1, indexed by number. Only tmDataChipSupplementGet
    /// fills it.
    /// </summary>
    decimal[] mChipSupplementJe = new decimal[50];

    /// <summary>
    /// Per-number ratio column from tmDataGet. Numbers reached only through grouped bet types keep
    /// zero here and print as empty text.
    /// </summary>
    decimal[] mTmDataPl = new decimal[50];
    decimal[] mTmTypeFs = new decimal[50];
    /// <summary>
    /// Per-number FS amount. tm6XGet adds nothing to it; every other loader does.
    /// </summary>
    decimal[] mTmFsJe = new decimal[50];

    /// <summary>
    /// Text of the last error. Each failing loader overwrites it, so when several fail, only the
    /// last message is sent.
    /// </summary>
    string mMessagebox = "";
    string lTableName = "";
    /// <summary>
    /// Set when tmGf=2. It switches every query from plain tmje sums to the PercentNumJe /
    /// PercentNumJeA based sums.
    /// </summary>
    bool mtmGf=false;
    /// <summary>
    /// Typed view of the application object for this request.
    /// </summary>
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    /// <summary>
    /// Typed view of the request's profile.
    /// </summary>
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }
    /// <summary>
    /// Writes exactly one of three response shapes: "GetMessage=" with data, "TmData-Error~" with
    /// URL-encoded loader text, or "Error-info" with raw exception text. Early returns write
    /// nothing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
       
        try
        {
            // The connection is built here but opened only after the login and permission checks,
            // so the early returns leave nothing open.
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

            SystemItemClass myAdminClass = new SystemItemClass(Application["TimeZone"].ToString());
            myAdminClass.SqlConn = Application["MySqlConn"].ToString();
            // If verification fails, the page stops without writing any output of its own.
            if (myAdminClass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false)
                return;
            // If this session value is missing, ToString throws NullReferenceException, which the
            // generic catch reports as Error-info.
            string vAdminLevel = Session["AdminLevel"].ToString();


            // Read before the permission check but used only once the loaders build their queries.
            if (Request.QueryString["tmGf"] == "2") mtmGf = true;

            // Only admin level "0", or a session whose TmStop is "play", gets past this point.
            // Everyone else receives an empty response.
            if (vAdminLevel != "0" && Session["TmStop"].ToString() != "play")
                return;
   
            myConnection.Open();
            // On a postback nothing is loaded or written; the connection is only opened and
            // closed.
            if (this.Page.IsPostBack == false)
            {
                
                bool vAllOk = true;

                // Without a tmclassid parameter, every group below is loaded.
                string tmClassId = "all";
                if (Request.QueryString["tmclassid"] != null)
                    tmClassId = Request.QueryString["tmclassid"].ToString();

                if (tmClassId == "all")
                {
                    // The fixed "all" set of loaders. Order does not matter because each one only
                    // adds to the arrays.
                    if (tmDataGet("tmclassid ='01' or tmclassid ='41'") == false) vAllOk = false;
                    if (tmPropertyGet("Ta.tmclassid ='15' or Ta.tmclassid ='36'") == false) vAllOk = false;
                    if (tm6XGet() == false) vAllOk = false;

                    // tmClassId is reused as SQL condition text. Because this text is fixed, the
                    // overload without parameters is used.
                    tmClassId = "tmclassid ='02' or tmclassid ='03' or tmclassid ='04' or tmclassid ='21'  or tmclassid ='14' or tmclassid ='22' or tmclassid ='23'";
                    if (tmOtherGet(tmClassId) == false) vAllOk = false;
                }
                else
                {
                    // Otherwise tmclassid is a list of codes, each ending in a dot, such as
                    // "01.20.02.". Each code with its own loader is removed from the string so
                    // that only the rest reaches tmOtherGet. Detection is a substring search on
                    // the whole string.
                    if ((tmClassId.IndexOf("01") != -1) && (tmClassId.IndexOf("41") != -1))
                    {
                        // When both codes are present, one query covers them together instead of
                        // two separate ones.
                        tmClassId = tmClassId.Replace("01.", "");
                        tmClassId = tmClassId.Replace("41.", "");
                        if (tmDataGet("tmclassid ='01' or tmclassid ='41'") == false) vAllOk = false;
                    }
                    else
                    {
                        if (tmClassId.IndexOf("01") != -1)
                        {
                            tmClassId = tmClassId.Replace("01.", "");
                            if (tmDataGet("tmclassid ='01'") == false) vAllOk = false;
                        }
                        if (tmClassId.IndexOf("41") != -1)
                        {
                            tmClassId = tmClassId.Replace("41.", "");
                            if (tmDataGet("tmclassid ='41'") == false) vAllOk = false;
                        }
                    }
                    // Code 20 goes to tm6XGet, which takes no condition because its query fixes
                    // tmclassid 20 itself.
                    if (tmClassId.IndexOf("20") != -1)
                    {
                        tmClassId = tmClassId.Replace("20.", "");
                        if (tm6XGet() == false) vAllOk = false;
                    }
                    if (tmClassId.IndexOf("15") != -1)
                    {
                        tmClassId = tmClassId.Replace("15.", "");
                        if (tmPropertyGet("Ta.tmclassid ='15'") == false) vAllOk = false;
                    }
                    if (tmClassId.IndexOf("36") != -1)
                    {
                        tmClassId = tmClassId.Replace("36.", "");
                        if (tmPropertyGet("Ta.tmclassid ='36'") == false) vAllOk = false;
                    }

                    // Example: a remainder of "02.03." splits into "02", "03" and "". That builds
                    // " tmclassid = ? or tmclassid = ? or" with values 02 and 03; the empty piece
                    // from the trailing dot is skipped.
                    char[] charSeparators2 = new char[] { '.' };
                    string[] v_tmClassId = tmClassId.Split(charSeparators2);
                    tmClassId = "";
                    List<string> vClassIdValues = new List<string>();
                    foreach (string v in v_tmClassId)
                    {
                        if (v != "")
                        {
                            // Codes travel as OleDb parameters. The '?' markers are positional, so
                            // vClassIdValues must stay in the same order as the markers.
                            tmClassId = tmClassId + " tmclassid = ? or";
                            vClassIdValues.Add(v);
                        }
                    }
                    // If nothing remains, tmOtherGet is skipped. Otherwise the trailing " or"
                    // (three characters) is cut, leaving " tmclassid = ? or tmclassid = ?".
                    if (tmClassId != "")
                    {
                        tmClassId = tmClassId.Substring(0, tmClassId.Length - 3);
                        if (tmOtherGet(tmClassId, vClassIdValues.ToArray()) == false) vAllOk = false;
                    }

                }

                // Runs for every tmclassid choice. It adds supplement amounts for 01/41 into
                // mChipSupplementJe and also into mTmFsJe.
                if (tmDataChipSupplementGet("tmclassid ='01' or tmclassid ='41'") == false) vAllOk = false;

                // A single failed step is enough to suppress the whole output. Each loader
                // catches its own exceptions and leaves their message in mMessagebox.
                if (vAllOk == true)
                {
                    string tmGetstr = "";
                    // Reads the arrays filled above. It may reorder mTmDataJe, so it must run
                    // after every loader.
                    tmGetstr = GettmStr();
                    // Returns an empty string only if the output builder gives back nothing; it
                    // always adds 49 entries and a totals part, so this branch never fires.
                    if (tmGetstr == "")
                    {
                        mMessagebox = "提示信息！无特码下注金额！";

                        // The Chinese message is URL-encoded as UTF-8 so it travels intact after
                        // the "~" separator.
                        mMessagebox = System.Web.HttpUtility.UrlEncode(mMessagebox, System.Text.Encoding.UTF8);


                        Response.Write("TmData-Error~" + mMessagebox);
                    }
                    else
                    {
                        // Success shape: 49 entries followed by the totals.
                        Response.Write("GetMessage=" + tmGetstr);
                    }

                }
                else
                {
                    // Loader errors are URL-encoded here, while the exception branches below write
                    // raw text, so the client must handle both forms.
                    mMessagebox = System.Web.HttpUtility.UrlEncode(mMessagebox, System.Text.Encoding.UTF8);

                    Response.Write("TmData-Error~" + mMessagebox);
                }



            }
            // Reached only when no exception escaped. The catch blocks write their message without
            // closing.
            myConnection.Close();

        }
        catch (OleDbException oleDbEx)
        {
            // Single quotes in the database message become spaces before it is written.
            mMessagebox = "提示信息！" + oleDbEx.Message.ToString().Replace("'", " ");
            Response.Write("Error-info" + mMessagebox);
        }
        catch (Exception ex)
        {
            mMessagebox = "提示信息！" + ex.Message.ToString().Replace("'", " ");
            Response.Write("Error-info" + mMessagebox);
        }

    }
    /// <summary>
    /// Spreads each grouped row's amount over the numbers listed in its TmType.TmTypeValue, which
    /// is a dot-terminated list such as "01.07.49.". It works like tmPropertyGet and takes its
    /// condition text from the caller.
    /// </summary>
    private bool TmPlSetup(string vtmclassid)
    {
        string cmdstr;
        bool Setup_ok;

        try
        {
            cmdstr = "";
            // Only the summed amount column differs between the two variants; grouping and join
            // are the same.
            if(mtmGf)
                cmdstr = "SELECT   Ta.TmTypeId as TmTypeId, sum(Ta.PercentNumJe) as tmje,TmType.TmTypeValue as TmTypeValue,sum(TmFsJeA*PercentNum/10)  as TmFsJe  FROM v_tmwinChipSum AS Ta INNER JOIN TmType  ON (TmType.CoNo = Ta.CoNo) AND  TmType.TmTypeId = Ta.TmTypeId WHERE  Ta.tmDateNo =" + Session["tmwinno"] + " and Ta.CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ")  and Ta.class_id like '" + Session["class_id"] + "%' group by Ta.tmDateNo,Ta.TmClassId,Ta.tmNo,Ta.TmTypeId , TmType.TmTypeValue ORDER BY Ta.TmTypeId ";
            else
               cmdstr = "SELECT   Ta.TmTypeId as TmTypeId, sum(Ta.tmje) as tmje,TmType.TmTypeValue as TmTypeValue,sum(TmFsJeA*PercentNum/10)  as TmFsJe  FROM v_tmwinChipSum AS Ta INNER JOIN TmType  ON (TmType.CoNo = Ta.CoNo) AND  TmType.TmTypeId = Ta.TmTypeId WHERE  Ta.tmDateNo =" + Session["tmwinno"] + " and Ta.CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ")  and Ta.class_id like '" + Session["class_id"] + "%' group by Ta.tmDateNo,Ta.TmClassId,Ta.tmNo,Ta.TmTypeId , TmType.TmTypeValue ORDER BY Ta.TmTypeId ";
            OleDbDataAdapter pd = new OleDbDataAdapter(cmdstr, myConnection);
            DataSet myDataSet = new DataSet();
            pd.Fill(myDataSet, "tmWin");

            for (int i = 0; i < myDataSet.Tables["tmWin"].Rows.Count; i++)
            {

                DataRow myDataRow = myDataSet.Tables["tmWin"].Rows[i];

                bool tm49 = false;
                string tmXtmNo = "";
                tmXtmNo = myDataRow["TmTypeValue"].ToString();

                // A list containing "49." gives number 49 an extra fortieth of the amount on top
                // of its normal share.
                if (tmXtmNo.IndexOf("49.") != -1) tm49 = true;

                char[] charSeparators2 = new char[] { '.' };
                string[] vNumbers = tmXtmNo.Split(charSeparators2);
                int vNumberCount = 0;
                decimal vJe49 = 0, vShareJe, vShareFsJe;


                vShareJe = 0;
                vShareFsJe = 0;
                vJe49 = 0;

                // The count is the number of pieces minus one, which assumes every number ends
                // with a dot. For example, "01.07.13." gives 4 pieces and a count of 3.
                vNumberCount = vNumbers.GetLength(0) - 1;

                if (tm49 == true)
                {
                    // Example: "01.49." with tmje 80 gives 2 to number 49 first, then (80 - 2) / 2
                    // = 39 to each listed number, so 49 ends with 41 and 01 with 39.
                    vJe49 = decimal.Parse(myDataRow["tmje"].ToString()) / 40;
                    mTmDataJe[49] = mTmDataJe[49] + vJe49;

                    vShareJe = (decimal.Parse(myDataRow["tmje"].ToString()) - vJe49) / vNumberCount;

                }
                else
                    vShareJe = decimal.Parse(myDataRow["tmje"].ToString()) / vNumberCount;

                // FS is split evenly across the listed numbers, with no carve-out for 49.
                vShareFsJe = decimal.Parse(myDataRow["TmFsJe"].ToString()) / vNumberCount;

                foreach (string tmStr in vNumbers)
                {
                    // The empty piece after the last dot is skipped. A number outside 0..49
                    // throws, and the method returns false through its catch.
                    if (tmStr.Trim() != "")
                    {
                        mTmDataJe[int.Parse(tmStr.ToString())] = mTmDataJe[int.Parse(tmStr.ToString())] + vShareJe;
                        mTmFsJe[int.Parse(tmStr.ToString())] = mTmFsJe[int.Parse(tmStr.ToString())] + vShareFsJe;
                    }
                }


            }
            Setup_ok = true;
        }
        catch (OleDbException myOleDbException)
        {
            mMessagebox = "提示信息！" + myOleDbException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }
        catch (Exception myException)
        {
            mMessagebox = "提示信息！" + myException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }

        return Setup_ok;
    }
    /// <summary>
    /// Output is 49 entries "NN/pl/je/fs/chip;" followed by the totals "je/fs/chip".
    /// </summary>
    private string GettmStr()
    {
        string outstr = "";
        // Starts as the identity map from slot to number. It records which number each slot holds
        // once mTmDataJe is sorted.
        byte[] byteArray = new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49 };

        // With tmItem=2, slots 1..49 of mTmDataJe are sorted ascending, and byteArray is permuted
        // alongside. Afterwards mTmDataJe[i] is the amount for number byteArray[i]; slot 0 is not
        // touched.
        if (Request.QueryString["tmItem"] == "2")
            Array.Sort(mTmDataJe, byteArray, 1, 49);

        int ix;
        int iy;
        bool bDesc;
        iy = 1;
        bDesc = false;
        // With tmOrder=2, the walk runs from slot 49 down to 1 instead of upward.
        if (Request.QueryString["tmOrder"] == "2")
        {
            bDesc = true;
            iy = 49;
        }

        decimal ttmDataJe;
        decimal ttmFsJe;
        decimal chipSupplementJe;

        ttmDataJe = 0;
        ttmFsJe = 0;
        chipSupplementJe = 0;
        for (ix = 1; ix <= 49; ix++)
        {

            // mTmDataJe is read by position because it may have been sorted; the other arrays are
            // read through byteArray[iy] because they keep number order. The "#" format rounds to
            // a whole number and gives empty text for zero. For example, number 7 with je 125.6,
            // fs 3 and zeros elsewhere prints "07//126/3/;".
            outstr = outstr + byteArray[iy].ToString("00") + "/" + mTmDataPl[byteArray[iy]].ToString("#.##") + "/" + mTmDataJe[iy].ToString("#") + "/" + mTmFsJe[byteArray[iy]].ToString("#") + "/" + mChipSupplementJe[byteArray[iy]].ToString("#") + ";";
            // Totals are summed from the unrounded values, so they can differ from the sum of the
            // printed entries.
            ttmDataJe = ttmDataJe + mTmDataJe[iy];
            ttmFsJe = ttmFsJe + mTmFsJe[byteArray[iy]];
            chipSupplementJe = chipSupplementJe + mChipSupplementJe[byteArray[iy]];

            if (bDesc == true)
                iy = iy - 1;
            else
                iy = iy + 1;
        }
        // The totals follow the last ";" directly, with no separator of their own.
        outstr = outstr + "" + ttmDataJe.ToString("#") + "/" + ttmFsJe.ToString("#") + "/" + chipSupplementJe.ToString("#");
        return outstr;
    }
    /// <summary>
    /// Handles class 20. It first loads twelve value-to-number mappings from tmCombo, rewrites each
    /// row's TmNoValue into a dot-terminated number list, then spreads the amount like the other
    /// loaders. Only mTmDataJe is updated.
    /// </summary>
    private bool tm6XGet()
    {
        // Row 0 holds each TmValue and row 1 the matching TmNo, in Tmid order.
        string[,] tm6X = new string[2, 12];
        string[] tm6Xdata = new string[12];
        string cmdstr;
        bool vAllOk = false;

        try
        {
            cmdstr = "SELECT Tmid, TmNo , TmCombo,TmValue  FROM tmCombo  WHERE TmCaption  ='tmproperty'  ORDER By Tmid ";
            OleDbCommand myCommand = new OleDbCommand(cmdstr, myConnection);
            OleDbDataReader myReader = myCommand.ExecuteReader();
            int ix = 0;
            // More than twelve tmCombo rows overflow the arrays, and the method returns false
            // through its catch.
            while (myReader.Read())
            {
                tm6X[0, ix] = myReader["TmValue"].ToString();
                tm6Xdata[ix] = myReader["TmValue"].ToString();
                tm6X[1, ix] = myReader["TmNo"].ToString();
                ix = ix + 1;
            }
            // The reader is closed before the adapter below runs its own command on the same
            // connection.
            myReader.Close();

            // The trailing ";" lets every value be matched as "value;", the last one included.
            string tm6Ndata = string.Join(";", tm6Xdata) + ";";//生肖数据
            cmdstr = "";
            // The tmGf variant weights tmje by PercentNumA, divides by 10 and rounds to two places
            // in the query.
            if (mtmGf)
                cmdstr = "SELECT   TmTypeId,TmNoValue, Round(Sum(v_tmWin.tmje*v_tmWin.PercentNumA)/10,2) as tmje   FROM v_tmwin WHERE  (ManageOver=0 AND ManageDelete=0)  AND tmDateNo =" + Session["tmwinno"] + " and CoNo='" + Session["CoNo"] + "' and (tmclassid ='20') and class_id like '" + Session["class_id"] + "%' group by tmDateNo,TmClassId,TmTypeId,TmNoValue  ORDER BY TmTypeId ";
            else
                cmdstr = "SELECT   TmTypeId,TmNoValue, sum(tmje) as tmje   FROM v_tmwin WHERE  (ManageOver=0 AND ManageDelete=0)  AND tmDateNo =" + Session["tmwinno"] + " and CoNo='" + Session["CoNo"] + "' and (tmclassid ='20') and class_id like '" + Session["class_id"] + "%' group by tmDateNo,TmClassId,TmTypeId,TmNoValue  ORDER BY TmTypeId ";
            OleDbDataAdapter pd = new OleDbDataAdapter(cmdstr, myConnection);
            DataSet myDataSet = new DataSet();
            pd.Fill(myDataSet, "tmWin");

            for (int i = 0; i < myDataSet.Tables["tmWin"].Rows.Count; i++)
            {
                
                DataRow myDataRow = myDataSet.Tables["tmWin"].Rows[i];
                string tmNo = "";

                // For type 552, TmNoValue lists ';'-separated values and the bet covers the
                // remaining ones. The complement is made by deleting each listed "value;" from the
                // full list; for example, "A;B;C;" minus "B" leaves "A;C;".
                if (myDataRow["TmTypeId"].ToString() == "552")
                {

                    tmNo = myDataRow["TmNoValue"].ToString();
                    char[] charSeparatorsLH = new char[] { ';' };
                    string[] xLh = tmNo.Split(charSeparatorsLH);

                    tmNo = tm6Ndata;
                    foreach (string lh1 in xLh)
                    {
                        if (lh1.Trim() != "")
                        {
                            tmNo = tmNo.Replace(lh1.Trim() + ";", "");
                        }
                    }

                }
                else
                    tmNo = myDataRow["TmNoValue"].ToString();

                // Each "value;" is replaced by its TmNo, which must itself be a dot-terminated
                // number list so that the result splits cleanly on dots.
                for (ix = 0; ix < 12; ix++)
                {
                    tmNo = tmNo.Replace(tm6X[0, ix] + ";", tm6X[1, ix]);
                }

                // Fixed to true, so every class-20 row gives a fortieth of its amount to number
                // 49.
                bool tm49 = true;

                char[] charSeparators2 = new char[] { '.' };
                string[] vNumbers = tmNo.Split(charSeparators2);
                int vNumberCount = 0;
                decimal vJe49 = 0, vShareJe;


                vShareJe = 0;
                vJe49 = 0;

                // Same count rule as the other loaders: dot-separated pieces minus one.
                vNumberCount = vNumbers.GetLength(0) - 1;

                if (tm49 == true)
                {
                    vJe49 = decimal.Parse(myDataRow["tmje"].ToString()) / 40;
                    mTmDataJe[49] = mTmDataJe[49] + vJe49;

                    vShareJe = (decimal.Parse(myDataRow["tmje"].ToString()) - vJe49) / vNumberCount;

                }
                else
                    vShareJe = decimal.Parse(myDataRow["tmje"].ToString()) / vNumberCount;

                // No FS share is computed here, so class-20 rows add nothing to mTmFsJe.
                foreach (string tmStr in vNumbers)
                {
                    if (tmStr.Trim() != "")
                    {
                        mTmDataJe[int.Parse(tmStr.ToString())] = mTmDataJe[int.Parse(tmStr.ToString())] + vShareJe;
                    }
                }
            }
            vAllOk = true;
        }
        catch (OleDbException myOleDbException)
        {
            mMessagebox = "提示信息！" + myOleDbException.Message.ToString().Replace("'", " ");
            vAllOk = false;
        }
        catch (Exception myException)
        {
            mMessagebox = "提示信息！" + myException.Message.ToString().Replace("'", " ");
            vAllOk = false;
        }
        return vAllOk;
    }
    /// <summary>
    /// Called for classes 15 and 36. It splits each row's amount over the number list in the joined
    /// TmType.TmTypeValue, with the same "49." carve-out and dot-count rule as TmPlSetup.
    /// </summary>
    private bool tmPropertyGet(string vtmclassid)
    {
        string cmdstr;
        bool Setup_ok;

        try
        {
            cmdstr = "";
            if (mtmGf)
                cmdstr = "SELECT   Ta.TmTypeId as TmTypeId, sum(Ta.PercentNumJe) as tmje,TmType.TmTypeValue as TmTypeValue,sum(TmFsJeA*PercentNum/10)  as TmFsJe  FROM v_tmwinChipSum AS Ta INNER JOIN TmType  ON (TmType.CoNo = Ta.CoNo) AND  TmType.TmTypeId = Ta.TmTypeId WHERE  Ta.tmDateNo =" + Session["tmwinno"] + " and Ta.CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ")  and Ta.class_id like '" + Session["class_id"] + "%' group by Ta.tmDateNo,Ta.TmClassId,Ta.tmNo,Ta.TmTypeId , TmType.TmTypeValue ORDER BY Ta.TmTypeId ";
            else
                cmdstr = "SELECT   Ta.TmTypeId as TmTypeId, sum(Ta.tmje) as tmje,TmType.TmTypeValue as TmTypeValue,sum(TmFsJeA*PercentNum/10)  as TmFsJe  FROM v_tmwinChipSum AS Ta INNER JOIN TmType  ON (TmType.CoNo = Ta.CoNo) AND  TmType.TmTypeId = Ta.TmTypeId WHERE  Ta.tmDateNo =" + Session["tmwinno"] + " and Ta.CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ")  and Ta.class_id like '" + Session["class_id"] + "%' group by Ta.tmDateNo,Ta.TmClassId,Ta.tmNo,Ta.TmTypeId , TmType.TmTypeValue ORDER BY Ta.TmTypeId ";
            OleDbDataAdapter pd = new OleDbDataAdapter(cmdstr, myConnection);
            DataSet myDataSet = new DataSet();
            pd.Fill(myDataSet, "tmWin");

            for (int i = 0; i < myDataSet.Tables["tmWin"].Rows.Count; i++)
            {

                DataRow myDataRow = myDataSet.Tables["tmWin"].Rows[i];

                bool tm49 = false;
                string tmXtmNo = "";
                tmXtmNo = myDataRow["TmTypeValue"].ToString();

                // Substring test on the whole list; any occurrence of "49." switches on the
                // carve-out.
                if (tmXtmNo.IndexOf("49.") != -1) tm49 = true;

                char[] charSeparators2 = new char[] { '.' };
                string[] vNumbers = tmXtmNo.Split(charSeparators2);
                int vNumberCount = 0;
                decimal vJe49 = 0, vShareJe, vShareFsJe;


                vShareJe = 0;
                vShareFsJe = 0;
                vJe49 = 0;

                // Example: "05.17.29." gives 4 pieces and a count of 3, so tmje 90 gives 30 per
                // number.
                vNumberCount = vNumbers.GetLength(0) - 1;

                if (tm49 == true)
                {
                    vJe49 = decimal.Parse(myDataRow["tmje"].ToString()) / 40;
                    mTmDataJe[49] = mTmDataJe[49] + vJe49;

                    vShareJe = (decimal.Parse(myDataRow["tmje"].ToString()) - vJe49) / vNumberCount;

                }
                else
                    vShareJe = decimal.Parse(myDataRow["tmje"].ToString()) / vNumberCount;

                // FS is divided by the same count, and 49 gets no extra FS.
                vShareFsJe = decimal.Parse(myDataRow["TmFsJe"].ToString()) / vNumberCount;

                foreach (string tmStr in vNumbers)
                {
                    if (tmStr.Trim() != "")
                    {
                        mTmDataJe[int.Parse(tmStr.ToString())] = mTmDataJe[int.Parse(tmStr.ToString())] + vShareJe;
                        mTmFsJe[int.Parse(tmStr.ToString())] = mTmFsJe[int.Parse(tmStr.ToString())] + vShareFsJe;
                    }
                }


            }
            Setup_ok = true;
        }
        catch (OleDbException myOleDbException)
        {
            mMessagebox = "提示信息！" + myOleDbException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }
        catch (Exception myException)
        {
            mMessagebox = "提示信息！" + myException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }

        return Setup_ok;
    }

    /// <summary>
    /// For fixed condition text that has no '?' markers.
    /// </summary>
    private bool tmOtherGet(string vtmclassid)
    {
        return tmOtherGet(vtmclassid, new string[0]);
    }

    /// <summary>
    /// The condition may contain positional '?' markers, which are bound from vClassIdValues in
    /// order.
    /// </summary>
    private bool tmOtherGet(string vtmclassid, string[] vClassIdValues)
    {

        string cmdstr;
        bool Setup_ok;

        try
        {
            cmdstr = "";
            if (mtmGf)
                cmdstr = "SELECT   TmTypeId, sum(PercentNumJe) as tmje , sum(TmTypePlJe)/sum(tmje)  as tmtypepl, sum(TmFsJeA*PercentNum/10)  as TmFsJe FROM v_tmwinChipSum WHERE  tmDateNo =" + Session["tmwinno"] + " and CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ") and class_id like '" + Session["class_id"] + "%' group by tmDateNo,TmClassId,tmNo,TmTypeId  ORDER BY tmclassid,TmTypeId ";
            else
                 cmdstr = "SELECT   TmTypeId, sum(tmje) as tmje , sum(TmTypePlJe)/sum(tmje)  as tmtypepl, sum(TmFsJeA*PercentNum/10)  as TmFsJe FROM v_tmwinChipSum WHERE  tmDateNo =" + Session["tmwinno"] + " and CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ") and class_id like '" + Session["class_id"] + "%' group by tmDateNo,TmClassId,tmNo,TmTypeId  ORDER BY tmclassid,TmTypeId ";
            OleDbDataAdapter pd = new OleDbDataAdapter(cmdstr, myConnection);
            foreach (string vClassIdValue in vClassIdValues)
            {
                // OleDb ignores the name, so the order of these calls alone decides which value
                // fills which marker.
                pd.SelectCommand.Parameters.AddWithValue("?", vClassIdValue);
            }
            DataSet myDataSet = new DataSet();
            pd.Fill(myDataSet, "tmWin");


            for (int i = 0; i < myDataSet.Tables["tmWin"].Rows.Count; i++)
            {

                DataRow myDataRow = myDataSet.Tables["tmWin"].Rows[i];

                // Defaults to true. Cases that set it false spread the whole amount over their own
                // list only, with no fortieth sent to 49.
                bool tm49 = true;
                string tmXtmNo="";

                // Maps each TmTypeId to a fixed dot-terminated number list. An id with no case
                // leaves tmXtmNo empty, which makes the count zero, so the division throws and the
                // whole call returns false.
                switch (myDataRow["TmTypeId"].ToString())
                {
                    case "52":
                        tmXtmNo = "01.03.05.07.09.11.13.15.17.19.21.23.25.27.29.31.33.35.37.39.41.43.45.47.";
                        break;
                    case "53":
                        tmXtmNo = "02.04.06.08.10.12.14.16.18.20.22.24.26.28.30.32.34.36.38.40.42.44.46.48.";
                        break;
                    case "54":
                        tmXtmNo = "25.26.27.28.29.30.31.32.33.34.35.36.37.38.39.40.41.42.43.44.45.46.47.48.";
                        break;
                    case "55":
                        tmXtmNo = "01.02.03.04.05.06.07.08.09.10.11.12.13.14.15.16.17.18.19.20.21.22.23.24.";
                        break;
                    case "56":
                        tmXtmNo = "01.03.05.07.09.10.12.14.16.18.21.23.25.27.29.30.32.34.36.38.41.43.45.47.";
                        break;
                    case "57":
                        tmXtmNo = "02.04.06.08.11.13.15.17.19.20.22.24.26.28.31.33.35.37.39.40.42.44.46.48.";
                        break;
                    case "2101":
                        tmXtmNo = "01.07.13.19.23.29.35.45.";
                        break;
                    case "2102":
                        tmXtmNo = "02.08.12.18.24.30.34.40.46.";
                        break;
                    case "2103":
                        tmXtmNo = "29.30.34.35.40.45.46.";
                        break;
                    case "2104":
                        tmXtmNo = "01.02.07.08.12.13.18.19.23.24.";
                        break;
                    case "2105":
                        tmXtmNo = "05.11.17.21.27.33.39.43.";
                        break;
                    case "2106":
                        tmXtmNo = "06.16.22.28.32.38.44.";
                        break;
                    case "2107":
                        tmXtmNo = "27.28.32.33.38.39.43.44.";
                        break;
                    case "2108":
                        tmXtmNo = "05.06.11.16.17.21.22.";
                        break;
                    case "2109":
                        tmXtmNo = "03.09.15.25.31.37.41.47.";
                        break;
                    case "2110":
                        tmXtmNo = "04.10.14.20.26.36.42.48.";
                        break;
                    case "2111":
                        tmXtmNo = "25.26.31.36.37.41.42.47.48.";
                        break;
                    case "2112":
                        tmXtmNo = "03.04.09.10.14.15.20.";
                        break;
                    case "62":
                        tmXtmNo = "01.02.07.08.12.13.18.19.23.24.29.30.34.35.40.45.46.";
                        tm49 = false;
                        break;
                    case "63":
                        tmXtmNo = "05.06.11.16.17.21.22.27.28.32.33.38.39.43.44.49.";
                        tm49 = false;
                        break;
                    case "64":
                        tmXtmNo = "03.04.09.10.14.15.20.25.26.31.36.37.41.42.47.48.";
                        tm49 = false;
                        break;
                    case "2301":
                        tmXtmNo = "01.11.21.31.41.";
                        tm49 = false;
                        break;
                    case "2302":
                        tmXtmNo = "02.12.22.32.42.";
                        tm49 = false;
                        break;
                    case "2303":
                        tmXtmNo = "03.13.23.33.43.";
                        tm49 = false;
                        break;
                    case "2304":
                        tmXtmNo = "04.14.24.34.44.";
                        tm49 = false;
                        break;
                    case "2305":
                        tmXtmNo = "05.15.25.35.45.";
                        tm49 = false;
                        break;
                    case "2306":
                        tmXtmNo = "06.16.26.36.46.";
                        tm49 = false;
                        break;
                    case "2307":
                        tmXtmNo = "07.17.27.37.47.";
                        tm49 = false;
                        break;
                    case "2308":
                        tmXtmNo = "08.18.28.38.48.";
                        tm49 = false;
                        break;
                    case "2309":
                        tmXtmNo = "09.19.29.39.49.";
                        tm49 = false;
                        break;
                    case "2310":
                        tmXtmNo = "10.20.30.40.";
                        tm49 = false;
                        break;

                    case "2201":
                        tmXtmNo = "01.02.03.04.05.06.07.08.09.";
                        tm49 = false;
                        break;
                    case "2202":
                        tmXtmNo = "10.11.12.13.14.15.16.17.18.19.";
                        tm49 = false;
                        break;
                    case "2203":
                        tmXtmNo = "20.21.22.23.24.25.26.27.28.29.";
                        tm49 = false;
                        break;
                    case "2204":
                        tmXtmNo = "30.31.32.33.34.35.36.37.38.39.";
                        tm49 = false;
                        break;
                    case "2205":
                        tmXtmNo = "40.41.42.43.44.45.46.47.48.49.";
                        tm49 = false;
                        break;




                }


                char[] charSeparators2 = new char[] { '.' };
                string[] vNumbers = tmXtmNo.Split(charSeparators2);
                int vNumberCount = 0;
                decimal vJe49 = 0, vShareJe, vShareFsJe;


                vShareJe = 0;
                vShareFsJe = 0;
                vJe49 = 0;

                // Example: type 2101's list has 9 pieces and a count of 8. With tmje 400, number
                // 49 gets 10, and each listed number gets (400 - 10) / 8 = 48.75.
                vNumberCount = vNumbers.GetLength(0) - 1;

                if (tm49 == true)
                {
                    vJe49 = decimal.Parse(myDataRow["tmje"].ToString()) / 40;
                    mTmDataJe[49] = mTmDataJe[49] + vJe49;

                    vShareJe = (decimal.Parse(myDataRow["tmje"].ToString()) - vJe49) / vNumberCount;

                }
                else
                    vShareJe = decimal.Parse(myDataRow["tmje"].ToString()) / vNumberCount;

                // FS is spread evenly over the list, with no carve-out for 49.
                vShareFsJe = decimal.Parse(myDataRow["TmFsJe"].ToString()) / vNumberCount;

                foreach (string tmStr in vNumbers)
                {
                    // The empty piece after the final dot is skipped; every other piece must parse
                    // as 0..49.
                    if (tmStr.Trim() != "")
                    {
                        mTmDataJe[int.Parse(tmStr.ToString())] = mTmDataJe[int.Parse(tmStr.ToString())] + vShareJe;
                        mTmFsJe[int.Parse(tmStr.ToString())] = mTmFsJe[int.Parse(tmStr.ToString())] + vShareFsJe;
                    }
                }
            }
            Setup_ok = true;
        }
        catch (OleDbException myOleDbException)
        {
            mMessagebox = "提示信息！" + myOleDbException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }
        catch (Exception myException)
        {
            mMessagebox = "提示信息！" + myException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }

        return Setup_ok;
    }
    /// <summary>
    /// Rows are already grouped per number (TmnoValue) and only ChipSupplement = 0 rows are read,
    /// so amounts go straight into the arrays without splitting. Calling it twice, once for 01 and
    /// once for 41, adds both results into the same slots, including the ratio in mTmDataPl.
    /// </summary>
    private bool tmDataGet(string vtmclassid)
    {
        string cmdstr;
        bool Setup_ok;
        try
        {
            cmdstr = "";
            // The tmGf variant sums PercentNumJeA and weights FS by PercentNum / 10. The other
            // variant sums tmje and raw TmFsJeA.
            if (mtmGf)
               cmdstr = "SELECT   TmnoValue, sum(PercentNumJeA) as tmje ,  sum(TmTypePlJe)/sum(tmje)  as tmtypepl ,  sum(TmFsJeA*PercentNum/10)  as TmFsJe FROM v_tmwinChipSum WHERE  tmDateNo =" + Session["tmwinno"] + " and CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ") and class_id like '" + Session["class_id"] + "%' and ChipSupplement =0  group by tmDateNo,TmnoValue  ORDER BY TmnoValue ";
            else
                cmdstr = "SELECT   TmnoValue, sum(tmje) as tmje ,  sum(TmTypePlJe)/sum(tmje)  as tmtypepl,  sum(TmFsJeA)  as TmFsJe FROM v_tmwinChipSum WHERE  tmDateNo =" + Session["tmwinno"] + " and CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ") and class_id like '" + Session["class_id"] + "%' and ChipSupplement =0  group by tmDateNo,TmnoValue  ORDER BY TmnoValue ";
            OleDbDataAdapter pd = new OleDbDataAdapter(cmdstr, myConnection);
            DataSet myDataSet = new DataSet();
            pd.Fill(myDataSet, "tmWin");
            for (int i = 0; i < myDataSet.Tables["tmWin"].Rows.Count; i++)
            {

                DataRow myDataRow = myDataSet.Tables["tmWin"].Rows[i];

                
                // TmnoValue must parse as an integer from 0 to 49; anything else throws, and the
                // method returns false.
                mTmDataJe[int.Parse(myDataRow["TmnoValue"].ToString())] = mTmDataJe[int.Parse(myDataRow["TmnoValue"].ToString())] + decimal.Parse(myDataRow["tmje"].ToString());
                mTmDataPl[int.Parse(myDataRow["TmnoValue"].ToString())] = mTmDataPl[int.Parse(myDataRow["TmnoValue"].ToString())] + decimal.Parse(myDataRow["tmtypepl"].ToString());
                mTmFsJe[int.Parse(myDataRow["TmnoValue"].ToString())] = mTmFsJe[int.Parse(myDataRow["TmnoValue"].ToString())] + decimal.Parse(myDataRow["TmFsJe"].ToString());
            }
            Setup_ok = true;
        }
        catch (OleDbException myOleDbException)
        {
            mMessagebox = "提示信息！" + myOleDbException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }
        catch (Exception myException)
        {
            mMessagebox = "提示信息！" + myException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }

        return Setup_ok;
    }

    /// <summary>
    /// Same query shape as tmDataGet but reads only ChipSupplement = 1 rows. Their amounts go to
    /// mChipSupplementJe instead of mTmDataJe.
    /// </summary>
    private bool tmDataChipSupplementGet(string vtmclassid)
    {
        string cmdstr;
        bool Setup_ok;
        try
        {
            cmdstr = "";
            if (mtmGf)
               cmdstr = "SELECT   TmnoValue, sum(PercentNumJeA) as tmje ,  sum(TmTypePlJe)/sum(tmje)  as tmtypepl ,  sum(TmFsJeA*PercentNum/10)  as TmFsJe FROM v_tmwinChipSum WHERE  tmDateNo =" + Session["tmwinno"] + " and CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ") and class_id like '" + Session["class_id"] + "%' and ChipSupplement =1  group by tmDateNo,TmnoValue  ORDER BY TmnoValue ";
            else
                cmdstr = "SELECT   TmnoValue, sum(tmje) as tmje ,  sum(TmTypePlJe)/sum(tmje)  as tmtypepl,  sum(TmFsJeA)  as TmFsJe FROM v_tmwinChipSum WHERE  tmDateNo =" + Session["tmwinno"] + " and CoNo='" + Session["CoNo"] + "' and (" + vtmclassid + ") and class_id like '" + Session["class_id"] + "%' and ChipSupplement =1  group by tmDateNo,TmnoValue  ORDER BY TmnoValue ";
            OleDbDataAdapter pd = new OleDbDataAdapter(cmdstr, myConnection);
            DataSet myDataSet = new DataSet();
            pd.Fill(myDataSet, "tmWin");
           
            for (int i = 0; i < myDataSet.Tables["tmWin"].Rows.Count; i++)
            {

                DataRow myDataRow = myDataSet.Tables["tmWin"].Rows[i];

                // Because the supplement is kept apart from mTmDataJe but added into mTmFsJe, the
                // je total excludes these rows while the fs total includes them.
                mChipSupplementJe[int.Parse(myDataRow["TmnoValue"].ToString())] = mChipSupplementJe[int.Parse(myDataRow["TmnoValue"].ToString())] + decimal.Parse(myDataRow["tmje"].ToString());
                mTmFsJe[int.Parse(myDataRow["TmnoValue"].ToString())] = mTmFsJe[int.Parse(myDataRow["TmnoValue"].ToString())] + decimal.Parse(myDataRow["TmFsJe"].ToString());
            }
            Setup_ok = true;
        }
        catch (OleDbException myOleDbException)
        {
            mMessagebox = "提示信息！" + myOleDbException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }
        catch (Exception myException)
        {
            mMessagebox = "提示信息！" + myException.Message.ToString().Replace("'", " ");
            Setup_ok = false;
        }

        return Setup_ok;
    }


}
