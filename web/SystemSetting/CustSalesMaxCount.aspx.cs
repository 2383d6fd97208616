/*
 * Shows one system setting, read with key 15 through SysInfoBL, in a textbox that is locked by
 * default and can be changed and saved. The page moves between a view mode and an edit mode.
 * Update unlocks the box, Save writes the trimmed text back under the same key, and Cancel reloads
 * the stored value. Only users with the Modify right for this page see the Save and Update
 * buttons.
 */
using System;
using System.Linq;
using System.Data;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities;

public partial class SystemSetting_CustSalesMaxCount : PageBase
{
    #region Service
    SysInfoBL sysInfoBl = new SysInfoBL();
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.CustSalesMaxCount);
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustSalesMaxCount, ConstantEnum.Operate.Modify);
            InitData();
        }
    }

    private void InitData()
    {
        // When no row is found, the textbox keeps whatever text it already has. The box is
        // disabled in every case.
        SysInfo si = sysInfoBl.Select(15);
        if (si != null)
        {
            txtSalesMaxCust.Text = si.Sys_Value;
        }
        txtSalesMaxCust.Enabled = false;
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;

        txtSalesMaxCust.Enabled = true;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!IsValid)
            return;

        btnSave.Enabled = false;
        // A result above zero counts as success and returns the page to view mode. Otherwise Save
        // is enabled again so the user can retry.
        if (sysInfoBl.Update(15, txtSalesMaxCust.Text.Trim()) > 0)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ProductParamSet, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            txtSalesMaxCust.Enabled = false;
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            btnSave.Enabled = true;
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Reloading the stored value throws away any unsaved edits. The permission check is
        // repeated so the buttons match view mode again.
        InitData();
        btnSave.Enabled = false;
        btnSave.Visible = btnUpdate.Visible= Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustSalesMaxCount, ConstantEnum.Operate.Modify);

        btnCancel.Visible = false;
        lblMsg.Text = "";

        txtSalesMaxCust.Enabled = false;
    }
}
