public partial class SystemSetting_CountryList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.HiddenField hfCurrentID;
    protected System.Web.UI.WebControls.HiddenField hfRefeshGv;
    protected System.Web.UI.WebControls.ImageButton ibtnUp;
    protected System.Web.UI.WebControls.ImageButton ibtnDown;
    protected System.Web.UI.WebControls.Button btnNewUp;
    protected System.Web.UI.WebControls.Button btnDeleteUp;
    protected System.Web.UI.WebControls.GridView gdvCountryList;
    protected ValraLix.AspNetPager pagerItem;
    protected System.Web.UI.WebControls.Button btnNew;
    protected System.Web.UI.WebControls.Button btnDelete;
}
