public partial class SystemSetting_Department
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnNew;
    protected System.Web.UI.WebControls.Button btnDele;
    protected System.Web.UI.WebControls.GridView gvDepartment;
    protected ValraLix.AspNetPager pagerDep;
}
