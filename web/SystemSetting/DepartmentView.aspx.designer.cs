public partial class SystemSetting_DepartmentView
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnModify;
}
