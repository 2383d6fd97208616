public partial class SalesBehavior_CustomerDemand_CustomerDemandGeneral
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCustName;
    protected System.Web.UI.WebControls.TextBox hidCustNo;
    protected System.Web.UI.WebControls.ImageButton imgSelectCust;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCreator;
    protected System.Web.UI.HtmlControls.HtmlInputHidden iptHidEmpNo;
    protected System.Web.UI.WebControls.ImageButton imgSelectEmployee;
    protected System.Web.UI.WebControls.DropDownList ddlUrgency;
    protected System.Web.UI.WebControls.TextBox txtQuestionTheme;
    protected System.Web.UI.HtmlControls.HtmlInputText iptDate1;
    protected System.Web.UI.HtmlControls.HtmlInputText iptDate2;
    protected System.Web.UI.WebControls.TextBox txtDescript;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidValue;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnMore;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Button btnDel;
    protected System.Web.UI.WebControls.Button btnPrint;
    protected System.Web.UI.WebControls.GridView gvCustomerDemand;
    protected ValraLix.AspNetPager AspNetPager1;
}
