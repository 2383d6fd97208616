public partial class ErrorPage
{
    protected System.Web.UI.HtmlControls.HtmlTable messageInfo;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
