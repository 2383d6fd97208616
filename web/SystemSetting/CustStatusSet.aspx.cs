/*
 * Shows one system setting, whether customer status may be changed, as a check box that stays
 * read-only until the user chooses Update. The value is stored as text through SysInfoBL under the
 * AllowChangeStatus type, read back in InitData and written in btnSave_Click. Save and Update
 * appear only for users with save rights on the CustomerStatus control. A successful save logs the
 * change and returns the page to read-only, while Cancel reloads the stored value and drops the
 * edit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;

public partial class SystemSetting_CustStatusSet : PageBase
{    
    /// <summary>
    /// Shared by InitData and btnSave_Click for reading and writing the setting.
    /// </summary>
    SysInfoBL sysInfoBl = new SysInfoBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(ConstantEnum.UserControl.CustomerStatus);
            // Both buttons take the same permission result, so a user without save rights gets a
            // view-only page.
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerStatus, ConstantEnum.Operate.Save);
            InitData();
        }
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitData()
    {
        SysInfo setting = sysInfoBl.Select((int)ConstantEnum.SysInfoType.AllowChangeStatus);
        if (setting != null)
        {
            bool allowChange;
            // A missing or unparsable value leaves allowChange false, so the box shows unchecked rather than
            // failing.
            bool.TryParse(setting.Sys_Value, out allowChange);
            chkAllowChangeStatus.Checked = allowChange;
        }
        // Disabled after every load, so the box becomes editable only through btnUpdate_Click.
        chkAllowChangeStatus.Enabled = false;
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {        
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        chkAllowChangeStatus.Enabled = true;
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {        
        // Save is turned off before the write and turned back on only when the write fails, so
        // after a success it stays off until Update is pressed again.
        btnSave.Enabled = false;
        // The check box state is stored as "True" or "False", the form that bool.TryParse in
        // InitData reads back; any positive return counts as saved.
        if (sysInfoBl.Update((int)ConstantEnum.SysInfoType.AllowChangeStatus, chkAllowChangeStatus.Checked.ToString()) > 0)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SysSetting_CustomerStatus, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);

            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            chkAllowChangeStatus.Enabled = false;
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
        // Update hid btnUpdate, so visibility is recomputed from the same permission check that
        // Page_Load uses.
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.CustomerStatus, ConstantEnum.Operate.Save);
        btnCancel.Visible = false;
        lblMsg.Text = "";
        chkAllowChangeStatus.Enabled = false;
    }
}
