public partial class SystemSetting_AwareSetting
{
    protected System.Web.UI.WebControls.DataList DlAwareSetting;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
