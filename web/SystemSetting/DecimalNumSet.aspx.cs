/*
 * Edits two decimal-place counts, currency first and quantity second, which are stored together as
 * one comma-joined string in system setting 28, for example "2,4". InitData splits that string
 * into two text boxes. Update unlocks them, and Save joins them back in the same order, writes the
 * row, logs the edit and clears the settings cache. Cancel reloads the stored string and locks the
 * boxes again. Page_Load checks page access and shows the Save and Update buttons only for users
 * with edit rights.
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
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Entities = Lorrolio.CRMS.Entities;

public partial class SystemSetting_DecimalNumSet : PageBase
{
    SysInfoBL sysInfoBl = new SysInfoBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.DecimalNumSet);
            btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID,ConstantEnum.UserControl.DecimalNumSet, ConstantEnum.Operate.Edit);
            InitData();
            // The tip label and the page-size label get the same localized scope text.
            lblTips.Text = lbldefaultpagesize.Text = GetMutillanguage("SystemSetting_DecimalNumScope");
        }
    }

    private void InitData()
    {
        // Row key 28 appears as a literal here and in btnSave_Click; both must name the same row.
        Entities.SystemSetting.SysInfo entity = sysInfoBl.Select(28);
        if (entity != null)
        {
            string resultValue = entity.Sys_Value;
            // "2,4" splits into "2" and "4". The stored string needs at least one comma, because
            // index 1 is read, and any parts after the second are ignored.
            string[] str = resultValue.Split(new char[] { ',' });
            txtDecimalNumForCurrency.Text = str[0];
            txtDecimalNumForQty.Text = str[1];
        }
        // The boxes are locked even when no row exists; in that case they keep whatever text they
        // already had.
        txtDecimalNumForCurrency.Enabled = txtDecimalNumForQty.Enabled = false;
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        txtDecimalNumForCurrency.Enabled = txtDecimalNumForQty.Enabled = true;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // This only rejects blank input, and it returns without a message while Save stays
        // enabled; the values are not checked to be numbers here.
        if (string.IsNullOrEmpty(txtDecimalNumForCurrency.Text.Trim()) || string.IsNullOrEmpty(txtDecimalNumForQty.Text.Trim()))
            return;
        btnSave.Enabled = false;
        // Inputs "2" and "4" become "2,4", the format InitData splits.
        string resultValue = txtDecimalNumForCurrency.Text.Trim() + "," + txtDecimalNumForQty.Text.Trim();
        // A positive count returned by Update is treated as success.
        if (sysInfoBl.Update(28, resultValue) > 0)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.DecimalNumSet, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            txtDecimalNumForCurrency.Enabled = txtDecimalNumForQty.Enabled = false;

            Lorrolio.CRMS.BLL.CRMSetting.CRMSettingsManager mCrmSettingManager = new Lorrolio.CRMS.BLL.CRMSetting.CRMSettingsManager();

            // The cache is cleared only after a successful write.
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
        btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID,
                                                                                  ConstantEnum.UserControl.DecimalNumSet, ConstantEnum.Operate.Edit);
        btnCancel.Visible = false;
        lblMsg.Text = "";
        txtDecimalNumForCurrency.Enabled = txtDecimalNumForQty.Enabled = false;
    }
}
