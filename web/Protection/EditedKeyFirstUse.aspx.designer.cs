public partial class Protection_EditedKeyFirstUse
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtEmpolyeeName;
    protected System.Web.UI.WebControls.Button btnSearchEmp;
    protected System.Web.UI.WebControls.Label lbMsg;
    protected System.Web.UI.WebControls.Button btnConfirm;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.WebControls.Button btnClose;
}
