public partial class SystemSetting_EmployeeManage
{
    protected System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected System.Web.UI.WebControls.TextBox txtUserID;
    protected System.Web.UI.WebControls.TextBox txtPhone;
    protected System.Web.UI.WebControls.TextBox txtPartPhone;
    protected System.Web.UI.WebControls.DropDownList drpDepartment;
    protected System.Web.UI.WebControls.DropDownList drpJob;
    protected System.Web.UI.WebControls.DropDownList drpRole;
    protected System.Web.UI.WebControls.DropDownList drpState;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btnNew;
    protected System.Web.UI.WebControls.Button btnDele;
    protected System.Web.UI.WebControls.Button btnLoginedUsers;
    protected System.Web.UI.WebControls.GridView gvEmployee;
    protected ValraLix.AspNetPager pagerEmp;
}
