public partial class MarketFlow
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.LinkButton lbtnNewMarketGeneralize;
    protected System.Web.UI.WebControls.LinkButton lbtnApprovePloy;
    protected System.Web.UI.WebControls.LinkButton lbtnUpGeneralizeInfo;
    protected System.Web.UI.WebControls.LinkButton lbtnNewCustGroup;
    protected System.Web.UI.WebControls.LinkButton lbtnNewCustInfo;
    protected System.Web.UI.WebControls.LinkButton lbtnNewCase;
    protected System.Web.UI.WebControls.LinkButton lbtnMarketAnalyse;
    protected System.Web.UI.WebControls.LinkButton lbtnSeeInquiryContent;
    protected System.Web.UI.WebControls.LinkButton lbtnCreateQuestionnaire;
    protected System.Web.UI.WebControls.LinkButton lbtnProductAnalyse;
    protected System.Web.UI.WebControls.LinkButton lbtnCustAnalyse;
    protected System.Web.UI.WebControls.LinkButton lbtnNewProductinfo;
    protected System.Web.UI.WebControls.LinkButton lbtnProductGeneralizeAnalyse;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
