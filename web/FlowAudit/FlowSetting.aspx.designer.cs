public partial class FlowAudit_FlowSetting
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlTableRow trOrder;
    protected System.Web.UI.WebControls.Repeater repOrderflow;
    protected System.Web.UI.HtmlControls.HtmlGenericControl orderDiv;
    protected System.Web.UI.WebControls.CheckBox chkOrderflow;
    protected System.Web.UI.WebControls.CheckBox chkOrderflow2;
    protected System.Web.UI.HtmlControls.HtmlTableRow trQuotation;
    protected System.Web.UI.WebControls.Repeater repPriceflow;
    protected System.Web.UI.HtmlControls.HtmlGenericControl priceDiv;
    protected System.Web.UI.WebControls.CheckBox chkPriceflow;
    protected System.Web.UI.WebControls.CheckBox chkPriceflow2;
    protected System.Web.UI.HtmlControls.HtmlTableRow trContract;
    protected System.Web.UI.WebControls.Repeater repContactflow;
    protected System.Web.UI.HtmlControls.HtmlGenericControl contactDiv;
    protected System.Web.UI.WebControls.CheckBox chkContactflow;
    protected System.Web.UI.WebControls.CheckBox chkContactflow2;
    protected System.Web.UI.HtmlControls.HtmlTableRow trFee;
    protected System.Web.UI.WebControls.Repeater repFeesflow;
    protected System.Web.UI.HtmlControls.HtmlGenericControl feesDiv;
    protected System.Web.UI.WebControls.CheckBox chkFeesflow;
    protected System.Web.UI.WebControls.CheckBox chkFeesflow2;
    protected System.Web.UI.HtmlControls.HtmlTableRow trVisiting;
    protected System.Web.UI.WebControls.Repeater repVisitingflow;
    protected System.Web.UI.HtmlControls.HtmlGenericControl visitingDiv;
    protected System.Web.UI.WebControls.CheckBox chkVisitingflow;
    protected System.Web.UI.WebControls.CheckBox chkVisitingflow2;
    protected System.Web.UI.HtmlControls.HtmlTableRow trMarketing;
    protected System.Web.UI.WebControls.Repeater repMarketflow;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divMarketActivity;
    protected System.Web.UI.WebControls.CheckBox chkMarketActivity;
    protected System.Web.UI.WebControls.CheckBox chkMarketActivity2;
    protected System.Web.UI.WebControls.Label lblMsg;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.Button btnClose;
}
