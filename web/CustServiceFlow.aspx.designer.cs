public partial class CustServiceFlow
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.LinkButton lbtnSee;
    protected System.Web.UI.WebControls.LinkButton lbutConsultation;
    protected System.Web.UI.WebControls.LinkButton lbtnComplain;
    protected System.Web.UI.WebControls.LinkButton lbuNewCust;
    protected System.Web.UI.WebControls.LinkButton lbtnProcess;
    protected System.Web.UI.WebControls.LinkButton lbutreturn;
    protected System.Web.UI.WebControls.LinkButton lbutCaseAnalyse;
    protected System.Web.UI.WebControls.LinkButton lbutInquiry;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
