public partial class SystemSetting_CityInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.DropDownList ddlCountry;
    protected System.Web.UI.WebControls.DropDownList ddlProvince;
    protected System.Web.UI.WebControls.GridView gbCityInfo;
    protected System.Web.UI.WebControls.TextBox txtAreaCode;
    protected System.Web.UI.WebControls.TextBox txtZip;
    protected System.Web.UI.WebControls.HiddenField hidPy_Code;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnClose;
}
