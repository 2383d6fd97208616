public partial class SystemSetting_RecordingSettings
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtPath;
    protected System.Web.UI.WebControls.RegularExpressionValidator validPath;
    protected System.Web.UI.WebControls.TextBox txtInterval;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
