public partial class KnowledgeWarehouse_DocTree
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.TreeView tvShareDoc;
}
