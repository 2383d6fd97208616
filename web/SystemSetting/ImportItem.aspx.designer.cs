public partial class ImportItem
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected Lorrolio.CRMS.Common.Controls.KYButton KYBtnExport;
    protected System.Web.UI.WebControls.GridView gvCustList;
    protected ValraLix.AspNetPager pageImportMain;
}
