public partial class SystemSetting_EmployeeEdit
{
    protected System.Web.UI.WebControls.TextBox txtEmpNo;
    protected System.Web.UI.WebControls.TextBox txtEmpName;
    protected System.Web.UI.WebControls.DropDownList ddlDept;
    protected System.Web.UI.WebControls.DropDownList ddlJobStetus;
    protected System.Web.UI.WebControls.DropDownList ddlJob;
    protected System.Web.UI.WebControls.TextBox txtTel;
    protected System.Web.UI.WebControls.TextBox txtPhoneExt;
    protected System.Web.UI.WebControls.CheckBox cbxSMSService;
    protected System.Web.UI.WebControls.TextBox txtAddr;
    protected System.Web.UI.WebControls.TextBox txtDesc;
    protected System.Web.UI.WebControls.CheckBox ckbIsUser;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidValue;
    protected System.Web.UI.HtmlControls.HtmlTableRow rowUserInfo;
    protected System.Web.UI.HtmlControls.HtmlTableRow rosUserInfoPass;
    protected System.Web.UI.WebControls.TextBox txtUserName;
    protected System.Web.UI.WebControls.DropDownList drpRole;
    protected System.Web.UI.WebControls.CheckBox chkUnActive;
    protected System.Web.UI.WebControls.TextBox txtPassword;
    protected System.Web.UI.WebControls.TextBox txtConfrim;
    protected Usercontrols_EditInfo EditInfo1;
    protected System.Web.UI.WebControls.Button btnSave;
}
