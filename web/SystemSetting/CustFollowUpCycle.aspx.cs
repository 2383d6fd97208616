/*
 * Shows one stored system value, record 14 read and written through SysInfoBL, in a text box and
 * lets permitted users edit it. The page opens read-only. The edit button unlocks the box. Save
 * writes the trimmed text back and locks the box again on success. Cancel reloads the stored value
 * and sets the buttons back from the user's Update permission.
 */
using System;
using System.Web.Profile;
using System.Data;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_CustFollowUpCycle : PageBase
{

    SysInfoBL sysInfoBl = new SysInfoBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(UserControl.CustFollowCycle);
            // Save and edit are shown only to users with the Update right on this control;
            // everyone else gets a read-only view.
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.CustFollowCycle, Operate.Update);
            InitData();
        }
    }

    ///<summary>
    /// 数据初始化
    ///</summary>
    private void InitData()
    {
        // Load and save both use record 14, so the key must stay the same in both places.
        Lorrolio.CRMS.Entities.SystemSetting.SysInfo sysInfo = sysInfoBl.Select(14);
        if (sysInfo != null)
        {
            this.txtFollowUpDay.Text = sysInfo.Sys_Value;
        }
        // Always locked after loading, so changing the value needs the edit button first.
        this.txtFollowUpDay.Enabled = false;
    }

    /// <summary>
    /// 点击编辑时执行操作
    /// </summary>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        this.txtFollowUpDay.Enabled = true;
    }

    /// <summary>
    /// 点击保存按钮时执行
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!IsValid)
        {
            return;
        }
        // Disabled before the update to block a second submit; it is enabled again only on
        // failure.
        btnSave.Enabled = false;
        int result = sysInfoBl.Update(14, this.txtFollowUpDay.Text.Trim());
        // A result above zero counts as saved; zero or less keeps edit mode open for another try.
        if (result > 0)
        {
            LogHelper.WriteBusinessLog(LogClass.Edit_Followup_Cycle, "", UserInfo.EMP_EMP_NO, LogEditType.Update);

            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            this.txtFollowUpDay.Enabled = false;
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            btnSave.Enabled = true;
        }

    }
    /// <summary>
    /// 取消按钮执行操作
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Reloading discards any unsaved text typed since edit was clicked.
        InitData();
        btnSave.Enabled = false;
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, UserControl.CustFollowCycle, Operate.Update);
        btnCancel.Visible = false;
        lblMsg.Text = "";
        this.txtFollowUpDay.Enabled = false;
    }

}
