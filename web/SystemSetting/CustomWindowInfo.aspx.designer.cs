public partial class SystemSetting_CustomWindowInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.GridView gvTypeList;
    protected System.Web.UI.WebControls.GridView gvDontShow;
    protected System.Web.UI.WebControls.Button btnRight;
    protected System.Web.UI.WebControls.Button btnLeft;
    protected System.Web.UI.WebControls.GridView gvCode;
    protected System.Web.UI.WebControls.ImageButton ibtnUp;
    protected System.Web.UI.WebControls.ImageButton ibtnDown;
}
