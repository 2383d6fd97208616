public partial class SystemSetting_PagesizeSet
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox TextPageSize;
    protected System.Web.UI.WebControls.RangeValidator valpagesize;
    protected System.Web.UI.WebControls.HiddenField hidpagesize;
    protected System.Web.UI.WebControls.Label lbldefaultpagesize;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
