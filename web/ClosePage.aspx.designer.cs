public partial class ClosePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
