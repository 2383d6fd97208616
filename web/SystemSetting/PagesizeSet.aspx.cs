/*
 * Shows and edits the page-size setting stored under ConstantEnum.SysInfoEnum.PageSize. On first
 * load it reads MaxPageSize from appSettings and puts it in three places: the validator's warning
 * image, the hidden field and the remark label. It then shows the stored value in a disabled text
 * box. Update enables the box and shows Cancel. Save writes the text through sysInfoBl and locks
 * the box on success. Cancel reloads the stored value.
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Entities = Lorrolio.CRMS.Entities;

public partial class SystemSetting_PagesizeSet : PageBase, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// 資料介面
    /// </summary>
    SysInfoBL sysInfoBl = new SysInfoBL();

    /// <summary>
    /// 頁面read事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // If the MaxPageSize key is missing the indexer returns null and ToString throws, so
            // the key must be configured.
            string maxpagesize = System.Configuration.ConfigurationManager.AppSettings["MaxPageSize"].ToString();
            // The error message is an image whose alt text is the localized overflow message with
            // the maximum filled in as {0}.
            valpagesize.ErrorMessage = "<img src=\"" + GetHttpHostPath("~/images/Warn.gif") +
                "\" alt=\"" + string.Format(GetMutillanguage("SystemSetting_PageSize_OverFlow"), maxpagesize) + "\"/>";
            // Passes the configured maximum to the browser.
            hidpagesize.Value = maxpagesize;

            // Access and update rights are checked against the SysAuditProcessInfo control id, the
            // same one the audit page uses.
            AuthorizationReview(Entities.ConstantEnum.UserControl.SysAuditProcessInfo);
             btnSave.Visible=btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SysAuditProcessInfo, Entities.ConstantEnum.Operate.Update);
            InitData();
            lbldefaultpagesize.Text = string.Format(GetMutillanguage("SystemSetting_PageSize_Remark"), maxpagesize);
        }
    }

    /// <summary>
    /// 取得顯示頁數資料
    /// </summary>
    private void InitData()
    {
        // Select can return null, and then the text box keeps its markup value.
        SysInfo model = sysInfoBl.Select((int)ConstantEnum.SysInfoEnum.PageSize);//取得顯示頁數
        if (model != null)
        {
            TextPageSize.Text = model.Sys_Value;
        }

        // The box stays read-only until btnUpdate_Click enables it.
        TextPageSize.Enabled = false;
    }

    /// <summary>
    /// 修改按鈕事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        this.btnSave.Enabled = true;
        this.btnUpdate.Visible = false;
        TextPageSize.Enabled = true;
    }

    /// <summary>
    /// 保存按鈕事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Save is disabled before the write and enabled again only on failure, so the user can
        // retry after an error.
        this.btnSave.Enabled = false;
        // Update returns a count; any value of zero or below counts as a failed save. The text is
        // passed as entered.
        if (sysInfoBl.Update((int)ConstantEnum.SysInfoEnum.PageSize, TextPageSize.Text) > 0)
        {
            LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SystemSetting_PageSize, "", UserInfo.EMP_EMP_NO,
                ConstantEnum.LogEditType.Update);
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
            btnUpdate.Visible = true;
            btnCancel.Visible = false;
            TextPageSize.Enabled = false;
        }
        else
        {
            lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            this.btnSave.Enabled = true;
        }
    }

    /// <summary>
    /// 取消按鈕事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Reloading the stored value throws away whatever was typed during the edit.
        InitData();
        this.btnSave.Enabled = false;
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SysAuditProcessInfo, Entities.ConstantEnum.Operate.Update);
        btnCancel.Visible = false;
        this.lblMsg.Text = "";
        TextPageSize.Enabled = false;
    }
}
