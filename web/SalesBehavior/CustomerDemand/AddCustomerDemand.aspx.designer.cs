public partial class SalesBehavior_CustomerDemand_AddCustomerDemand
{
    protected System.Web.UI.HtmlControls.HtmlInputHidden hfRequest;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCustNo;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCustName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidEmployeeID;
    protected System.Web.UI.WebControls.ImageButton ibtnSearch;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCustLinkMan;
    protected System.Web.UI.HtmlControls.HtmlInputText txtLinkManTel;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCustAddr;
    protected System.Web.UI.HtmlControls.HtmlInputText iptAskDate;
    protected System.Web.UI.HtmlControls.HtmlInputText txtLastDate;
    protected System.Web.UI.WebControls.DropDownList ddlUrgency;
    protected System.Web.UI.WebControls.TextBox txtQestionTheme;
    protected System.Web.UI.WebControls.TextBox txtDescript;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSolveDateTxt;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSolveDate;
    protected System.Web.UI.HtmlControls.HtmlInputText inpRealDate;
    protected System.Web.UI.HtmlControls.HtmlTableRow trSolveScript;
    protected System.Web.UI.WebControls.TextBox txtSolveDecript;
    protected System.Web.UI.HtmlControls.HtmlTableRow trfile;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdfile;
    protected System.Web.UI.WebControls.FileUpload fupFile;
    protected System.Web.UI.WebControls.Button btnUpload;
    protected System.Web.UI.WebControls.LinkButton lkDel;
    protected System.Web.UI.HtmlControls.HtmlTableRow trDocument;
    protected System.Web.UI.WebControls.FileUpload fileUpload;
    protected System.Web.UI.WebControls.Button btn_UpFiles;
    protected System.Web.UI.WebControls.Label lbupload;
    protected System.Web.UI.WebControls.GridView gvUpFiles;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.WebControls.Button btnOrder;
    protected System.Web.UI.WebControls.Button btnAddPrice;
    protected System.Web.UI.WebControls.Button btnBargain;
    protected Usercontrols_EditInfo EditInfo1;
}
