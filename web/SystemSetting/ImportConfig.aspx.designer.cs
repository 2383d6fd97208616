public partial class ImportConfig
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.FileUpload flUpload;
    protected System.Web.UI.WebControls.CheckBox chkIsHaveTitle;
    protected System.Web.UI.WebControls.CheckBox chkCustName;
    protected System.Web.UI.WebControls.CheckBox chkPhone;
    protected System.Web.UI.WebControls.CheckBox chkEmail;
    protected System.Web.UI.WebControls.DropDownList ddlYesOrNo;
    protected System.Web.UI.WebControls.DropDownList ddlMatch;
    protected System.Web.UI.WebControls.TextBox txtRelationMgr;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hdnEscOwner;
    protected System.Web.UI.WebControls.Button btnSearchEmp;
    protected System.Web.UI.WebControls.DropDownList ddlRelationType;
    protected System.Web.UI.WebControls.TextBox txtErrorNum;
    protected System.Web.UI.WebControls.Label SystemSetting_ImportRemark;
    protected Lorrolio.CRMS.Common.Controls.KYButton KYbtnNext;
}
