public partial class SystemSetting_EmailSendInterval
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtInterval;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqInterval;
    protected System.Web.UI.WebControls.CompareValidator cvInterval;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
