public partial class SystemSetting_LoginedUsers
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button btnForceExit;
    protected System.Web.UI.WebControls.Button btnRefrech;
    protected System.Web.UI.WebControls.GridView gvLoginedUserList;
    protected ValraLix.AspNetPager pagerLoginedUser;
}
