public partial class SystemSetting_MessageRecordInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlTableRow trTitle;
    protected System.Web.UI.HtmlControls.HtmlTableRow trAttachment;
    protected System.Web.UI.WebControls.TextBox txtTitle;
    protected Lorrolio.CRMS.Common.Controls.KYlabel klbRecipient;
    protected System.Web.UI.WebControls.Label lblSmsRecipient;
    protected System.Web.UI.WebControls.TextBox txtRecipient;
    protected Lorrolio.CRMS.Common.Controls.KYlabel klbContent;
    protected System.Web.UI.WebControls.Label lblSmsContent;
    protected System.Web.UI.WebControls.TextBox txtContent;
    protected System.Web.UI.WebControls.Label lblAttachment;
}
