public partial class SystemSetting_SMSRecordList
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtStartDT;
    protected System.Web.UI.WebControls.TextBox txtEndDT;
    protected System.Web.UI.WebControls.TextBox txtNumber;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdlblSender;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdtxtSender;
    protected System.Web.UI.WebControls.TextBox txtSender;
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    protected System.Web.UI.WebControls.Button btnDeleteLog;
    protected System.Web.UI.WebControls.GridView gvSMSList;
    protected ValraLix.AspNetPager pageLog;
    protected System.Web.UI.WebControls.HiddenField hfSortField;
    protected System.Web.UI.WebControls.HiddenField hfSortDirection;
}
