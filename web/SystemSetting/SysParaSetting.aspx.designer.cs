public partial class SystemSetting_SysParaSetting
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView gvSysSetting;
    protected ValraLix.AspNetPager AspNetPager1;
}
