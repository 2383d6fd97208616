public partial class SystemSetting_UserInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtNow;
    protected System.Web.UI.WebControls.TextBox txtEmpNo;
    protected System.Web.UI.WebControls.TextBox txtEmpName;
    protected System.Web.UI.WebControls.DropDownList ddlNation;
    protected System.Web.UI.WebControls.DropDownList ddlSex;
    protected System.Web.UI.WebControls.TextBox txtTel;
    protected System.Web.UI.WebControls.TextBox txtExt;
    protected System.Web.UI.WebControls.TextBox txtMobile;
    protected System.Web.UI.WebControls.TextBox txtBirthday;
    protected Usercontrols_department ddlDept;
    protected System.Web.UI.WebControls.DropDownList ddlJobStatus;
    protected System.Web.UI.WebControls.DropDownList ddlPost;
    protected System.Web.UI.WebControls.Label lblHomeStyle;
    protected System.Web.UI.WebControls.DropDownList ddlHomePageStyle;
    protected System.Web.UI.WebControls.TextBox txtAddr;
    protected System.Web.UI.WebControls.TextBox txtEmail;
    protected System.Web.UI.WebControls.TextBox txtEmpRemarks;
    protected System.Web.UI.WebControls.HiddenField hfMailSettingRemark;
    protected System.Web.UI.WebControls.TextBox txtDisplayName;
    protected System.Web.UI.WebControls.TextBox txtServer;
    protected System.Web.UI.WebControls.TextBox txtPort;
    protected System.Web.UI.WebControls.TextBox txtMailSetAddr;
    protected System.Web.UI.WebControls.TextBox txtLoginID;
    protected System.Web.UI.WebControls.TextBox txtPassword;
    protected System.Web.UI.WebControls.HiddenField pwdState;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.WebControls.Button btnChangePassword;
    protected System.Web.UI.WebControls.Button btnTest;
}
