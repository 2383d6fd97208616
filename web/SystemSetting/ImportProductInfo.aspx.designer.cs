public partial class SystemSetting_ImportProductInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.FileUpload myFile;
    protected System.Web.UI.WebControls.Image imgWarn;
    protected System.Web.UI.HtmlControls.HtmlAnchor HPFormat;
    protected System.Web.UI.HtmlControls.HtmlImage imgFormat;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdMsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnImport;
}
