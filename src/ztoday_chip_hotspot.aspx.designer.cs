public partial class adminZ_MWebLh_ztoday_chip_hotspot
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
    protected System.Web.UI.WebControls.Label LabNowDate;
    protected System.Web.UI.WebControls.Label LabXyndyy;
    protected System.Web.UI.WebControls.Label Labxynd;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Labtmwindate;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Labtmwinno;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Gf;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Item;
    protected System.Web.UI.HtmlControls.HtmlSelect Select_Order;
    protected System.Web.UI.HtmlControls.HtmlInputText TxtButData;
    protected System.Web.UI.HtmlControls.HtmlInputText WagerTxt;
    protected System.Web.UI.WebControls.TextBox TxtMaxMoney;
    protected System.Web.UI.HtmlControls.HtmlTable glist_table;
}
