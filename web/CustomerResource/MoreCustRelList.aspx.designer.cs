public partial class CustomerResource_MoreCustRelList
{
    protected global::System.Web.UI.WebControls.DropDownList ddlRelationType;
    protected global::System.Web.UI.WebControls.TextBox txtCustName;
    protected global::System.Web.UI.WebControls.HiddenField hdnCustKey;
    protected global::System.Web.UI.WebControls.Button btnSearchCust;
    protected global::System.Web.UI.WebControls.Button btnConfirm;
    protected global::System.Web.UI.WebControls.Button btnDel;
    protected global::System.Web.UI.WebControls.GridView gvMoreCustReleList;
}
