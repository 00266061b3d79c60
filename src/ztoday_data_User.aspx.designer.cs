public partial class adminZ_MWebLh_ztoday_data_User
{
    protected System.Web.UI.WebControls.Label ContSumPage;
    protected System.Web.UI.WebControls.Label LabAdminLevel;
    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected System.Web.UI.HtmlControls.HtmlTable TableA;
}
