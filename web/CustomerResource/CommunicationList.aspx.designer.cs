public partial class CustomerResource_CommunicationList
{
    protected Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    protected System.Web.UI.WebControls.DropDownList drpAllSearch;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hiddisplay;
    protected Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton Reset1;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNewUp;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDeleteUp;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvCommunicat;
    protected ValraLix.AspNetPager pager;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDelete;
    protected System.Web.UI.WebControls.HiddenField hfLoad;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
    protected System.Web.UI.WebControls.HiddenField hfModuleID;
    protected System.Web.UI.WebControls.HiddenField hfIsSearch;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
