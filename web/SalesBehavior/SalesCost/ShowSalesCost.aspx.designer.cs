public partial class SalesBehavior_SalesCost_ShowSalesCost
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdCostNo;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdDate;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdSalesManName;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdTotalMoney;
    protected System.Web.UI.WebControls.GridView gvSalesItem;
    protected ValraLix.AspNetPager AspNetPager1;
    protected Usercontrols_EditInfo EditInfo;
}
