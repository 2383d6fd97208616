public partial class CustomerResource_CustPublicList
{
    protected global::System.Web.UI.WebControls.HiddenField hfModuleID;
    protected global::System.Web.UI.WebControls.HiddenField hfload;
    protected global::System.Web.UI.WebControls.HiddenField hfFdOrder;
    protected global::System.Web.UI.WebControls.HiddenField hfViewType;
    protected global::System.Web.UI.WebControls.HiddenField hfWhere;
    protected global::System.Web.UI.WebControls.HiddenField hfIsSearch;
    protected global::System.Web.UI.WebControls.HiddenField hiddisplay;
    protected global::System.Web.UI.WebControls.HiddenField hfSortField;
    protected global::System.Web.UI.WebControls.HiddenField hfSortDirection;
    protected global::System.Web.UI.WebControls.DropDownList drpAllSearch;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    protected global::Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected global::System.Web.UI.WebControls.Button btnAllocToYourself;
    protected global::System.Web.UI.WebControls.Button btnAllocToYourselfUp;
    protected global::System.Web.UI.WebControls.GridView gvCustList;
    protected global::ValraLix.AspNetPager pageCustomer;
}
