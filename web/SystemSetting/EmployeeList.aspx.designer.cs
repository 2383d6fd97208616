public partial class SystemSetting_EmployeeList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.HiddenField hfModuleID;
    protected System.Web.UI.WebControls.DropDownList drpAllSearch;
    protected global::Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    protected System.Web.UI.WebControls.GridView gvEmployee;
    protected ValraLix.AspNetPager pageUser;
    protected System.Web.UI.WebControls.Button btnNewUp;
    protected System.Web.UI.WebControls.Button btnDeleteUp;
    protected System.Web.UI.WebControls.Button btnNew;
    protected System.Web.UI.WebControls.Button btnDelete;
}
