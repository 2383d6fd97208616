public partial class ImportMapped
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.CheckBox chkUserMapper;
    protected System.Web.UI.WebControls.DropDownList ddlMapper;
    protected System.Web.UI.HtmlControls.HtmlGenericControl MapperBoxContent;
    protected System.Web.UI.WebControls.CheckBox chkIsMapper;
    protected System.Web.UI.HtmlControls.HtmlInputText txtMapName;
    protected System.Web.UI.WebControls.HiddenField hiddenReqField;
    protected System.Web.UI.WebControls.HiddenField hiddenField;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnPreStep;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnImport;
}
