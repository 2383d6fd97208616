public partial class SystemSetting_UserIPInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl topEditDiv;
    protected System.Web.UI.WebControls.HyperLink btnEdit;
    protected System.Web.UI.WebControls.DropDownList ddlIPType;
    protected System.Web.UI.WebControls.Label lblIPStart;
    protected System.Web.UI.WebControls.TextBox txtIPStart;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqIPStart;
    protected System.Web.UI.HtmlControls.HtmlTableRow trIPEnd;
    protected System.Web.UI.WebControls.TextBox txtIPEnd;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqIPEnd;
    protected System.Web.UI.WebControls.CustomValidator cvIPEnd;
    protected System.Web.UI.WebControls.CustomValidator cvIPEndLarge;
    protected System.Web.UI.WebControls.Label lblTip;
    protected System.Web.UI.WebControls.Label lblExample;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnClose;
}
