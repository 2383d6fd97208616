public partial class SystemSetting_ImportList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlTableCell GeoMenu0;
    protected System.Web.UI.HtmlControls.HtmlTableCell GeoMenu1;
    protected System.Web.UI.HtmlControls.HtmlTableCell GeoMenu2;
    protected System.Web.UI.HtmlControls.HtmlTableCell GeoMenu3;
}
