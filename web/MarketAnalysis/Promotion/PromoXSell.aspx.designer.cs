public partial class MarketAnalysis_Promotion_PromoXSell
{
    protected System.Web.UI.WebControls.TextBox txtCustName;
    protected System.Web.UI.WebControls.TextBox txtCustAddr;
    protected System.Web.UI.WebControls.DropDownList ddlCustContactman;
    protected System.Web.UI.WebControls.TextBox txtContactmanPhone;
    protected System.Web.UI.WebControls.DropDownList ddlOfferMeth;
    protected System.Web.UI.WebControls.CheckBox chkIsFollowup;
    protected System.Web.UI.WebControls.TextBox txtContent;
    protected System.Web.UI.WebControls.GridView gvXSell;
    protected ValraLix.AspNetPager pagerXsell;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnAddSalesChance;
    protected System.Web.UI.WebControls.Button btnCreateTrack;
}
