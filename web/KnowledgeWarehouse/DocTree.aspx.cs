/*
 * Builds a tree of knowledge documents grouped by category. Top-level nodes come from the
 * "Knowledge_CD" code descriptions in the current language, and each category's children are the
 * documents that category returns for the current employee. While the tree is built, the URL of
 * the first document found, or a ViewDoc URL with no key, is saved in src. Page_Load then passes
 * that URL to a client script that fills the right frame. Tree links open in the "docrightframe"
 * frame, and child nodes get their ViewDoc links only when their parent is expanded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Lorrolio.CRMS.BLL.KnowledgeWarehouse;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.KnowledgeWarehouse;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Common;

public partial class KnowledgeWarehouse_DocTree : PageBase
{
    /// <summary>
    /// CreateTree sets this and Page_Load reads it on the first request; it stays empty when no
    /// category codes exist, so no client call is made.
    /// </summary>
    private string src = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // An Expires value of -1 marks the response as already expired, so the browser fetches the
        // tree again instead of using a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            CreateTree();
            if (src.Length > 0)
            {
                // src is placed inside double quotes in the script; for example, key 42 gives
                // LoadFistRightFrame("ViewDoc.aspx?Key=42&From=2");.
                ExecuteClientFunction("LoadFistRightFrame(\"" + src+ "\");");
            }
        }
    }

    private void CreateTree()
    {
        DocBL bll = new DocBL();
        CodeDescription codebll = new CodeDescription();
        Lorrolio.CRMS.Entities.SystemSetting.CodeDescrData code = codebll.GetCodeDescrByTypeID("Knowledge_CD", MutiLanguageHelper.GetCurrentLangID());
        // When there are no code rows, the tree stays empty and src stays "".
        if (code != null && code.Tables[0].Rows.Count > 0)
        {
            TreeNode node;
            foreach (DataRow row in code.Tables[0].Rows)
            {
                node = new TreeNode();
                node.Text = row["CDE_CODE_DESCR"].ToString();
                node.Value = row["CDE_CODE"].ToString();
                // Clicking a category node does nothing; only expanding it shows its documents.
                node.SelectAction = TreeNodeSelectAction.None;
                tvShareDoc.Nodes.Add(node);
            }
            bool LoadFirst = false;
            foreach (TreeNode b in tvShareDoc.Nodes)
            {
                // Each category code value must parse as an integer, because Convert.ToInt32
                // throws otherwise.
                DataTable tbl = bll.GetDocListByType(Convert.ToInt32(b.Value), UserInfo.EMP_EMP_NO);
                if (tbl.Rows.Count > 0)
                {
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        node = new TreeNode();
                        node.Text = PageBase.HtmlEcodeToText(tbl.Rows[i]["DOC_TITLE"].ToString());
                        node.Value = tbl.Rows[i]["DOC_KEY"].ToString();
                         b.ChildNodes.Add(node);
                        // LoadFirst is set by the first document across all categories in code
                        // order, so later documents never overwrite src.
                        if (!LoadFirst)
                        {
                            src = string.Format("ViewDoc.aspx?Key={0}&From=2", node.Value);
                            LoadFirst = true;
                        }
                    }
                }
                
            }
            if (!LoadFirst)
            {
                // When no category has any document, the right frame opens ViewDoc without a key.
                src = string.Format("ViewDoc.aspx?From=2");
            }
            this.tvShareDoc.Target = "docrightframe";
        }
    }
   
    protected void tvShareDoc_TreeNodeExpanded(object sender, TreeNodeEventArgs e)
    {
        // Links are assigned at expansion time, and the value is trimmed, so a value of "42 "
        // becomes Key=42.
        foreach (TreeNode child in e.Node.ChildNodes)
        {
            child.NavigateUrl = string.Format("ViewDoc.aspx?Key={0}&From=2", child.Value.Trim());
        }
    }
}
