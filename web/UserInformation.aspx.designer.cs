public partial class UserInformation
{
    protected System.Web.UI.WebControls.Label labEmployeeID;
    protected System.Web.UI.WebControls.Label labEmployeeName;
    protected System.Web.UI.WebControls.TextBox txtTelephone;
    protected System.Web.UI.WebControls.TextBox txtTelephoneExt;
    protected System.Web.UI.WebControls.Label labExtError;
    protected System.Web.UI.WebControls.Label labDepartment;
    protected System.Web.UI.WebControls.Label labJob;
    protected System.Web.UI.WebControls.TextBox txtAddress;
    protected System.Web.UI.WebControls.Label labUserName;
    protected System.Web.UI.WebControls.TextBox txtOldPassword;
    protected System.Web.UI.WebControls.TextBox txtPassword;
    protected System.Web.UI.WebControls.TextBox txtConfirmPassword;
    protected System.Web.UI.WebControls.Label labError;
    protected System.Web.UI.WebControls.Label labRole;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
