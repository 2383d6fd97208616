public partial class SystemSetting_CustSearchSettings
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtCustNameLength;
    protected System.Web.UI.WebControls.TextBox txtPhoneLength;
    protected System.Web.UI.WebControls.TextBox txtContactLength;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.HtmlControls.HtmlTableRow trAdd;
    protected System.Web.UI.WebControls.TextBox txtName;
    protected System.Web.UI.WebControls.Button btnNew;
    protected System.Web.UI.WebControls.GridView gvActivity;
    protected ValraLix.AspNetPager pageItem;
    protected System.Web.UI.WebControls.Button btnDelete;
    protected System.Web.UI.HtmlControls.HtmlTableRow trRemark;
    protected System.Web.UI.WebControls.Button btnReset;
    protected System.Web.UI.WebControls.Label lblErrorMsg;
}
