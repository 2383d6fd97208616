public partial class SalesBehavior_CustomerRequirementList_sub
{
    protected System.Web.UI.WebControls.HiddenField hfLoad;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
    protected System.Web.UI.WebControls.TextBox txtSubject;
    protected System.Web.UI.WebControls.DropDownList ddlLevel;
    protected System.Web.UI.WebControls.TextBox txtrecorder;
    protected Lorrolio.CRMS.Common.Controls.KYImageButton btnrecorder;
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtQuestionTime1;
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtQuestionTime2;
    protected Lorrolio.CRMS.Common.Controls.KYButton btSearch;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClear;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnDelete;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvrequ;
    protected ValraLix.AspNetPager pagerQuestion;
}
