public partial class SystemSetting_SysActionLog
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtOperEmp;
    protected System.Web.UI.WebControls.Button btnSearchEmp;
    protected System.Web.UI.WebControls.TextBox txtStartDT;
    protected System.Web.UI.WebControls.TextBox txtEndDT;
    protected System.Web.UI.WebControls.Button btnDeleteLog;
    protected System.Web.UI.WebControls.GridView gvLogList;
    protected ValraLix.AspNetPager pageLog;
    protected System.Web.UI.WebControls.HiddenField hfSortField;
    protected System.Web.UI.WebControls.HiddenField hfSortDirection;
}
