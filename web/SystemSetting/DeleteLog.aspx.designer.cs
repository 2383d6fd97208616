public partial class SystemSetting_DeleteLog
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Image imgWarn;
    protected System.Web.UI.WebControls.TextBox txtFlagDT;
    protected System.Web.UI.WebControls.Button btnDeleteLog;
}
