public partial class Studio_ShareDocList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtKeyWords;
    protected System.Web.UI.WebControls.DropDownList ddlShareDocType;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btnNewUp;
    protected System.Web.UI.WebControls.Button btnDelUp;
    protected System.Web.UI.WebControls.GridView gvShareDocList;
    protected ValraLix.AspNetPager pagedoc;
    protected System.Web.UI.WebControls.Button btnNew;
    protected System.Web.UI.WebControls.Button btnDel;
    protected System.Web.UI.WebControls.HiddenField hfLoad;
    protected System.Web.UI.WebControls.HiddenField hfSortField;
    protected System.Web.UI.WebControls.HiddenField hfSortDirection;
}
