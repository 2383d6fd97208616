/*
 * Shows a key that is already bound and lets the user unbind it, working from the key that earlier
 * pages left in the session under EditedLock. A first load without that entry goes back to the
 * scan page. Every load that finds the entry writes the key's id, read and write passwords and
 * active flag into a script block for the browser. Unbinding deletes the stored binding through
 * LockBA, logs it against the current user's employee number and closes the window on success.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using System.Text;
using Lorrolio.CRMS.Entities.Protection;
using Lorrolio.CRMS.BLL.Protection;

public partial class Protection_EditedKeyNotFirstUse : PageBase
{
    /// <summary>
    /// The scan page is used only on first load with no key in session; postbacks carry on without
    /// one.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        AuthorizationReview(UserControl.Key_UI_Menu);

        if (!IsPostBack && Session["EditedLock"] == null)
        {
            // Redirect ends the request here, so no script block is written for a missing key.
            Response.Redirect("EditedKeyScan.aspx");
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
            // The two halves are joined back into one id, for example "01234567" and "89ABCDEF"
            // give "0123456789ABCDEF"; the encoding keeps quotes in the values from ending the
            // single-quoted literals.
            scriptString.Append(@"    var editedKeyId='" + HttpUtility.JavaScriptStringEncode(string.Format("{0}{1}", tempKey.IdHeight, tempKey.IdLow)) + "';\n");
            scriptString.Append(@"    var editedKeyReadPwdHeight='" + HttpUtility.JavaScriptStringEncode(tempKey.ReadPasswordHeight) + "';\n");
            scriptString.Append(@"    var editedKeyReadPwdLow='" + HttpUtility.JavaScriptStringEncode(tempKey.ReadPasswordLow) + "';\n");
            scriptString.Append(@"    var editedKeyWritePwdHeight='" + HttpUtility.JavaScriptStringEncode(tempKey.WritePasswordHeight) + "';\n");
            scriptString.Append(@"    var editedKeyWritePwdLow='" + HttpUtility.JavaScriptStringEncode(tempKey.WritePasswordLow) + "';\n");
            scriptString.Append(@"    var editedKeyIsActive='" + tempKey.IsActive + "';\n");
            scriptString.Append(@"</script>");
            // The page type and the KeyRWPassword key identify the block, so registering it again
            // in the same request adds nothing.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "KeyRWPassword", scriptString.ToString());
        }
    }


    /// <summary>
    /// Deletes the session key's binding and logs the unbind; the session entry itself is left in
    /// place.
    /// </summary>
    protected void btnUnBind_Click(object sender, EventArgs e)
    {
        // Disabled at once so the delete cannot be sent twice.
        btnUnBind.Enabled = false;
        Lock keyTemp = Session["EditedLock"] as Lock;
        LockBA lockBA = new LockBA();
        if (lockBA.DeleteLock(keyTemp))
        {
            //操作日志记录
            LogHelper.WriteBusinessLog(LogClass.Key, string.Format("{0}{1}", keyTemp.IdHeight, keyTemp.IdLow), UserInfo.EMP_EMP_NO, LogEditType.unbound);
            lbMsg.Text = GetMutillanguage("Protection_Key_Unbind_Success");
            ExecuteClientFunction("CloseWindow()");
        }
        else
        {
            // The unbind button stays disabled after a failure, and the window stays open showing
            // this message.
            lbMsg.Text = GetMutillanguage("Protection_Key_Unbind_failed");
        }
    }
}
