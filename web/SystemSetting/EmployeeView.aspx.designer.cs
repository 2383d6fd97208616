public partial class SystemSetting_EmployeeView
{
    protected System.Web.UI.WebControls.Label lbEId;
    protected System.Web.UI.WebControls.Label lbEName;
    protected System.Web.UI.WebControls.DropDownList ddlDept;
    protected System.Web.UI.WebControls.Label labDeparment;
    protected System.Web.UI.WebControls.DropDownList ddlJobStetus;
    protected System.Web.UI.WebControls.Label labJobState;
    protected System.Web.UI.WebControls.DropDownList ddlJob;
    protected System.Web.UI.WebControls.Label labJob;
    protected System.Web.UI.WebControls.Label lbTel;
    protected System.Web.UI.WebControls.Label lbPhoneExt;
    protected System.Web.UI.WebControls.Label lblOK;
    protected System.Web.UI.WebControls.Label lbAddr;
    protected System.Web.UI.WebControls.Label lbDesc;
    protected System.Web.UI.WebControls.Label lbUserId;
    protected System.Web.UI.WebControls.Label labUserRole;
    protected System.Web.UI.WebControls.Label labState;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidIsUser;
    protected Usercontrols_EditInfo EditInfo1;
}
