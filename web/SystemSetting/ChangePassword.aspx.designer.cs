public partial class SystemSetting_ChangePassword
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtUserID;
    protected System.Web.UI.WebControls.TextBox txtOldPassword;
    protected System.Web.UI.WebControls.TextBox txtNewPassword;
    protected System.Web.UI.WebControls.TextBox txtConfirmNewPassword;
    protected System.Web.UI.WebControls.HiddenField oldPwd;
    protected System.Web.UI.WebControls.HiddenField newPwd;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnClose;
}
