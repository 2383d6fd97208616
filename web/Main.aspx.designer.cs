public partial class Main
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
