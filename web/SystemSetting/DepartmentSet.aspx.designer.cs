public partial class SystemSetting_DepartmentSet
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Button btnNew_Up;
    protected System.Web.UI.WebControls.Button btnSave_Up;
    protected System.Web.UI.WebControls.Button btnDelete_Up;
    protected System.Web.UI.WebControls.Button btnCancel_Up;
    protected System.Web.UI.WebControls.Button btnSetFlow;
    protected System.Web.UI.WebControls.TreeView tvGroupList;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.TextBox txtDeptName;
    protected System.Web.UI.HtmlControls.HtmlTableRow trSep0;
    protected System.Web.UI.HtmlControls.HtmlTableRow trdescr;
    protected System.Web.UI.WebControls.TextBox txtDescr;
    protected System.Web.UI.HtmlControls.HtmlTableRow trSep1;
    protected System.Web.UI.HtmlControls.HtmlTableRow trPrincipal;
    protected System.Web.UI.WebControls.Button btnAdd;
    protected System.Web.UI.WebControls.Button btnEmpDelete;
    protected System.Web.UI.WebControls.GridView GrvPrin;
    protected System.Web.UI.HtmlControls.HtmlTableRow trSep2;
    protected System.Web.UI.HtmlControls.HtmlTableRow trUnderling;
    protected System.Web.UI.WebControls.GridView gvUnderling;
    protected System.Web.UI.HtmlControls.HtmlTableRow trHidden;
    protected System.Web.UI.WebControls.Button btnNew;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnDelete;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.WebControls.HiddenField opType;
    protected System.Web.UI.WebControls.HiddenField nodeValue;
    protected System.Web.UI.WebControls.Button btnSearchEmp;
    protected System.Web.UI.WebControls.Button btnhd;
}
