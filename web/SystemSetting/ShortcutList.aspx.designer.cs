public partial class SystemSetting_ShortcutList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView gvNotShow;
    protected System.Web.UI.WebControls.GridView gvShow;
    protected System.Web.UI.WebControls.Button btnRight;
    protected System.Web.UI.WebControls.Button btnLeft;
}
