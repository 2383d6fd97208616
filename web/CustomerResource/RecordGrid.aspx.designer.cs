public partial class CustomerResource_RecordGrid
{
    protected global::System.Web.UI.WebControls.GridView gvRecordList;
    protected global::System.Web.UI.WebControls.Button btnMoreRecord;
}
