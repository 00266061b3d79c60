/*
 * Guards a page: it reads the page-row setting and connection string from application state, runs
 * the shared management login check, and sends the browser back when the session's ChipList value
 * is missing or "0". Database errors and other errors become an alert script, with quotes and line
 * breaks replaced by spaces.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class adminZ_MWebLh_ztoday_chip_Download : System.Web.UI.Page
{
    private OleDbConnection myConnection;
    int PageRow = 10;
    int PageCol =1;
    private int NowPage;

    protected void Page_Load(object sender, EventArgs e)
    {
        {
            try {
                {
                   String MyPageRow=Application["MyShowPageRowNumber"].ToString();
                    PageRow = int.Parse(MyPageRow);
                    myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
                    SystemItemClass MySystemItemClass = new SystemItemClass(Application["TimeZone"].ToString());
                    MySystemItemClass.SqlConn = Application["MySqlConn"].ToString();
                    // When Manage_Login_Verification returns false, the load ends here. The
                    // response it produces is decided inside SystemItemClass.
                    if (!MySystemItemClass.Manage_Login_Verification(this.Page, Application["ManageLogoutUrl"].ToString())) { return; }

                       if (Session["ChipList"] == null || Session["ChipList"].ToString() == "0")
                        { Response.Write("<script>history.back()</script>"); return; }
    
                }
            }
            catch(System.Data.OleDb.OleDbException E2) {
                Response.Write("<script>alert('提示信息！ " + E2.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + " ')</script>");
            }
            catch(System.Exception E) {
                Response.Write("<script>alert('错误信息！ " + E.Message.ToString().Replace("'", " ").Replace("\r\n", " ") + "')</script>");
            }
    }
    }
}
