public partial class CustomerResource_MoreCustRecordList
{
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.Button btnClose;
    protected global::System.Web.UI.WebControls.GridView gvRecordList;
    protected global::ValraLix.AspNetPager pageLog;
}
