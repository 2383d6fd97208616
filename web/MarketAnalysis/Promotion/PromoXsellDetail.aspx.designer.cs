public partial class MarketAnalysis_Promotion_PromoXsellDetail
{
    protected System.Web.UI.HtmlControls.HtmlTableCell tdPromoName;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdProdName;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdStartDT;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdEndDT;
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    protected System.Web.UI.WebControls.DropDownList ddlRej;
    protected System.Web.UI.WebControls.DropDownList ddlOfferMethod;
    protected System.Web.UI.WebControls.TextBox txtComment;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.HtmlControls.HtmlInputButton btnClose;
}
