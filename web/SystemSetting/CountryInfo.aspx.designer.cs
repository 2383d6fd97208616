public partial class SystemSetting_CountryInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.HiddenField hidPy_Code;
    protected System.Web.UI.WebControls.GridView gbCountryInfo;
    protected System.Web.UI.WebControls.TextBox txtCountryCode;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnClose;
}
