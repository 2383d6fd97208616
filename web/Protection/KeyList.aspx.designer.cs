public partial class Protection_KeyList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button btnEditKey;
    protected System.Web.UI.WebControls.Button btnEnable;
    protected System.Web.UI.WebControls.Button btnDisable;
    protected System.Web.UI.WebControls.GridView gvKeyList;
    protected ValraLix.AspNetPager pageUser;
}
