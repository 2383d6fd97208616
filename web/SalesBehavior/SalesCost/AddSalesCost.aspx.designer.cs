public partial class SalesBehavior_SalesCost_AddSalesCost
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCostNo;
    protected System.Web.UI.HtmlControls.HtmlInputText iptDate;
    protected System.Web.UI.HtmlControls.HtmlInputText iptSalesManName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden iptHidSalesManNo;
    protected System.Web.UI.WebControls.ImageButton ibtnSaleManSel;
    protected System.Web.UI.HtmlControls.HtmlInputText iptTotalMoney;
    protected System.Web.UI.WebControls.DropDownList ddlCustomer;
    protected System.Web.UI.HtmlControls.HtmlInputText txtCustName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden iptCustNo;
    protected System.Web.UI.WebControls.ImageButton ibtnCustSel;
    protected System.Web.UI.WebControls.DropDownList ddlSalewChance;
    protected System.Web.UI.HtmlControls.HtmlInputHidden iptSalesChance;
    protected System.Web.UI.WebControls.DropDownList ddlCostType;
    protected System.Web.UI.WebControls.TextBox txtCostDetail;
    protected System.Web.UI.WebControls.TextBox txtCostContent;
    protected System.Web.UI.WebControls.Button btnCostItemSave;
    protected System.Web.UI.WebControls.Button btnCostItemDelete;
    protected System.Web.UI.WebControls.GridView gvSalesItem;
    protected ValraLix.AspNetPager AspNetPager1;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnCheck;
    protected Usercontrols_EditInfo EditInfo;
}
