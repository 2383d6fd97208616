public partial class Protection_EditedKeyRWPass
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtKeyReadPwdHeight;
    protected System.Web.UI.WebControls.TextBox txtKeyReadPwdLow;
    protected System.Web.UI.WebControls.TextBox txtKeyWritePwdHeight;
    protected System.Web.UI.WebControls.TextBox txtKeyWritePwdLow;
    protected System.Web.UI.WebControls.Label lbMsg;
    protected System.Web.UI.WebControls.Button btnConfirm;
}
