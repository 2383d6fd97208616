public partial class SystemSetting_SmsMailSettings
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.CheckBoxList cblSms;
    protected System.Web.UI.WebControls.CheckBoxList cblEmail;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnUpdate;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnCancel;
}
