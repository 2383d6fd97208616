public partial class SystemSetting_SystemInitPasswordRework
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtOldPassword;
    protected System.Web.UI.WebControls.TextBox txtNewPassword;
    protected System.Web.UI.WebControls.TextBox txtConfirmNewPassword;
    protected System.Web.UI.WebControls.HiddenField oldPwd;
    protected System.Web.UI.WebControls.HiddenField newPwd;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
}
