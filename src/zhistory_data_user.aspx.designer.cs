public partial class adminZ_MWebLh_zhistory_data_user
{
    protected System.Web.UI.WebControls.Label ContSumPage;
    protected System.Web.UI.WebControls.Label LabAdminLevel;
    protected System.Web.UI.WebControls.Label date_end;
    protected System.Web.UI.WebControls.Label date_start;
    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected System.Web.UI.HtmlControls.HtmlTable TableA;
}
