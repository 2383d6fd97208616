public partial class SalesBehavior_SalesCost_SalesCostGeneral
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlInputText iptSaleMan;
    protected System.Web.UI.WebControls.TextBox hidSaleManNo;
    protected System.Web.UI.WebControls.ImageButton imgSaleManSel;
    protected System.Web.UI.HtmlControls.HtmlInputText iptCustName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden iptHidCustNo;
    protected System.Web.UI.WebControls.ImageButton imgCustSel;
    protected System.Web.UI.WebControls.DropDownList ddlCostType;
    protected System.Web.UI.WebControls.TextBox txtCostMoney1;
    protected System.Web.UI.WebControls.TextBox txtCostMoney2;
    protected System.Web.UI.HtmlControls.HtmlInputText iptDate1;
    protected System.Web.UI.HtmlControls.HtmlInputText iptDate2;
    protected System.Web.UI.WebControls.RadioButtonList rblCheck;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hidValue;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnMore;
    protected System.Web.UI.HtmlControls.HtmlGenericControl div_Money;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btnCancel;
    protected System.Web.UI.WebControls.Button btnAdd;
    protected System.Web.UI.WebControls.Button btnDel;
    protected System.Web.UI.WebControls.Button btnPrint;
    protected System.Web.UI.WebControls.GridView gvSalesCost;
    protected ValraLix.AspNetPager AspNetPager1;
}
