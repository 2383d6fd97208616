public partial class SystemSetting_ProductOutput
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView gvList;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnConfirm;
    protected System.Web.UI.WebControls.HiddenField hfFdOrder;
    protected System.Web.UI.WebControls.HiddenField hfWhere;
}
