/*
 * Lets a user view and change two system settings, a product category and an expiry unit, kept in
 * SysInfo records 12 and 11. The page loads both into drop-down lists and shows them disabled.
 * Update enables them, Save writes both records and locks the lists again, and Cancel reloads the
 * page to drop unsaved choices.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using SysInfo = Lorrolio.CRMS.Entities.SystemSetting.SysInfo;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Entities.SystemSetting;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;

public partial class SystemSetting_ProductExpiry_ : PageBase
{
    Lorrolio.CRMS.BLL.SystemSetting.SysInfoBL sysInfoBl = new Lorrolio.CRMS.BLL.SystemSetting.SysInfoBL();

    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //权限检查
            AuthorizationReview(UserControl.FUNC_NETSY_PRODUCT_EXPIRY);
            // Save and Update are shown only to users with the edit right on this function; others
            // see the settings read-only.
            btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID,
                UserControl.FUNC_NETSY_PRODUCT_EXPIRY,
                Operate.USER_EDIT);
            BindDDL();
            InitData();
            ddlCategory.Enabled = false;
            ddlExpiryUnit.Enabled = false;
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // A missing record leaves its list on the first bound item.
        SysInfo info = sysInfoBl.Select(12);
        if (info != null)
        {
            ddlCategory.SelectedValue = info.Sys_Value;
        }
        info = sysInfoBl.Select(11);
        if (info != null)
        {
            ddlExpiryUnit.SelectedValue = info.Sys_Value;
        }
    }

    /// <summary>
    /// 基础数据绑定
    /// </summary>
    protected void BindDDL()
    {
        UIHelper.BindCodesToDdl(ddlCategory, "PROD_CATEGORY_CD", false);
        UIHelper.BindCodesToDdl(ddlExpiryUnit, "PROD_EXPIRY_UNIT", false);
    }

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Disabling the button first blocks a second submit during the save; it is turned back on
        // only on failure.
        btnSave.Enabled = false;
        // Both updates must report a result above zero. Because of &&, the category is not written
        // when the expiry unit update returns 0, and a failed second write leaves the first one in
        // place.
        if (sysInfoBl.Update(11, ddlExpiryUnit.SelectedValue) > 0 && sysInfoBl.Update(12, ddlCategory.SelectedValue) > 0)
        {
            LogHelper.WriteBusinessLog(LogClass.SYS_SETTING_PRODUCT_EXPIRY, "", UserInfo.EMP_EMP_NO, LogEditType.MODIFY);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            ddlCategory.Enabled = false;
            ddlExpiryUnit.Enabled = false;
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            btnSave.Enabled = true;
        }
    }

    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        ddlCategory.Enabled = true;
        ddlExpiryUnit.Enabled = true;
    }

    /// <summary>
    /// 取消
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Redirecting to the page itself runs the first-load path again, reloading the stored
        // values and locking the lists.
        Response.Redirect("ProductExpiry.aspx");
    }
}
