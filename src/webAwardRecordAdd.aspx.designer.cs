public partial class adminZ_MWebLh_webAwardRecordAdd
{
    protected System.Web.UI.HtmlControls.HtmlInputButton CmdCancel;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.TextBox TextBox2;
    protected System.Web.UI.WebControls.TextBox TextBox3;
    protected System.Web.UI.WebControls.TextBox TextBox4;
    protected System.Web.UI.WebControls.TextBox TextBox5;
    protected System.Web.UI.WebControls.TextBox TextBox6;
    protected System.Web.UI.WebControls.TextBox TextBox7;
    protected System.Web.UI.WebControls.TextBox TmNoN;
    protected System.Web.UI.WebControls.TextBox TtmwinName;
    protected System.Web.UI.WebControls.TextBox Ttmwindate;
    protected System.Web.UI.WebControls.TextBox Ttmwinno;
}
