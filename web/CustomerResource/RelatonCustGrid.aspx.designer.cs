public partial class CustomerResource_RelatonCustGrid
{
    protected global::System.Web.UI.WebControls.GridView gvRelation;
    protected global::System.Web.UI.WebControls.Button btnMoreRevalant;
    protected global::System.Web.UI.WebControls.Button btnNew;
}
