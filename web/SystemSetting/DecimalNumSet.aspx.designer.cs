public partial class SystemSetting_DecimalNumSet
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtDecimalNumForCurrency;
    protected System.Web.UI.WebControls.Label lblTips;
    protected System.Web.UI.WebControls.TextBox txtDecimalNumForQty;
    protected System.Web.UI.WebControls.Label lbldefaultpagesize;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
