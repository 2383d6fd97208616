/*
 * Lets the signed-in employee change their password. On first load the page checks that the
 * employee record still exists and shows the user ID. On save it hashes the old and new passwords,
 * asks the business layer to swap them and reports the result: 0 means the old password did not
 * match, 1 means success, and any other value is a general failure. After success the employee
 * record is read again into UserInfo, so the session holds the updated data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

public partial class SystemSetting_ChangePassword : PageBase 
{
    /// <summary>
    /// Replaced by the freshly loaded record after a successful change.
    /// </summary>
    EMPLOYEE emp = new EMPLOYEE();
    EmployeeBL empBll = new EmployeeBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser requests it again
        // instead of reusing a cached copy.
        Response.Expires = -1;
        if (!this.Page.IsPostBack)
        {
            // If the employee number no longer exists, the client-side CloseWindow script runs
            // instead of the form being filled.
            if (empBll.Exists(UserInfo.EMP_EMP_NO))
            {
                this.txtUserID.Text = UserInfo.USER_ID;
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }
            else
            {
                ExecuteClientFunction("CloseWindow()");
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!empBll.Exists(UserInfo.EMP_EMP_NO))
        {
            ExecuteClientFunction("CloseWindow()");
        }

        string oldPwdStr = "";
        string newPwdStr = "";
        // Both inputs are trimmed and hashed with MD5 through FormsAuthentication, which gives
        // uppercase hex strings; ChangePassword receives these hashes, not the plain text.
        oldPwdStr = FormsAuthentication.HashPasswordForStoringInConfigFile(txtOldPassword.Text.Trim(), "MD5");
        newPwdStr = FormsAuthentication.HashPasswordForStoringInConfigFile(txtNewPassword.Text.Trim(), "MD5");
        // The plain values are kept in the hidden fields so they can be written back as value
        // attributes after a successful save.
        oldPwd.Value = txtOldPassword.Text.Trim();
        newPwd.Value = txtNewPassword.Text.Trim();

        int reint = this.empBll.ChangePassword(this.txtUserID.Text, oldPwdStr, newPwdStr);

        if (reint == 0)//旧密码错误
        {
            lblMsg.Text = GetMutillanguage("SystemSetting_OldPswErr");
            // Clearing the value attributes empties all three boxes so everything is typed again,
            // and focus returns to the old password.
            txtOldPassword.Attributes.Add("value", "");
            txtNewPassword.Attributes.Add("value", "");
            txtConfirmNewPassword.Attributes.Add("value", "");
            txtOldPassword.Focus();

        }
        else if (reint == 1)//成功
        {
            lblMsg.Text = GetMutillanguage("SystemSetting_ChangePasswordOK");

            // Makes the close button a plain close with no confirmation message, and disables Save
            // so the same change cannot be submitted again.
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
            btnSave.Enabled = false;
            txtOldPassword.Attributes.Add("value", oldPwd.Value);
            txtNewPassword.Attributes.Add("value", newPwd.Value);
            txtConfirmNewPassword.Attributes.Add("value", newPwd.Value);

            // Selecting the content on focus lets a prefilled box be overwritten at once.
            txtOldPassword.Attributes.Add("onfocus", "this.select()");
            txtNewPassword.Attributes.Add("onfocus", "this.select()");
            txtConfirmNewPassword.Attributes.Add("onfocus", "this.select()");

            // The employee number is logged as both the changed record and the acting user.
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SystemManage_PsdChange, UserInfo.EMP_EMP_NO, UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UpdateSql);

            //当修改密码成功后，重新读取Session中的用户密码
            emp = this.empBll.GetModel(UserInfo.EMP_EMP_NO);

            //set every part of the properties for UserInfo ...
            this.UserInfo = emp;
        }
        else//失败
        {
            lblMsg.Text = GetMutillanguage("SystemSetting_ChangePasswordFailed");
        }
    }
}
