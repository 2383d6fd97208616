public partial class SalesBehavior_SalesGoalInfo
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl topEditDiv;
    protected Lorrolio.CRMS.Common.Controls.KYHyperLink btnEdit;
    protected System.Web.UI.WebControls.HiddenField hdnKey;
    protected System.Web.UI.WebControls.HiddenField hfCurrencyPrecision;
    protected System.Web.UI.HtmlControls.HtmlInputHidden EmpNo;
    protected System.Web.UI.WebControls.TextBox txtemployee;
    protected Lorrolio.CRMS.Common.Controls.KYImageButton searchbtn;
    protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator reqemp;
    protected System.Web.UI.WebControls.DropDownList ddlYear;
    protected Lorrolio.CRMS.Common.Controls.KYGridView gvMonthList;
    protected Lorrolio.CRMS.Common.Controls.KYlabel lblTotal;
    protected Lorrolio.CRMS.Common.Controls.KYlabel Errmsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
}
