/*
 * Adds, views or edits a shared knowledge document and its attachments. Page_Load copies the op
 * query value into hfOptype so that btnSave_Click still knows the mode after postback. For any op
 * but 1 the existing document is loaded by key, and its DOC_KEY is kept in hfKey for the update.
 * Op 0 locks the form; every other op leaves it editable.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.KnowledgeWarehouse;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.KnowledgeWarehouse;
using ConstantEnum = Lorrolio.CRMS.Entities.ConstantEnum;

/// <summary>
/// 共享文档：新增 (op=1)、查看 (op=0)、编辑 (op=2)，由 ShareDocList 打开
/// </summary>
public partial class KnowledgeWarehouse_ShareDocInfo : PageBase
{
    DocBL docBl = new DocBL();
    AttachmentBl atbl = new AttachmentBl();
    //附件类别为 ShareDocList 与 ViewDoc 读取的 AttachmentType.KNOWLEDGE
    ConstantEnum.AttachMementType attType = (ConstantEnum.AttachMementType)(int)ConstantEnum.AttachmentType.KNOWLEDGE;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Expires -1 makes the response already expired, so the browser fetches the form again
        // instead of reusing a cached copy.
        Response.Expires = -1;
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.KnowledgeWarehouse_DocInfo);
            UIHelper.BindCodesToDdl(ddlType, "Knowledge_CD", false);
            string op = Request.QueryString["op"];
            hfOptype.Value = op;
            AttachFile.AttachMementType = attType;
            // A missing op also loads by key and is handled as editing.
            if (op != "1")
            {
                BindData(Request.QueryString["key"]);
            }
            if (op == "0")
            {
                UIHelper.ChangeControlsEnable(this, false);
                btnSave.Visible = false;
                AttachFile.OperateFileStatus = ConstantEnum.OperateFileStatus.View;
                CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
            }
            else
            {
                AttachFile.OperateFileStatus = ConstantEnum.OperateFileStatus.Edit;
                CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }
        }
    }

    /// <summary>
    /// 绑定文档
    /// </summary>
    private void BindData(string key)
    {
        Doc doc = docBl.GetModel(key);
        // A missing document shows the deleted message and closes the window instead of leaving an
        // empty form.
        if (doc != null)
        {
            hfKey.Value = doc.DOC_KEY;
            txtTitle.Text = doc.DOC_TITLE;
            // A null type keeps the dropdown's default selection.
            if (doc.DOC_TYPE != null)
                ddlType.SelectedValue = doc.DOC_TYPE.ToString();
            txtKeyWords.Text = doc.DOC_KEYWORDS;
            chkShare.Checked = doc.DOC_SHARE_FG;
            txtDescr.Text = doc.DOC_DESCR;
            txtSolution.Text = doc.DOC_SOLUTION;
            txtAnalyse.Text = doc.DOC_ANALYSE;
            AttachFile.key = doc.DOC_KEY;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A blank or whitespace-only title marks Req1 invalid and saves nothing.
        if (string.IsNullOrEmpty(this.txtTitle.Text.Trim()))
        {
            Req1.IsValid = false;
            return;
        }
        string op = hfOptype.Value;
        Doc doc = new Doc();
        // New documents get a generated key; edits reuse the key kept in hfKey by BindData.
        doc.DOC_KEY = op == "1" ? IDGenerator.GetID(ConstantEnum.AutoIDType.DOC) : hfKey.Value;
        doc.DOC_TITLE = txtTitle.Text.Trim();
        doc.DOC_TYPE = Method.FixToInt(ddlType.SelectedValue);
        doc.DOC_KEYWORDS = txtKeyWords.Text.Trim();
        doc.DOC_SHARE_FG = chkShare.Checked;
        doc.DOC_DESCR = txtDescr.Text.Trim();
        doc.DOC_SOLUTION = txtSolution.Text.Trim();
        doc.DOC_ANALYSE = txtAnalyse.Text.Trim();
        // Both creator and maintainer are set to the current user on every save.
        doc.DOC_CREATE_BY = UserInfo.EMP_EMP_NO;
        doc.DOC_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        lblMsg.Text = "";
        if (op == "1")
        {
            if (docBl.Add(doc))
            {
                // Attachments are stored under the new key only after the document row was added.
                atbl.Add(AttachFile.DocItem, doc.DOC_KEY, attType, UploadMapPath);
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.KnowledgeWarehouse, doc.DOC_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Create);
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
        }
        else if (docBl.GetModel(doc.DOC_KEY) == null)
        {
            // If the document was removed while the form was open, nothing is saved and the window
            // closes.
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
        else if (docBl.Update(doc))
        {
            atbl.update(AttachFile.DocItem, doc.DOC_KEY, attType, UploadMapPath);
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.KnowledgeWarehouse, doc.DOC_KEY, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
            // After a successful update the dialog stays open. returnValue tells the opener that
            // the document changed, and the page switches to view mode with a close button that no
            // longer asks to confirm.
            ExecuteClientFunction("window.returnValue = true;");
            CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            UIHelper.ChangeControlsEnable(this, false);
            btnSave.Visible = false;
            AttachFile.OperateFileStatus = ConstantEnum.OperateFileStatus.View;
            AttachFile.key = doc.DOC_KEY;
            // DocItem, already passed to update, is cleared before the attachment list is rebound.
            AttachFile.DocItem = null;
            AttachFile.BindAttach();
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
    }
}
