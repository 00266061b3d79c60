public partial class adminZ_MWebLh_admin_EditChip
{
    protected System.Web.UI.WebControls.Button ButData;
    protected System.Web.UI.WebControls.Label DLParentAdminId;
    protected System.Web.UI.WebControls.Label TableTit;
    protected System.Web.UI.HtmlControls.HtmlSelect SelectTm;
    protected System.Web.UI.HtmlControls.HtmlInputHidden TxtItemValue;
    protected System.Web.UI.WebControls.TextBox TxttmnoMemo;
    protected System.Web.UI.WebControls.TextBox TxttmnoValue;
    protected System.Web.UI.WebControls.TextBox TxttmplValue;
    protected System.Web.UI.WebControls.TextBox Txttmwinje;
}
