/*
 * Last step of binding a key that is not yet stored: it takes the key assembled in the
 * "EditedLock" session entry by the earlier pages, lets the user attach an employee when the key
 * has none, and on confirm saves it with LockBA.AddLock and writes a business log. On a postback
 * Page_Load runs before either button handler; it guards the session entry and emits the key's
 * fields as client script. Each handler writes the key back to that same entry.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Protection;
using Lorrolio.CRMS.Entities.SystemSetting;
using System.Text;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Lorrolio.CRMS.BLL.Protection;

public partial class Protection_EditedKeyFirstUse : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the page as already expired, so the browser does not reuse a
        // cached copy.
        Response.Expires = -1;

        AuthorizationReview(UserControl.Key_UI_Menu);

        if (!IsPostBack)
        {
            if (Session["EditedLock"] == null)
            {

                Response.Redirect("EditedKeyScan.aspx");
            }

            this.CloseConfirm(this.btnCancel, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }


        // This check also runs on postbacks, because the session can lapse between requests. The
        // one-argument Response.Redirect ends the request, so the code below never sees a missing
        // key.
        if (Session["EditedLock"] == null)
        {
            Response.Redirect("EditedKeyScan.aspx");
        }

        Lock tempkey = Session["EditedLock"] as Lock;
        if (!string.IsNullOrEmpty(tempkey.UserEmployeeName))
        {
            // The flag is set by any request that finds no employee name and then stays in view
            // state. After that, later postbacks leave the textbox and search button untouched,
            // even once btnSearchEmp_Click has supplied a name.
            if (ViewState["hasSearchButton"] == null)
            {
                this.txtEmpolyeeName.Text = tempkey.UserEmployeeName;
                btnSearchEmp.Visible = false;
            }
        }
        else
        {
            ViewState["hasSearchButton"] = "true";
        }
        registerScriptToClient();
    }

    /// <summary>
    /// Exposes the key id, the four password halves and the active flag as JavaScript globals. The
    /// id is the two halves joined, so "0A1B2C3D" and "4E5F6071" give "0A1B2C3D4E5F6071".
    /// </summary>
    private void registerScriptToClient()
    {
        if (Session["EditedLock"] != null)
        {
            Lock tempKey = Session["EditedLock"] as Lock;
            //JavaScript
            StringBuilder scriptString = new StringBuilder();
            scriptString.Append(@"<script>");
            scriptString.Append(@"    var Protection_Save_TipMessage='" + GetMutillanguage("Protection_Save_TipMessage") + "';\n");
            scriptString.Append(@"    var Protection_Key_WritePasswordErroe_Warn='" + GetMutillanguage("Protection_Key_WritePasswordErroe_Warn") + "';\n");
            scriptString.Append(@"    var ModalDialogUrl='" + PageBase.GetHttpHostPath("/ModalDialogFrame.aspx") + "';\n");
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
    protected void btnSearchEmp_Click(object sender, EventArgs e)
    {
        if (Session["SearchEmp"] != null)
        {
            EMPLOYEE emp = Session["SearchEmp"] as EMPLOYEE;
            if (emp != null)
            {
                txtEmpolyeeName.Text = emp.EMP_NAME;
                Lock tempLock = Session["EditedLock"] as Lock;
                tempLock.UserName = emp.USER_ID;
                tempLock.UserEmployeeName = emp.EMP_NAME;
                Session["EditedLock"] = tempLock;
            }
            // Removed even when the entry is not an EMPLOYEE, so a later click cannot apply a
            // stale selection again.
            Session.Remove("SearchEmp");
        }
    }
    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        // These stay disabled, and the cancel button stays hidden, whether or not the add
        // succeeds; a failure only changes the message.
        btnConfirm.Enabled = false;
        btnSearchEmp.Enabled = false;

        //绑定之前.不能退出
        this.btnCancel.Visible = false;

        Lock keyTemp = Session["EditedLock"] as Lock;
        // The literal text "null", not a null reference, is stored as the user password.
        keyTemp.UserPassword = "null";
        LockBA lockBA = new LockBA();
        if (lockBA.AddLock(keyTemp))
        {
            //操作日志记录
            LogHelper.WriteBusinessLog(LogClass.Key, string.Format("{0}{1}", keyTemp.IdHeight, keyTemp.IdLow), UserInfo.EMP_EMP_NO, LogEditType.Add);
            Session["EditedLock"] = keyTemp;

            lbMsg.Text = GetMutillanguage("Protection_Key_Bind_Success");

            this.btnClose.Visible = true;
            // Sets window.returnValue on the client so the page that opened this one as a dialog
            // receives true.
            ExecuteClientFunction("window.returnValue = true;");

        }
        else
        {
            lbMsg.Text = GetMutillanguage("Protection_Key_Bind_failed");
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        ExecuteClientFunction("CloseWindow()");
    }
}
