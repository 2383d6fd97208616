public partial class SystemSetting_ProductList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.HiddenField hfModuleID;
    protected System.Web.UI.WebControls.DropDownList drpAllSearch;
    protected Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNewUp;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDeleteUp;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvProduct;
    protected ValraLix.AspNetPager pageUser;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDelete;
}
