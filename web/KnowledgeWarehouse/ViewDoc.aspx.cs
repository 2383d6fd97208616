/*
 * Shows one knowledge document read-only. The key comes from the Key request value and is kept in
 * view state. BindData loads the document, its keywords and its knowledge-type attachments, then
 * fills the title, keyword, description, solution and analysis areas. It also configures docEdit
 * with the DOC table's audit column names and the document key so that creation and maintenance
 * info is displayed. Data is bound only on the first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.BLL.KnowledgeWarehouse;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.KnowledgeWarehouse;

public partial class KnowledgeWarehouse_ViewDoc : PageBase
{
    Doc sharedoc = new Doc();
    DocBL sharedocbl = new DocBL();
    AttachmentBl attbl = new AttachmentBl();
    /// <summary>
    /// Kept in ViewState so the key survives postbacks; it returns "" until it is set.
    /// </summary>
    private string m_key
    {
        get { return (ViewState["key"] == null ? "" : ViewState["key"].ToString()); }
        set { ViewState["key"] = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (!IsPostBack)
        {
            // Without a Key parameter, m_key stays "" and BindData still runs with that empty key.
            if(Request["Key"]!=null)
            {
                m_key = Request["Key"].ToString();
            }
            BindData();
        }
    }

    private void BindData()
    {
        sharedoc  = sharedocbl.GetModel(m_key);
         
        if (sharedoc != null)
        {
            // Authorization is checked only when the document was found, using the preview
            // control's right.
            AuthorizationReview(ConstantEnum.UserControl.KnowledgeWarehouse_PreviewDoc);
            sharedoc_title.InnerHtml = PageBase.HtmlEcodeToText(sharedoc.DOC_TITLE);
            sharedoc_keyword.InnerHtml = PageBase.HtmlEcodeToText(sharedocbl.GetKeyWords(m_key));

            DataTable atttbl = attbl.GetItems(sharedoc.DOC_KEY, Convert.ToInt32(ConstantEnum.AttachmentType.KNOWLEDGE));
            // The attachment grid is hidden when the table is null or has no rows.
            if (atttbl != null && atttbl.Rows.Count > 0)
            {
                gvAttachment.Visible = true;
                gvAttachment.DataSource = atttbl;
                gvAttachment.DataBind();
            }
            else
            {
                gvAttachment.Visible = false;
            }
            // After decoding, each \n becomes a line-break tag and each \r a non-breaking space,
            // so "a\r\nb" renders as "a&nbsp;<br />b".
            sharedoc_caseDesc.InnerHtml = PageBase.HtmlEcodeToText(sharedoc.DOC_DESCR).Replace("\n", "<br />").Replace("\r", "&nbsp;");
            sharedoc_solution.InnerHtml = PageBase.HtmlEcodeToText(sharedoc.DOC_SOLUTION).Replace("\n", "<br />").Replace("\r", "&nbsp;");
            sharedoc_analysis.InnerHtml = PageBase.HtmlEcodeToText(sharedoc.DOC_ANALYSE).Replace("\n", "<br />").Replace("\r", "&nbsp;");
            docEdit.LabelStyle = "padding-left:8px;";
            docEdit.Nowrap = true;
            // These strings are DOC column names, not values; NoField and NoFieldValue select the
            // row whose DOC_KEY equals this document's key.
            docEdit.CreateBy = "DOC_CREATE_BY";
            docEdit.CreateDate = "DOC_CREATE_DT";
            docEdit.EditBy = "DOC_LST_MAINT_BY";
            docEdit.EditDate = "DOC_LST_MAINT_DT";
            docEdit.NoField = "DOC_KEY";
            docEdit.NoFieldValue = sharedoc.DOC_KEY;
            docEdit.TableName = "DOC";
            docEdit.RowType = RowType.OneRow;
        }
        else
        {
            // When no document is found, the text areas keep their markup content and the
            // attachments are hidden.
            gvAttachment.Visible = false;
        }
    }
}
