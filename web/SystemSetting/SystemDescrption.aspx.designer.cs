public partial class SystemDescrption
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Menu menuNav;
    protected System.Web.UI.WebControls.MultiView muvList;
}
