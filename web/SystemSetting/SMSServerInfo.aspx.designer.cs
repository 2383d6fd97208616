public partial class SystemSetting_SMSServerInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtLoginID;
    protected System.Web.UI.WebControls.TextBox txtPassword;
    protected System.Web.UI.WebControls.HiddenField pwdState;
    protected System.Web.UI.WebControls.DropDownList ddlSmsType;
    protected System.Web.UI.WebControls.TextBox txtBatchLength;
    protected System.Web.UI.WebControls.TextBox txtSplit;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnUpdate;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnCancel;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnTest;
}
