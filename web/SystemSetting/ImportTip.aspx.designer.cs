public partial class ImportTip
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected Lorrolio.CRMS.Common.Controls.KYlabel kyLblTip;
    protected Lorrolio.CRMS.Common.Controls.KYButton KYBtnContinue;
}
