public partial class adminZ_MWebLh_ztoday_chip_go
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Tj;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Order;
    protected System.Web.UI.HtmlControls.HtmlSelect DDPage;
    protected System.Web.UI.WebControls.Label ContSumPage;
    protected System.Web.UI.WebControls.Label LabReftime;
    protected System.Web.UI.HtmlControls.HtmlSelect retime;
    protected System.Web.UI.HtmlControls.HtmlTableCell TdtmnoCount_a;
    protected System.Web.UI.HtmlControls.HtmlTableCell Tdtmje_a;
    protected System.Web.UI.HtmlControls.HtmlTableCell TdTmTypePlje_a;
    protected System.Web.UI.HtmlControls.HtmlTableCell TdTmTypeFs_a;
    protected System.Web.UI.HtmlControls.HtmlTableCell TdTmjePercent_a;
    protected System.Web.UI.WebControls.Button ButOk;
    protected System.Web.UI.HtmlControls.HtmlTableCell TdtmnoCount_s;
    protected System.Web.UI.HtmlControls.HtmlTableCell Tdtmje_s;
    protected System.Web.UI.HtmlControls.HtmlTableCell TdTmTypePlje_s;
    protected System.Web.UI.HtmlControls.HtmlTableCell TdTmTypeFs_s;
    protected System.Web.UI.HtmlControls.HtmlTableCell TdTmjePercent_s;
    protected System.Web.UI.HtmlControls.HtmlInputText WagerTxt;
    protected System.Web.UI.HtmlControls.HtmlInputText TxtButData;
    protected System.Web.UI.HtmlControls.HtmlTable TableA;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
