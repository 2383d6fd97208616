public partial class MarketAnalysis_Promotion_PromoTestCust
{
    protected System.Web.UI.WebControls.GridView gvCustList;
    protected ValraLix.AspNetPager pagerItem;
}
