public partial class CustomerResource_RelationCustEmail
{
    protected global::System.Web.UI.WebControls.GridView gvRelation;
    protected global::System.Web.UI.WebControls.Button btnMoreRevalant;
}
