public partial class SalesBehavior_CustomerDemand_ShowCustomerDemand
{
    protected System.Web.UI.HtmlControls.HtmlTableCell tdCustDemandNo;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdCustName;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdCustAddr;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdCustLinkMan;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdLinkManTel;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdAskDate;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdLastDate;
    protected System.Web.UI.HtmlControls.HtmlTableCell tdQestionTheme;
    protected System.Web.UI.WebControls.Label lbUrgency;
    protected System.Web.UI.WebControls.Label lbDescript;
    protected System.Web.UI.WebControls.Label lbRealDate;
    protected System.Web.UI.WebControls.Label lbSolveDecript;
    protected System.Web.UI.WebControls.GridView gvShowFiles;
    protected Usercontrols_EditInfo EditInfo1;
}
