public partial class SalesBehavior_RelateActivityList
{
    protected System.Web.UI.WebControls.HiddenField hfModuleID;
    protected System.Web.UI.WebControls.HiddenField hfLoad;
    protected System.Web.UI.WebControls.HiddenField hfIsSearch;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hiddisplay;
    protected System.Web.UI.WebControls.DropDownList drpAllSearch;
    protected Usercontrols_GeneralSearchControl GeneralSearchControl1;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnAdvancedSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNewUp;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDelete;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDeleteUp;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvActivity;
    protected ValraLix.AspNetPager pageItem;
}
