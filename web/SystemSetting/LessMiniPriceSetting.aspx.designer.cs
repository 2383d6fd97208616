public partial class SystemSetting_LessMiniPriceSetting
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.CheckBox cbOrder;
    protected System.Web.UI.WebControls.CheckBox cbQuotation;
    protected System.Web.UI.WebControls.CheckBox cbContract;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
