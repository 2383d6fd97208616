public partial class SystemSetting_NoteSetting
{
    protected System.Web.UI.WebControls.DataList dlstNote;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
