public partial class CustomerResource_RecordInfo
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl topEditDiv;
    protected global::System.Web.UI.WebControls.HyperLink btnEdit;
    protected global::System.Web.UI.WebControls.TextBox txtCallNo;
    protected global::System.Web.UI.WebControls.TextBox txtCallTime;
    protected global::System.Web.UI.WebControls.TextBox txtCustName;
    protected global::System.Web.UI.WebControls.HiddenField RE_CUST_KEY;
    protected global::Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator Required2;
    protected global::System.Web.UI.WebControls.Button btnSearchCust;
    protected global::System.Web.UI.WebControls.TextBox txtClientName;
    protected global::System.Web.UI.WebControls.HiddenField RE_CCM_KEY;
    protected global::System.Web.UI.WebControls.Button btnSearchCCM;
    protected global::System.Web.UI.WebControls.TextBox txtOwner;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.HiddenField hfWarningMsg;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Button btnSave1;
    protected global::System.Web.UI.WebControls.Button btnClose;
}
