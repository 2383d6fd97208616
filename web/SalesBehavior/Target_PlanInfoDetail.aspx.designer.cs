public partial class SalesBehavior_Target_PlanInfoDetail
{
    protected System.Web.UI.WebControls.TextBox txtstarttime;
    protected System.Web.UI.WebControls.TextBox txtendtime;
    protected System.Web.UI.WebControls.TextBox txtemployee;
    protected System.Web.UI.WebControls.DropDownList drpTaskType;
    protected System.Web.UI.WebControls.TextBox txttarget;
    protected System.Web.UI.WebControls.TextBox txtcompleted;
    protected System.Web.UI.WebControls.TextBox txtununcomplete;
}
