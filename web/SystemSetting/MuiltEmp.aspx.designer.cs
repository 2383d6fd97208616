public partial class SystemSetting_MuiltEmp
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.HiddenField hfMsRalationClass;
    protected System.Web.UI.WebControls.HiddenField hfMsRalationKey;
    protected System.Web.UI.WebControls.HiddenField hfMsSelectType;
    protected System.Web.UI.WebControls.Button btnAdd;
    protected System.Web.UI.WebControls.Button btnDel;
    protected System.Web.UI.WebControls.Button btnConfirm;
    protected System.Web.UI.WebControls.GridView gvShow;
}
