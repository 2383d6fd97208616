public partial class CustomerResource_MoreContactsList
{
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdAction;
    protected global::System.Web.UI.WebControls.DropDownList ddlContacts;
    protected global::System.Web.UI.WebControls.Button btnConfirm;
    protected global::System.Web.UI.WebControls.Button btnNew;
    protected global::System.Web.UI.WebControls.Button btnDel;
    protected global::System.Web.UI.WebControls.GridView gvContactList;
}
