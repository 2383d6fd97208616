/*
 * Changes the read and write passwords of a key that is already stored. The first load copies the
 * four halves from the "EditedLock" session key into the textboxes, and confirm writes the edited
 * values back through LockBA.UpdateLock. On success it also refreshes the logged-in user's own key
 * in the session when the ids match. On failure it asks the client to restore the previous values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using System.Text;
using Lorrolio.CRMS.Entities.Protection;
using Lorrolio.CRMS.BLL.Protection;

public partial class Protection_EditedKeyRWPassSet : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AuthorizationReview(UserControl.Key_UI_Menu);

        if (!IsPostBack)
        {
            // Assumes the session key exists; if the entry is missing, the first assignment below
            // throws.
            Lock tempKey = Session["EditedLock"] as Lock;
            txtKeyReadPwdHeight.Text = tempKey.ReadPasswordHeight;
            txtKeyReadPwdLow.Text = tempKey.ReadPasswordLow;
            txtKeyWritePwdHeight.Text = tempKey.WritePasswordHeight;
            txtKeyWritePwdLow.Text = tempKey.WritePasswordLow;
            //弹出是否
            CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }
        registerScriptToClient();

    }

    private void registerScriptToClient()
    {
        if (Session["EditedLock"] != null)
        {
            Lock tempKey = Session["EditedLock"] as Lock;
            //JavaScript
            StringBuilder scriptString = new StringBuilder();
            scriptString.Append(@"<script>");
            scriptString.Append(@"    var Protection_Save_TipMessage='" + GetMutillanguage("Protection_Save_TipMessage") + "';\n");
            scriptString.Append(@"    var editedKeyId='" + HttpUtility.JavaScriptStringEncode(string.Format("{0}{1}", tempKey.IdHeight, tempKey.IdLow)) + "';\n");
            scriptString.Append(@"    var editedKeyReadPwdHeight='" + HttpUtility.JavaScriptStringEncode(tempKey.ReadPasswordHeight) + "';\n");
            scriptString.Append(@"    var editedKeyReadPwdLow='" + HttpUtility.JavaScriptStringEncode(tempKey.ReadPasswordLow) + "';\n");
            scriptString.Append(@"    var editedKeyWritePwdHeight='" + HttpUtility.JavaScriptStringEncode(tempKey.WritePasswordHeight) + "';\n");
            scriptString.Append(@"    var editedKeyWritePwdLow='" + HttpUtility.JavaScriptStringEncode(tempKey.WritePasswordLow) + "';\n");
            scriptString.Append(@"    var editedKeyIsActive='" + tempKey.IsActive + "';\n");
            scriptString.Append(@"</script>");
            ClientScript.RegisterClientScriptBlock(this.GetType(), "KeyRWPassword", scriptString.ToString());
        }

    }
    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        // Stays disabled after both success and failure.
        btnConfirm.Enabled = false;

        Lock tempLock = this.Session["EditedLock"] as Lock;
        // tempLock is the session's own object, and its fields are overwritten below before the
        // update result is known. This copy of the four halves is therefore the only place the old
        // passwords survive for restoreKey.
        Lock oldLock = new Lock();
        oldLock.ReadPasswordHeight = tempLock.ReadPasswordHeight;
        oldLock.ReadPasswordLow = tempLock.ReadPasswordLow;
        oldLock.WritePasswordHeight = tempLock.WritePasswordHeight;
        oldLock.WritePasswordLow = tempLock.WritePasswordLow;

        tempLock.ReadPasswordHeight = txtKeyReadPwdHeight.Text;
        tempLock.ReadPasswordLow = txtKeyReadPwdLow.Text;
        tempLock.WritePasswordHeight = txtKeyWritePwdHeight.Text;
        tempLock.WritePasswordLow = txtKeyWritePwdLow.Text;

        LockBA lockBA = new LockBA();
        if (lockBA.UpdateLock(tempLock))
        {
            //操作日志记录
            LogHelper.WriteBusinessLog(LogClass.Key, string.Format("{0}{1}", tempLock.IdHeight, tempLock.IdLow), UserInfo.EMP_EMP_NO, LogEditType.Edit);
            //如果修改加密锁是用户自己，更新登录的Session
            if (Session["CurrentUserKeyInfo"] != null)
            {
                Lock currentUser = Session["CurrentUserKeyInfo"] as Lock;
                // Both halves must match, so only the logged-in user's own key is replaced; edits
                // to any other key leave that entry as it was.
                if (currentUser.IdHeight == tempLock.IdHeight && currentUser.IdLow == tempLock.IdLow)
                {
                    Session["CurrentUserKeyInfo"] = tempLock;
                }
            }
            Session["EditedLock"] = tempLock;
            // Calls CloseConfirm again with the close caption, an empty message and false, in
            // place of the cancel texts used on first load.
            this.CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
            lbMsg.Text = GetMutillanguage("Protection_Key_ChangePwd_Success");
            btnClose.Visible = true;
        }
        else
        {
            lbMsg.Text = GetMutillanguage("Protection_Key_ChangePwd_failed");
            // The first two arguments are the new write halves and the last four are the old read
            // and write halves, as in restoreKey(newWH, newWL, oldRH, oldRL, oldWH, oldWL). Every
            // value is JavaScript-encoded before it goes into the call.
            ExecuteClientFunction("restoreKey('" + HttpUtility.JavaScriptStringEncode(tempLock.WritePasswordHeight) + "','" + HttpUtility.JavaScriptStringEncode(tempLock.WritePasswordLow) + "','" + HttpUtility.JavaScriptStringEncode(oldLock.ReadPasswordHeight) + "','" + HttpUtility.JavaScriptStringEncode(oldLock.ReadPasswordLow) + "','" + HttpUtility.JavaScriptStringEncode(oldLock.WritePasswordHeight) + "','" + HttpUtility.JavaScriptStringEncode(oldLock.WritePasswordLow) + "')");
        }
    }
}
