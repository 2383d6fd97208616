public partial class SystemSetting_ProductExport
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtProductNo;
    protected System.Web.UI.WebControls.TextBox txtProductName;
    protected System.Web.UI.WebControls.DropDownList ddlProType;
    protected System.Web.UI.WebControls.TextBox txtStartPrice;
    protected System.Web.UI.WebControls.TextBox txtEndPrice;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnExportUp;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvProduct;
    protected ValraLix.AspNetPager pageUser;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnExport;
    protected System.Web.UI.WebControls.HiddenField hfWhere1;
    protected System.Web.UI.WebControls.HiddenField hfWhere;
    protected System.Web.UI.WebControls.HiddenField hfFdOrder;
    protected System.Web.UI.WebControls.HiddenField hfSortField;
    protected System.Web.UI.WebControls.HiddenField hfSortDirection;
}
