public partial class CommonPage
{
    protected System.Web.UI.WebControls.PlaceHolder ContentHolder;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
