public partial class CustomerResource_ResourceAllocList
{
    protected global::System.Web.UI.WebControls.HiddenField hfModuleID;
    protected global::System.Web.UI.WebControls.HiddenField hiddisplay;
    protected global::System.Web.UI.WebControls.HiddenField hfIsSearch;
    protected global::System.Web.UI.WebControls.HiddenField hfSortField;
    protected global::System.Web.UI.WebControls.HiddenField hfSortDirection;
    protected global::System.Web.UI.WebControls.DropDownList drpAllSearch;
    protected global::Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    protected global::System.Web.UI.WebControls.TextBox Txt_justly;
    protected global::System.Web.UI.WebControls.Button btnReAlloc_Up;
    protected global::System.Web.UI.WebControls.GridView gvResourceAlloc;
    protected global::System.Web.UI.WebControls.Button btnReAlloc;
    protected global::ValraLix.AspNetPager pager;
}
