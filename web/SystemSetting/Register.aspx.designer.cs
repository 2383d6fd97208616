public partial class SystemSetting_Register
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlTableRow NotReg;
    protected System.Web.UI.HtmlControls.HtmlTableRow ReRegister;
    protected System.Web.UI.WebControls.Label lblMachineNo;
    protected System.Web.UI.WebControls.TextBox txtSerialNum;
    protected System.Web.UI.WebControls.TextBox txtCompanyName;
    protected System.Web.UI.WebControls.Label lblUserCount;
    protected System.Web.UI.HtmlControls.HtmlTableRow trRegCode;
    protected System.Web.UI.WebControls.TextBox txtRegCode;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnCreateRegNo;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnReReg;
}
