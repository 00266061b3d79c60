public partial class adminZ_MWebLh_WebWinResult
{
    protected System.Web.UI.HtmlControls.HtmlInputButton CmdAddWinResul;
    protected System.Web.UI.WebControls.Label ContSumPage;
    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected System.Web.UI.HtmlControls.HtmlTable TableA;
}
