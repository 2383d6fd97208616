/*
 * Entry point for a scanned key id. A 16-character id found in the store puts the stored key in
 * the "EditedLock" session entry and moves on to the page for keys already in use, while an
 * unknown id starts a fresh key in that entry. The confirm handler then checks the four typed read
 * and write password halves. If they pass, it stores them on the session key and hands control to
 * EditedKeyFirstUse, which saves the key.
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
using Lorrolio.CRMS.Common.UserRegex;

public partial class Protection_EditedKeyRWPass : PageBase
{
    protected string msg = "Test";
    protected void Page_Load(object sender, EventArgs e)
    {
        AuthorizationReview(UserControl.Key_UI_Menu);

        if (!IsPostBack && Request["editkeyid"] != null)
        {
            string KeyIdValue = Request["editkeyid"].ToString();
            // Only a first, non-postback request with an id of exactly 16 characters touches the
            // session. Any other length, such as a 15-character id, leaves the session key
            // unchanged.
            if (!string.IsNullOrEmpty(KeyIdValue) && KeyIdValue.Length == 16)
            {
                // Upper-casing means "0a1b2c3d4e5f6071" looks up the halves "0A1B2C3D" and
                // "4E5F6071".
                string IdHeight = KeyIdValue.Substring(0, 8).ToUpper();
                string IdLow = KeyIdValue.Substring(8).ToUpper();

                Lock tempLock = null;
                LockBA lockBA = new LockBA();
                tempLock = lockBA.GetLock(IdHeight, IdLow);
                if (tempLock != null)
                {
                    Session["EditedLock"] = tempLock;
                    // The redirect ends the request, so a stored key is never shown on this page.
                    Response.Redirect("EditedKeyNotFirstUse.aspx");
                }
                else
                {
                    // A new key takes over only the employee chosen for it on the session key (as
                    // EmployeeInfo sets it), not the passwords, flag or binding of an earlier key.
                    Lock sessionLock = Session["EditedLock"] as Lock;
                    tempLock = new Lock();
                    if (sessionLock != null && !string.IsNullOrEmpty(sessionLock.UserEmployeeName))
                    {
                        tempLock.UserName = sessionLock.UserName;
                        tempLock.UserEmployeeName = sessionLock.UserEmployeeName;
                    }
                    tempLock.IdHeight = IdHeight;
                    tempLock.IdLow = IdLow;
                    Session["EditedLock"] = tempLock;
                }
            }

        }
        // Emits whatever the session holds. After an unknown id, that is the new key, whose
        // passwords this page has not set.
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
        //校验一下加密锁的密钥是否是8位的16进制的数

        string KeyReadPwdHeight = txtKeyReadPwdHeight.Text.Trim();
        string KeyReadPwdLow = txtKeyReadPwdLow.Text.Trim();
        string KeyWritePwdHeight = txtKeyWritePwdHeight.Text.Trim();
        string KeyWritePwdLow = txtKeyWritePwdLow.Text.Trim();
        if (KeyReadPwdHeight.Length == 8 && KeyReadPwdLow.Length == 8 && KeyWritePwdHeight.Length == 8 && KeyWritePwdLow.Length == 8)
        {
            string Validexp = @"^[0-9A-Fa-f]{8}$";

            if (UserRegex.IsValidate(KeyReadPwdHeight, Validexp)
                && UserRegex.IsValidate(KeyReadPwdLow, Validexp)
                && UserRegex.IsValidate(KeyWritePwdHeight, Validexp)
                && UserRegex.IsValidate(KeyWritePwdLow, Validexp))
            {
                //将加密锁返回到下一个页面
                Lock tempLock = this.Session["EditedLock"] as Lock;
                // Nothing is saved to the store here; the passwords live only on the session key
                // until EditedKeyFirstUse adds it. The session key is assumed to exist at this
                // point.
                tempLock.ReadPasswordHeight = KeyReadPwdHeight;
                tempLock.ReadPasswordLow = KeyReadPwdLow;
                tempLock.WritePasswordHeight = KeyWritePwdHeight;
                tempLock.WritePasswordLow = KeyWritePwdLow;
                Session["EditedLock"] = tempLock;
                Response.Redirect("EditedKeyFirstUse.aspx");
            }
            else
            {
                //密钥输入不正确
                lbMsg.Text = GetMutillanguage("Protection_Key_Pass_Format_Error");
            }
        }
        else
        {
            //密钥不是8位
            lbMsg.Text = GetMutillanguage("Protection_Key_Pass_Length_Error");
        }
    }
}
