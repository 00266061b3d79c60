public partial class adminZ_MWebLh_WebAwardNext
{
    protected System.Web.UI.WebControls.Button ButData;
    protected System.Web.UI.WebControls.CheckBox ChkAutoextClearZreo;
    protected System.Web.UI.WebControls.CheckBox ChkAutoextPlayWin;
    protected System.Web.UI.HtmlControls.HtmlInputButton CmdCancel;
    protected System.Web.UI.HtmlControls.HtmlGenericControl MyTbody;
    protected System.Web.UI.HtmlControls.HtmlGenericControl ServerDate;
    protected System.Web.UI.WebControls.Label TManageDate;
    protected System.Web.UI.WebControls.Label labMsgbox;
    protected System.Web.UI.WebControls.TextBox TtmManageMemo;
    protected System.Web.UI.WebControls.TextBox TtmwinName;
    protected System.Web.UI.WebControls.TextBox Ttmwindate;
    protected System.Web.UI.WebControls.TextBox Ttmwinend;
    protected System.Web.UI.WebControls.TextBox Ttmwinmemo;
    protected System.Web.UI.WebControls.TextBox Ttmwinno;
    protected System.Web.UI.WebControls.TextBox Ttmwinstart;
    protected System.Web.UI.WebControls.TextBox Ttmwinzmend;
    protected System.Web.UI.HtmlControls.HtmlInputText TtmwindateTH;
    protected System.Web.UI.HtmlControls.HtmlInputText TtmwindateTM;
    protected System.Web.UI.HtmlControls.HtmlInputText TtmwinendTH;
    protected System.Web.UI.HtmlControls.HtmlInputText TtmwinendTM;
    protected System.Web.UI.HtmlControls.HtmlInputText TtmwinstartTH;
    protected System.Web.UI.HtmlControls.HtmlInputText TtmwinstartTM;
    protected System.Web.UI.HtmlControls.HtmlInputText TtmwinzmendTH;
    protected System.Web.UI.HtmlControls.HtmlInputText TtmwinzmendTM;
    protected System.Web.UI.HtmlControls.HtmlInputText TxtDelayTime;
    protected System.Web.UI.HtmlControls.HtmlInputText TxtUrlWinNoInfo;
}
