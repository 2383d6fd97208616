public partial class SystemSetting_UserIPList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button btnNew;
    protected System.Web.UI.WebControls.Button btnDelete;
    protected System.Web.UI.WebControls.GridView gvIPList;
}
