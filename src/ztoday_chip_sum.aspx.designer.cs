public partial class adminZ_MWebLh_ztoday_chip_sum
{
    protected System.Web.UI.WebControls.Label ContSumPage;
    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Order;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Tj;
    protected System.Web.UI.HtmlControls.HtmlTable TableA;
}
