/*
 * Lets an authorised user switch one system setting, read and written through SysInfoBL under id
 * 25. The checkbox and buttons move between a read-only view and an edit state. Update unlocks the
 * checkbox, Save writes it and locks it again, and Cancel reloads the stored value.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
public partial class SystemSetting_RepeatedRecordSetting : PageBase
{

    SysInfoBL sysInfoBl = new SysInfoBL();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs on every request, not only the first load.
        AuthorizationReview(ConstantEnum.UserControl.KYREPEATEDSERTTING);
        if (!IsPostBack)
        {
            PageDataBind();

            cbNotAllow.Enabled = false;
            btnSave.Enabled = false;
            btnCancel.Visible = false;
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.KYREPEATEDSERTTING, ConstantEnum.Operate.Update);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The stored flag is the inverse of the checkbox: checked writes "0", unchecked writes
        // "1".
        var notAllowFlag = cbNotAllow.Checked ? "0" : "1";
        var updatedRows = sysInfoBl.Update(25, notAllowFlag);
        // When no row is updated, the page stays in edit mode without a message.
        if (updatedRows > 0)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SETTING_REPEATEDTTING, "", this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.MODIFY);
            cbNotAllow.Enabled = false;
            btnSave.Enabled = false;
            btnCancel.Visible = false;
            btnUpdate.Visible = true;
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
        }
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        cbNotAllow.Enabled = true;
        btnSave.Enabled = true;
        btnCancel.Visible = true;
        btnUpdate.Visible = false;

    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        PageDataBind();
        cbNotAllow.Enabled = false;
        btnSave.Enabled = false;
        btnCancel.Visible = false;
        btnUpdate.Visible = true;
        lblMsg.Text = "";
    }
    private void PageDataBind()
    {
        var result = sysInfoBl.Select(25);
        if (result != null)
        {
            // Mirrors the inversion used on save: a stored "1" unchecks the box and any other
            // value checks it; a null result leaves the box unchanged.
            cbNotAllow.Checked = result.Sys_Value == "1" ? false : true;

        }

    }


}
