public partial class MarketAnalysis_Promotion_PromotionList
{
    protected System.Web.UI.WebControls.TextBox txtPromoName;
    protected System.Web.UI.HtmlControls.HtmlInputText txtStartBeginDT;
    protected System.Web.UI.HtmlControls.HtmlInputText txtEndBeginDT;
    protected System.Web.UI.HtmlControls.HtmlInputText txtStartEndDT;
    protected System.Web.UI.HtmlControls.HtmlInputText txtEndEndDT;
    protected System.Web.UI.WebControls.DropDownList ddlPromStatCd;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btnAdd;
    protected System.Web.UI.WebControls.Button btnDel;
    protected System.Web.UI.WebControls.Button btnPrint;
    protected System.Web.UI.WebControls.GridView gvPromotion;
    protected ValraLix.AspNetPager pagerPromotion;
}
