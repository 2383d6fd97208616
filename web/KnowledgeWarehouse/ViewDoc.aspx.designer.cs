public partial class KnowledgeWarehouse_ViewDoc
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl sharedoc_title;
    protected System.Web.UI.HtmlControls.HtmlGenericControl sharedoc_keyword;
    protected System.Web.UI.WebControls.GridView gvAttachment;
    protected System.Web.UI.HtmlControls.HtmlGenericControl sharedoc_caseDesc;
    protected System.Web.UI.HtmlControls.HtmlGenericControl sharedoc_solution;
    protected System.Web.UI.HtmlControls.HtmlGenericControl sharedoc_analysis;
    protected Usercontrols_EditInfo docEdit;
}
