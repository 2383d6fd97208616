public partial class SystemSetting_EmailAndSMSParSetting
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtSMSAcount;
    protected Lorrolio.CRMS.Common.Controls.KYRangeValidator KYRange_sms;
    protected System.Web.UI.WebControls.TextBox txtSMSGroupAcount;
    protected System.Web.UI.WebControls.CustomValidator CV_SMSGroup;
    protected System.Web.UI.WebControls.TextBox txtEmailAcount;
    protected Lorrolio.CRMS.Common.Controls.KYRangeValidator KYRange_email;
    protected System.Web.UI.WebControls.CheckBoxList cbl_sms;
    protected System.Web.UI.WebControls.CheckBoxList cbl_email;
    protected System.Web.UI.WebControls.RadioButtonList rblAlert_sms;
    protected System.Web.UI.WebControls.RadioButtonList rblAlert_email;
    protected System.Web.UI.WebControls.HiddenField hfd_temp;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
