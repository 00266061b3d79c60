/*
 * Handles an admin page that records one draw result in the TmNoKJ table through OLE DB. Page_Load
 * wires the cancel button back to the referring page and creates the connection from the
 * "MySqlConn" application setting. It then checks the manager login and rejects sessions whose
 * AdminLevel is not "0". TmOk_Click reads the draw number and seven numbers from text boxes and
 * derives five category codes from them. It writes these with the manager and company fields in
 * one parameterized insert, and reports success or errors through script alerts.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_MWebLh_webAwardRecordAdd : System.Web.UI.Page
{
    private string[] imagesball;
    private OleDbConnection myConnection;

    private string[] MTmball=  new string[50];
    private string[] MTmproperty = new string[50];

    protected void Page_Load(object sender, EventArgs e)
    {
        //按返回键返回上一个页面
        if (Request.UrlReferrer != Request.Url)
        {
            String referrerUrl = "";
            if (Request.UrlReferrer != null && (Request.UrlReferrer.Scheme == Uri.UriSchemeHttp || Request.UrlReferrer.Scheme == Uri.UriSchemeHttps))
            {
                referrerUrl = Request.UrlReferrer.ToString();
            }
            // Only an http or https referrer is used as the cancel target. JavaScriptStringEncode
            // escapes it so quotes in the URL cannot end the inline script string.
            this.CmdCancel.Attributes.Add("onclick", "document.location='" + HttpUtility.JavaScriptStringEncode(referrerUrl) + "'");
        }


        // The connection is created on every request, including postbacks, because TmOk_Click uses
        // this field. It is opened only just before the insert.
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());

        SystemItemClass mySystemConfigClass = new SystemItemClass(Application["TimeZone"].ToString());
        mySystemConfigClass.SqlConn = Application["MySqlConn"].ToString();

        // When the shared login check reports failure, the handler stops here and the level check
        // below does not run.
        if (!mySystemConfigClass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString()))
            return;

        if (Session["AdminLevel"].ToString() != "0")
        {
            // A session whose level is not "0" is sent back with history.back(). Response.End then
            // stops the request, so a click handler on this postback never runs.
            Response.Write("<script>history.back()</script>");
            Response.End();
        }
    }

    protected void TmOk_Click(object sender, EventArgs e)
    {
        
        try
        {

            int i;
            // TmNoN must hold exactly 7. A non-numeric value throws and is reported by the general
            // catch at the end.
            i = int.Parse(TmNoN.Text);

            if (i != 7)
            {
                Response.Write("<script>alert('请写入开奖号吗！')</script>");
                return;
            }

          
            int tmwinno; //开奖号期
            tmwinno = int.Parse(Ttmwinno.Text);
            String Vtmwinno;
            Vtmwinno = "";

            // A period number with fewer than four digits gets the two-digit year of the
            // configured time zone in front, padded to three digits. For example, 12 becomes the
            // year digits followed by "012".
            if (tmwinno.ToString().Length < 4)
            {
                Vtmwinno = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yy") + tmwinno.ToString("000");
            }
            else
            {

                Vtmwinno = tmwinno.ToString();
            }

           
            // The text box is rewritten with the number as it will be stored. Because of
            // int.Parse, a leading zero in the year prefix is dropped.
            Ttmwinno.Text = int.Parse(Vtmwinno).ToString();


            string  TmZmDa="0";
            string TmZmXa="0";
            string TmZmHeda="0";
            string TmZmSumda="0";
            string TmZmSumxa="0";


            if (i == 7)
            {
                string TmZmSum;
                TmZmSum = "0";

                // Adds TextBox1 through TextBox7, found by ID, into a running total kept as a
                // string. Any empty or non-numeric box throws here and goes to the general catch.
                for (int a = 1; a <= 7; a++)
                {
                    TextBox tb;
                    tb = (TextBox)this.FindControl("TextBox" + a.ToString());
                    int b;
                    b = int.Parse(TmZmSum) + int.Parse(tb.Text);
                    TmZmSum = b.ToString();
                }

                // TextBox7 is classified in this order: exactly 49 gives "he", 24 or less gives
                // "xa", and anything else gives "da". For example, 30 gives "da".
                if (int.Parse(this.TextBox7.Text) == 49)
                {
                    TmZmDa = "he";
                }
                else if (int.Parse(this.TextBox7.Text) <= 24)
                {
                    TmZmDa = "xa";
                }
                else
                {
                    TmZmDa = "da";
                }


                int z1;
                // Parity of TextBox7. For 30, the remainder is 0, so the code is "sa". The value
                // 49 is checked first and always gives "he".
                z1 = int.Parse(this.TextBox7.Text) % 2;

                if (int.Parse(this.TextBox7.Text) == 49)
                {
                    TmZmXa = "he";
                }
                else if (z1 == 1)
                {
                    TmZmXa = "dr";
                }
                else
                {
                    TmZmXa = "sa";
                }


                int z2;
                // Padding to two characters lets a one-digit number be split into two digits. "7"
                // becomes "07", the digit sum is 0+7=7, which is odd, so the code is "dr". For 30,
                // the sum is 3+0=3, which also gives "dr".
                string tm7 = TextBox7.Text.Trim().PadLeft(2, '0');
                z2 = (int.Parse(tm7.Substring(0, 1)) + int.Parse(tm7.Substring(1, 1))) % 2;
                if (int.Parse(this.TextBox7.Text) == 49)
                {
                    TmZmHeda = "he";
                }
                else if (z2 == 1)
                {
                    TmZmHeda = "dr";
                }
                else
                {
                    TmZmHeda = "sa";
                }

                // The total of all seven numbers is compared with 175. For example,
                // 1+2+3+4+5+6+7=28 gives "xa", and 28 is even, so the next check gives "sa".
                if (int.Parse(TmZmSum) >= 175)
                {
                    TmZmSumda = "da";
                }
                else
                {
                    TmZmSumda = "xa";
                }


                int c1;
                c1 = int.Parse(TmZmSum) % 2;


                if (c1 == 1)
                {
                    TmZmSumxa = "dr";
                }
                else
                {
                    TmZmSumxa = "sa";
                }


                String TmZma;
                String TmZmb;
                String TmZmc;
                String TmZmd;
                String TmZme;
                String TmZmf;
                String TmZmm;

                TmZma = "0";
                TmZmb = "0";
                TmZmc = "0";
                TmZmd = "0";
                TmZme = "0";
                TmZmf = "0";
                TmZmm = "0";

                // Each number defaults to "0" and is replaced by the box text when that text is
                // not empty.
                if (TextBox1.Text != "")
                {
                    TmZma = TextBox1.Text;
                }
                if (TextBox2.Text != "")
                {
                    TmZmb = TextBox2.Text;
                }
                if (TextBox3.Text != "")
                {
                    TmZmc = TextBox3.Text;
                }
                if (TextBox4.Text != "")
                {
                    TmZmd = TextBox4.Text;
                }
                if (TextBox5.Text != "")
                {
                    TmZme = TextBox5.Text;
                }
                if (TextBox6.Text != "")
                {
                    TmZmf = TextBox6.Text;
                }
                if (TextBox7.Text != "")
                {
                    TmZmm = TextBox7.Text;
                }



                string StrSQLinsert;
                // OLE DB binds "?" placeholders by position, not by name. The AddWithValue calls
                // below must stay in the same order as this column list.
                StrSQLinsert = "Insert into TmNoKJ (TmNo, TmDate, tmwinName, TmZma, TmZmb, TmZmc, TmZmd, TmZme, TmZmf, TmZm,   TmZmDa, TmZmXa, TmZmHeda, TmZmSumda, TmZmSumxa, TmZmSum ,  ManageId,ManageName, ManageDate, CONO ) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";


                //写入数据库
                myConnection.Open();
                OleDbCommand myCommandinsert = new OleDbCommand(StrSQLinsert, myConnection);
                myCommandinsert.Parameters.AddWithValue("@TmNo", Ttmwinno.Text);
                myCommandinsert.Parameters.AddWithValue("@TmDate", Ttmwindate.Text);
                myCommandinsert.Parameters.AddWithValue("@tmwinName", TtmwinName.Text);
                myCommandinsert.Parameters.AddWithValue("@TmZma", TmZma);
                myCommandinsert.Parameters.AddWithValue("@TmZmb", TmZmb);
                myCommandinsert.Parameters.AddWithValue("@TmZmc", TmZmc);
                myCommandinsert.Parameters.AddWithValue("@TmZmd", TmZmd);
                myCommandinsert.Parameters.AddWithValue("@TmZme", TmZme);
                myCommandinsert.Parameters.AddWithValue("@TmZmf", TmZmf);
                myCommandinsert.Parameters.AddWithValue("@TmZm", TmZmm);
                myCommandinsert.Parameters.AddWithValue("@TmZmDa", TmZmDa);
                myCommandinsert.Parameters.AddWithValue("@TmZmXa", TmZmXa);
                myCommandinsert.Parameters.AddWithValue("@TmZmHeda", TmZmHeda);
                myCommandinsert.Parameters.AddWithValue("@TmZmSumda", TmZmSumda);
                myCommandinsert.Parameters.AddWithValue("@TmZmSumxa", TmZmSumxa);
                myCommandinsert.Parameters.AddWithValue("@TmZmSum", TmZmSum);
                // Manager id and name come from the session. Convert.ToString is used here, while
                // CoNo is read with ToString().
                myCommandinsert.Parameters.AddWithValue("@ManageId", Convert.ToString(Session["AdminId"]));
                myCommandinsert.Parameters.AddWithValue("@ManageName", Convert.ToString(Session["AdminName"]));
                // The management timestamp is stored as formatted text in the configured time
                // zone, not as a DateTime value.
                myCommandinsert.Parameters.AddWithValue("@ManageDate", ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                myCommandinsert.Parameters.AddWithValue("@CONO", Session["CoNo"].ToString());
                myCommandinsert.ExecuteNonQuery();
                myConnection.Close();
                Response.Write("<script>alert('写入完成！')</script>");
            }


        }
        catch (OleDbException OleDbErr)
        {

            // Closes the connection opened before the insert. Single quotes and CRLF in the
            // message are replaced with spaces so the alert script stays valid.
            myConnection.Close();
            Response.Write("<script>alert('提示信息！ " + OleDbErr.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");

            return;
        }
        catch (Exception Err)
        {
            // Covers parse failures and any other non-database error. It uses the same quote and
            // line-break replacement as the database error alert.
            Response.Write("<script>alert('错误信息！ " + Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
        }



    }
}
