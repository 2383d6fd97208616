public partial class SalesBehavior_SelectOpportunity
{
    protected System.Web.UI.WebControls.HiddenField hfModuleID;
    protected System.Web.UI.WebControls.HiddenField hfIsSearch;
    protected System.Web.UI.WebControls.DropDownList drpAllSearch;
    protected Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvOpportunity;
    protected ValraLix.AspNetPager pageOpp;
}
