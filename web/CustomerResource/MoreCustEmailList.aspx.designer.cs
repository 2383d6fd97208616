public partial class CustomerResource_MoreCustEmailList
{
    protected global::System.Web.UI.WebControls.GridView gvCommunicat;
    protected global::ValraLix.AspNetPager pager;
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.Button btnClose;
}
