public partial class SystemSetting_BackUpRestoreSet
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtPath;
    protected System.Web.UI.WebControls.RegularExpressionValidator validPath;
    protected System.Web.UI.WebControls.TextBox txtNote;
    protected System.Web.UI.WebControls.Button btnBackup;
    protected System.Web.UI.WebControls.Button btnRestore;
    protected System.Web.UI.WebControls.Button btnDelete;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Label lblMsg2;
    protected System.Web.UI.WebControls.GridView gvFileList;
}
