public partial class SalesBehavior_ActivityOpinion
{
    protected System.Web.UI.WebControls.TextBox txtContent;
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblMsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
}
