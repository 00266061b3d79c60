/*
 * Sets the checkboxes of a filter page from the tmclassid query value after SystemItemClass
 * confirms the manager login. Page_Load returns early when that check fails, or when the session
 * is neither AdminLevel "0" nor TmStop "play". Any exception becomes a JavaScript alert, with
 * quotes and line breaks removed from the message.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class adminZ_MWebLh_ztoday_chip_hotspot_small : Page, IRequiresSessionState
{
    private OleDbConnection myConnection;

    public string mTmInMoney = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass mySystemItem = new SystemItemClass(Application["TimeZone"].ToString());
            mySystemItem.SqlConn = Application["MySqlConn"].ToString();
            if (mySystemItem.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()) == false) return;

            // Either condition lets the page continue, so AdminLevel "0" proceeds whatever TmStop
            // holds; a missing session key makes ToString throw, which ends in the alert.
            if (Session["AdminLevel"].ToString() != "0" && (Session["TmStop"].ToString() != "play")) return;

            string vClassId = "all";
            if (Request.QueryString["tmclassid"] != null)
            { vClassId = Request.QueryString["tmclassid"].ToString(); }

            // Without tmclassid the value is "all", and only chkall gets checked.
            if (vClassId == "all")
            {
                chkall.Checked = true;
            }
            else
            {
                // These four use substring search, so they match anywhere in the value: "101.02"
                // checks Chktm0 as well as Chktm1.
                if (vClassId.IndexOf("01") != -1) { Chktm0.Checked = true; }
                if (vClassId.IndexOf("41") != -1) { Chktm9.Checked = true; }
                if (vClassId.IndexOf("20") != -1) { Chktm5.Checked = true; }
                if (vClassId.IndexOf("15") != -1) { Chktm4.Checked = true; }

                string[] vTypeStr;
                // The value is a dot-separated list: "02.41" gives "02" and "41", and empty pieces
                // from leading, trailing or doubled dots are skipped.
                vTypeStr = vClassId.Split('.');
                vClassId = "";
                foreach (string vT in vTypeStr)
                {
                    if (vT.Trim() != "")
                    {
                        // For "02.41" this builds "tmclassid ='02' or tmclassid ='41' or ", ending
                        // in a trailing or.
                        vClassId = vClassId + "tmclassid ='" + vT.Trim() + "' or ";
                        // Exact-match codes; "41" is also caught by the IndexOf check above, and
                        // checking Chktm9 twice changes nothing.
                        switch (vT.Trim())
                        {
                            case "02":
                                Chktm1.Checked = true; break;
                            case "03":
                                Chktm2.Checked = true; break;
                            case "04":
                                Chktm3.Checked = true; break;
                            case "14":
                                Chktm6.Checked = true; break;
                            case "21":
                                Chktm7.Checked = true; break;
                            case "25":
                                Chktm8.Checked = true; break;
                            case "41":
                                Chktm9.Checked = true; break;
                        }
                    }
                }
            }


        }
        catch (OleDbException Ex)
        {
            // Quotes and CRLF become spaces so the text fits inside the single-quoted, one-line
            // alert call.
            Response.Write("<script>alert('提示信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
        }
        catch (Exception Ex)
        {
            Response.Write("<script>alert('错误信息！ " + Ex.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }
    }
}
