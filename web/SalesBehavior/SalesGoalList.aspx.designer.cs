public partial class SalesBehavior_SalesGoalList
{
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblYearTips;
    protected System.Web.UI.WebControls.TextBox txtemployee;
    protected Lorrolio.CRMS.Common.Controls.KYImageButton SearchBtn;
    protected System.Web.UI.WebControls.TextBox txtGoalYear;
    protected Lorrolio.CRMS.Common.Controls.KYButton btSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNewUp;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDelete;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDeleteUp;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvSalesGoal;
    protected ValraLix.AspNetPager pageUser;
    protected System.Web.UI.WebControls.HiddenField hfLoad;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
}
