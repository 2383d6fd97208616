public partial class SalesBehavior_TrackAndContactList_sub
{
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
    protected System.Web.UI.WebControls.TextBox txtVisitor;
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtContactDate;
    protected Lorrolio.CRMS.Common.Controls.DatePicker contactendtime;
    protected System.Web.UI.WebControls.TextBox txtOpportunities;
    protected System.Web.UI.WebControls.TextBox txtSalesman;
    protected Lorrolio.CRMS.Common.Controls.KYButton btSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDelete;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvTrackAndContactList;
    protected ValraLix.AspNetPager pageUser;
}
