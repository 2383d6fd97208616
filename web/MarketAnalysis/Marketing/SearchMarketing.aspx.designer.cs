public partial class MarketAnalysis_Marketing_SharchMarketing
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TextBox txtMarketKey;
    protected System.Web.UI.WebControls.TextBox txtMarketName;
    protected System.Web.UI.WebControls.DropDownList ddlMarketStatus;
    protected System.Web.UI.WebControls.DropDownList ddlMarketType;
    protected System.Web.UI.HtmlControls.HtmlInputText txtStartBeginDT;
    protected System.Web.UI.HtmlControls.HtmlInputText txtEndBeginDT;
    protected System.Web.UI.HtmlControls.HtmlInputText txtStartEndDT;
    protected System.Web.UI.HtmlControls.HtmlInputText txtEndEndDT;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btnCreateMarketing;
    protected System.Web.UI.WebControls.Button btnDeleteMarketing;
    protected System.Web.UI.WebControls.Button btnPrint;
    protected System.Web.UI.WebControls.GridView gvMarketing;
    protected ValraLix.AspNetPager pagerMarketing;
}
