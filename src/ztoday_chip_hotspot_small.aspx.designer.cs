public partial class adminZ_MWebLh_ztoday_chip_hotspot_small
{
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm0;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm1;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm2;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm3;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm4;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm5;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm6;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm7;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm8;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox Chktm9;
    protected System.Web.UI.HtmlControls.HtmlInputCheckBox chkall;
}
