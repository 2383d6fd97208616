public partial class SystemSetting_CompanyInfo
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtCompanyName;
    protected System.Web.UI.WebControls.TextBox txtPhone;
    protected System.Web.UI.WebControls.TextBox txtFax;
    protected System.Web.UI.WebControls.TextBox txtZipCode;
    protected System.Web.UI.WebControls.TextBox txtEmail;
    protected System.Web.UI.WebControls.TextBox txtHomePage;
    protected System.Web.UI.WebControls.TextBox txtAddress;
    protected System.Web.UI.WebControls.TextBox txtBankName;
    protected System.Web.UI.WebControls.TextBox txtPaymentAccount;
    protected System.Web.UI.WebControls.Image hidImg;
    protected System.Web.UI.HtmlControls.HtmlTableRow trUpload;
    protected System.Web.UI.WebControls.FileUpload UploadLogo;
    protected System.Web.UI.WebControls.Label lblLogoTips;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnUpdate;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
}
