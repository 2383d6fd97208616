public partial class CustomerResource_RelateActivity
{
    protected global::System.Web.UI.WebControls.GridView gvActivity;
    protected global::System.Web.UI.WebControls.Button btnNew;
    protected global::System.Web.UI.WebControls.Button btnMoreRevalant;
    protected global::System.Web.UI.WebControls.Button btnXsel;
}
