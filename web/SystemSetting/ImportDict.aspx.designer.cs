public partial class ImportDict
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected Lorrolio.CRMS.Common.Controls.KYButton KYbtnNext;
}
