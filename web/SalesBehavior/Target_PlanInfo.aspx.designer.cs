public partial class SalesBehavior_Target_PlanInfo
{
    protected System.Web.UI.HtmlControls.HtmlInputHidden EmpNo;
    protected System.Web.UI.WebControls.TextBox txtemployee;
    protected Lorrolio.CRMS.Common.Controls.KYImageButton searchbtn;
    protected Lorrolio.CRMS.Common.Controls.KYRequiredFieldValidator reqemp;
    protected System.Web.UI.WebControls.DropDownList drpTaskType;
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtstarttime;
    protected Lorrolio.CRMS.Common.Controls.DatePicker txtendtime;
    protected System.Web.UI.WebControls.TextBox txttarget;
    protected System.Web.UI.HtmlControls.HtmlTableRow TDtotal;
    protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
    protected SandTrap.WebControls.NumberBox txttotal;
    protected System.Web.UI.WebControls.TextBox txtRemarks;
    protected Lorrolio.CRMS.Common.Controls.KYlabel Errmsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnSave;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnClose;
}
