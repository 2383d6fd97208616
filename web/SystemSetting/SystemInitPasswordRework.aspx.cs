/*
 * Lets the user change the password kept in the system-info record that is read through SysInfoBL.
 * The page closes itself when the record is missing, both on first load and on save. Saving hashes
 * the old and new entries with MD5, compares the old hash with the stored value, and writes the
 * new hash only when they match.
 */
using System;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
/// <summary>
/// 修改密码
/// </summary>
public partial class SystemSetting_SystemInitPasswordRework : PageBase
{
    private SysInfo model = new SysInfo();
    private SysInfoBL sibl = new SysInfoBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1; //每次加载这个页面时，它已经处于过期状态，从服务器重新获取
        if (!this.Page.IsPostBack)
        {
            //读取SYSTEM_ID密码
            this.model = sibl.Select(20);//设置SYSTEM_ID=20，
            if (model == null)
            {
              //SYSTEM_ID不存在，关闭窗口
                ExecuteClientFunction("CloseWindow()");
                return;
            }
            this.CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message",true);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Read again on every save because page fields are created anew for each request and the
        // model from first load is not kept.
        this.model = sibl.Select(20);
        if (model == null)
        {
            ExecuteClientFunction("CloseWindow()");
            //窗口关闭
            return;
        }

        //txtOldPassword.Text,旧密码
        //txtNewPassword.Text,新密码
        string strOldPwd = "";
        string strNewPwd = "";
        //转为加密格式
        strOldPwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(this.txtOldPassword.Text.Trim(), "MD5");
        strNewPwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(this.txtNewPassword.Text.Trim(), "MD5");

        // The plain entries are kept in the hidden fields so the boxes can be refilled after a
        // successful save.
        this.oldPwd.Value = this.txtOldPassword.Text.Trim();
        this.newPwd.Value = this.txtNewPassword.Text.Trim();

        //判断输入旧密码是否与数据库里面的密码相同，否保存失败
        if (model.Sys_Value != strOldPwd)
        {
            this.lblMsg.Text = base.GetMutillanguage("SystemSetting_OldPswErr");
            // A mismatch clears all three boxes through their value attributes and puts focus back
            // on the old-password box.
            this.txtOldPassword.Attributes.Add("value", "");
            this.txtNewPassword.Attributes.Add("value", "");
            this.txtConfirmNewPassword.Attributes.Add("value", "");
            this.txtOldPassword.Focus();
            return;
        }
        
        //保存新密码
        if (sibl.Update(20, strNewPwd) > 0)
        {
            this.lblMsg.Text = base.GetMutillanguage("SystemSetting_ChangePasswordOK");
            // After success, the close button no longer asks for confirmation, and Save is
            // disabled.
            this.CloseConfirm(this.btnClose,
                "COMMON_Button_Close", "", false);
            this.btnSave.Enabled = false;
            this.txtOldPassword.Attributes.Add("value", this.oldPwd.Value);
            this.txtNewPassword.Attributes.Add("value", this.newPwd.Value);
            this.txtConfirmNewPassword.Attributes.Add("value", this.newPwd.Value);
            this.txtOldPassword.Attributes.Add("onfocus", "this.select()");
            this.txtNewPassword.Attributes.Add("onfocus", "this.select()");
            this.txtConfirmNewPassword.Attributes.Add("onfocus", "this.select()");

            //记录日志.
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ChangeDefaultPassword, "", base.UserInfo.EMP_EMP_NO,
                ConstantEnum.LogEditType.Update);
        }
        else
        {
            this.lblMsg.Text = base.GetMutillanguage("SystemSetting_ChangePasswordFailed");
        }
    }
}
