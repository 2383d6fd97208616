public partial class SystemSetting_DepartmentEdit
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtDeptNo;
    protected System.Web.UI.WebControls.TextBox txtDeptName;
    protected System.Web.UI.WebControls.TextBox txtCreateBy;
    protected System.Web.UI.WebControls.TextBox txtCreateDt;
    protected System.Web.UI.WebControls.TextBox txtModiBy;
    protected System.Web.UI.WebControls.TextBox txtModiDt;
    protected System.Web.UI.WebControls.TextBox txtDesc;
    protected System.Web.UI.WebControls.Button btnSave;
}
