public partial class SystemSetting_SetCommonFunc
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView gvUnsettingMenu;
    protected ValraLix.AspNetPager anpUnsetShortCutMenu;
    protected System.Web.UI.WebControls.GridView gvShutCutMenu;
    protected ValraLix.AspNetPager anpShorCutMenu;
    protected System.Web.UI.WebControls.ImageButton ibtnUp;
    protected System.Web.UI.WebControls.ImageButton ibtnDown;
}
