/*
 * Lets a user with edit rights view and change the stored system setting 23, picked from a radio
 * list bound to the "AdvancedSearch_ExpandSetting_CD" code list. The first load checks page
 * access, shows the Save and Update buttons only when the user may edit, and fills the locked list
 * from the stored row. Update unlocks the list. Save writes the choice, logs it and clears the
 * settings cache. Cancel reloads the stored value and locks the list again.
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

/// <summary>
/// 高级查询设置
/// </summary>
public partial class SystemSetting_AdvancedSearchSetting : PageBase
{
    /// <summary>
    /// Key of the settings row read by InitData and written by btnSave_Click.
    /// </summary>
    private const int SYSINFOID = 23;
    SysInfoBL sysInfoBl = new SysInfoBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.AdvancedSearchSetting);
            // Save and Update share one visibility, so a user without edit rights gets a read-only
            // page.
            btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AdvancedSearchSetting, ConstantEnum.Operate.Edit);
            UIHelper.BindCodesToRbl(rblEnd1, "AdvancedSearch_ExpandSetting_CD");
            // The list stays locked until btnUpdate_Click enables it.
            rblEnd1.Enabled = false;
            InitData();
        }
    }

    private void InitData()
    {
        Entities.SystemSetting.SysInfo entity = sysInfoBl.Select(SYSINFOID);
        if (entity != null)
        {
            // The stored text must match an item value in the bound code list to be selected.
            rblEnd1.SelectedValue = entity.Sys_Value;
        }
        else
        {
            // With no stored row, "2" is preselected.
            rblEnd1.SelectedValue = "2";
        }
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        rblEnd1.Enabled = true;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!IsValid)
        {
            return;
        }
        // Save is disabled before the write and re-enabled only on failure, so after a success
        // editing restarts through Update.
        btnSave.Enabled = false;
        if (sysInfoBl.Update(SYSINFOID, rblEnd1.SelectedValue.Trim()) > 0)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.AdvancedSearchSetting, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            rblEnd1.Enabled = false;

            Lorrolio.CRMS.BLL.CRMSetting.CRMSettingsManager mCrmSettingManager = new Lorrolio.CRMS.BLL.CRMSetting.CRMSettingsManager();

            // The cache is cleared only after a successful write; a failed save leaves it
            // untouched.
            mCrmSettingManager.RemoveSettingsCache();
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
        // Visibility is recomputed from the permission check, not restored from a saved state.
        btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID,
                                                                                  ConstantEnum.UserControl.AdvancedSearchSetting, ConstantEnum.Operate.Edit);
        btnCancel.Visible = false;
        lblMsg.Text = "";
        rblEnd1.Enabled = false;
    }
}
