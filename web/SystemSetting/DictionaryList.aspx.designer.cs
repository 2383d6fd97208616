public partial class SystemSetting_DictionaryList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TreeView tvDictList;
    protected System.Web.UI.WebControls.Button btnNew_Up;
    protected System.Web.UI.WebControls.Button btnDelete_Up;
    protected System.Web.UI.WebControls.ImageButton ibtnUp;
    protected System.Web.UI.WebControls.ImageButton ibtnDown;
    protected System.Web.UI.WebControls.GridView gvDictDetail;
    protected System.Web.UI.WebControls.Button btnNew;
    protected System.Web.UI.WebControls.Button btnDelete;
}
