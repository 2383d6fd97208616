public partial class SystemSetting_FieldSet
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView gvDontShow;
    protected System.Web.UI.WebControls.Button btnRight;
    protected System.Web.UI.WebControls.Button btnLeft;
    protected System.Web.UI.WebControls.GridView gvShow;
}
