#pragma warning disable 1591

public partial class SalesBehavior_TargetAndPlanList
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblemployee;
    protected global::System.Web.UI.WebControls.TextBox txtemployee;
    protected global::Lorrolio.CRMS.Common.Controls.KYImageButton SearchBtn;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel lblTaskType;
    protected global::System.Web.UI.WebControls.DropDownList drpTaskType;
    protected global::Lorrolio.CRMS.Common.Controls.KYlabel KYlabel1;
    protected global::System.Web.UI.WebControls.TextBox txtRemarks;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfSortField;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden hfSortDirection;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btSearch;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnClear;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnNewUp;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnDeleteUp;
    protected global::Lorrolio.CRMS.Common.Controls.KYGridView gvTargetAndPlan;
    protected global::ValraLix.AspNetPager pageUser;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnNew;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnDelete;
    protected global::Lorrolio.CRMS.Common.Controls.KYButton btnPrint;
    protected global::System.Web.UI.WebControls.HiddenField hfLoad;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
#pragma warning restore 1591
