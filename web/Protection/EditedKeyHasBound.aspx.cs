/*
 * Decides where to send a scanned key id. An id with no stored key goes to the password-entry
 * page. A stored key whose employee matches the one already chosen on the "EditedLock" session key
 * replaces that session key and goes to the page for keys already in use. In every other case the
 * page renders, with the session key rather than the stored one exposed to client script.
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


public partial class Protection_EditedKeyHasBound : PageBase
{

    protected void Page_Load(object sender, EventArgs e)
    {
        AuthorizationReview(UserControl.Key_UI_Menu);

        if (Request["editkeyid"] != null)
        {
            string KeyIdValue = Request.QueryString["editkeyid"];
            // The first 8 characters form the high half and the rest the low half, both
            // upper-cased: "0a1b2c3d4e5f6071" gives "0A1B2C3D" and "4E5F6071". An id shorter than
            // 8 characters makes Substring throw.
            string tempIdHeight = KeyIdValue.Substring(0, 8).ToUpper();
            string tempIdLow = KeyIdValue.Substring(8).ToUpper();
            LockBA lockBA = new LockBA();
            Lock tempKey = lockBA.GetLock(tempIdHeight, tempIdLow);
            if (tempKey == null)
            {
                // The original id, not the upper-cased halves, is passed on, and EditedKeyRWPass
                // then requires it to be exactly 16 characters.
                Response.Redirect("EditedKeyRWPass.aspx?editkeyid=" + KeyIdValue);
            }
            else if (Session["EditedLock"] != null)
            {
                Lock SessionKey = Session["EditedLock"] as Lock;
                // A session key with no employee name, or with a different one, skips the
                // redirect. The user then stays on this page while the script below still
                // describes the session key.
                if (!string.IsNullOrEmpty(SessionKey.UserEmployeeName))
                {
                    string tempEmployeeName = SessionKey.UserEmployeeName;
                    if (tempEmployeeName == tempKey.UserEmployeeName)
                    {
                        Session["EditedLock"] = tempKey;
                        Response.Redirect("EditedKeyNotFirstUse.aspx");
                    }
                }
            }

        }
        // Reached only when no redirect has already ended the request.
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
}
