/*
 * Edits two system settings: row 21, the folder for recordings, and row 22, an interval value. The
 * path box is checked by a regular expression for an absolute drive path. On save the folder is
 * created if it is missing, and only then are both rows written. The boxes are locked by toggling
 * their read-only attribute through UIHelper; Update unlocks them and Cancel reloads the stored
 * values. Page_Load checks page access and shows the Save and Update buttons only to users with
 * edit rights.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Entities = Lorrolio.CRMS.Entities;

public partial class SystemSetting_RecordingSettings : PageBase
{
    SysInfoBL sysInfoBl = new SysInfoBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.RecordingSetting);
            btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.RecordingSetting, ConstantEnum.Operate.Edit);
            // The path needs a drive letter and colon, then either a lone backslash or
            // backslash-separated segments that don't start with a space and contain none of \ / :
            // * ? " < > |. A trailing backslash and trailing whitespace are allowed.
            // "D:\Rec\Calls" and "C:\" match; "D:" and "Rec\Calls" fail.
            validPath.ValidationExpression = @"^[a-zA-Z]:(((\\(?! )[^\\/:*?""<>|]+)+\\?)|(\\))\s*$";

            UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] { txtPath, txtInterval }, true);
            InitData();
        }
    }
    private void InitData()
    {
        Entities.SystemSetting.SysInfo entity = sysInfoBl.Select(21);
        // Fallback path: the Recording subfolder of the upload folder, mapped to a physical path.
        // It is computed on every call.
        string path = Server.MapPath(UploadPath + "/Recording");
        if (entity != null)
        {
            // An empty stored path falls back the same way as a missing row.
            if (!String.IsNullOrEmpty(entity.Sys_Value))
            {
                txtPath.Text = entity.Sys_Value;
            }
            else
            {
                txtPath.Text = path;
            }
        }
        else
        {
            txtPath.Text = path;
        }
        entity = new Entities.SystemSetting.SysInfo();
        // The Select result replaces the object created on the line above.
        entity = sysInfoBl.Select(22);
        if (entity != null)
        {
            // If row 22 is missing, the interval box keeps its previous text.
            txtInterval.Text = entity.Sys_Value;
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] { txtPath, txtInterval }, false);
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!IsValid)
        {
            return;
        }
        // The folder is created before anything is stored. Any exception shows a client message
        // and returns with nothing saved and Save still enabled.
        if (!System.IO.Directory.Exists(txtPath.Text.Trim()))
        {
            try
            {
                System.IO.Directory.CreateDirectory(txtPath.Text.Trim());
            }
            catch
            {
                DisplayClientMessageByLanKey("SystemSetting_BackupCreateDirectoryFaild");
                return;
            }
        }
        btnSave.Enabled = false;
        // Because of the short-circuit, row 22 is not written if row 21's update returns 0. If row
        // 21 succeeds but row 22 fails, the new path stays stored even though the failure message
        // is shown.
        if (sysInfoBl.Update(21, txtPath.Text.Trim()) > 0 && sysInfoBl.Update(22, txtInterval.Text.Trim()) > 0)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.RecordingSetting, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] { txtPath, txtInterval }, true);
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            btnSave.Enabled = true;
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        InitData();
        btnSave.Enabled = false;
        btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID,
                                                                                  ConstantEnum.UserControl.RecordingSetting, ConstantEnum.Operate.Edit);
        btnCancel.Visible = false;
        lblMsg.Text = "";
        // The boxes go back to read-only after the stored values are reloaded.
        UIHelper.ChangeReadOnlyAttributeInControl(new WebControl[] { txtPath, txtInterval }, true);
    }
}
