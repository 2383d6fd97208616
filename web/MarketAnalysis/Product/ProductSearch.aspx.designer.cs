public partial class MarketAnalysis_Product_ProductSearch
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtProdCD;
    protected System.Web.UI.WebControls.TextBox txtProdName;
    protected System.Web.UI.WebControls.DropDownList ddlProdClass;
    protected System.Web.UI.WebControls.TextBox txtProdPrice1;
    protected System.Web.UI.WebControls.TextBox txtProdPrice2;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btnAdd;
    protected System.Web.UI.WebControls.Button btnDel;
    protected System.Web.UI.WebControls.Button btnSelect;
    protected System.Web.UI.WebControls.Button btnPrint;
    protected System.Web.UI.WebControls.GridView gvProduct;
    protected ValraLix.AspNetPager pagerProduct;
}
