public partial class SystemSetting_ImportInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.FileUpload myFile;
    protected System.Web.UI.WebControls.Image imgWarn;
    protected System.Web.UI.HtmlControls.HtmlAnchor HPFormat;
    protected System.Web.UI.HtmlControls.HtmlImage imgFormat;
    protected System.Web.UI.WebControls.CheckBox chkCustName;
    protected System.Web.UI.WebControls.CheckBox chkPhone;
    protected System.Web.UI.WebControls.CheckBox chkEmail;
    protected System.Web.UI.WebControls.DropDownList ddlYesOrNo;
    protected System.Web.UI.WebControls.DropDownList ddlMatch;
    protected System.Web.UI.WebControls.TextBox txtRelationMgr;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnEscOwner;
    protected System.Web.UI.WebControls.Button btnSearchEmp;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdMsg;
    protected Lorrolio.CRMS.Common.Controls.KYButton btnImport;
}
