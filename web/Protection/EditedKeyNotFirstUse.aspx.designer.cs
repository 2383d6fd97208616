public partial class Protection_EditedKeyNotFirstUse
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Label lbMsg;
    protected System.Web.UI.WebControls.Button btnUnBind;
}
