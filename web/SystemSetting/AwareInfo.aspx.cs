/*
 * Shows the reminder settings from SetRemidBL in a grid and lets users with setup rights edit and
 * save them. The loaded DataTable is kept in ViewState under "SetRemidDT", and every later bind,
 * edit or save uses that copy rather than reloading it. The Update, Cancel and Save buttons switch
 * between locked and editing modes by setting isLocked and then rebinding, and
 * gvAwoke_RowDataBound reads that flag to enable or disable each row's inputs. A successful save
 * writes the edited rows back, logs the change and clears the settings cache.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using System.Data;

public partial class SystemSetting_AwareInfo : PageBase
{
    /// <summary>
    /// One business object serves the whole request, both for the first load and for saving.
    /// </summary>
    private SetRemidBL srbl = new SetRemidBL();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitMutilLanguage();
            // The review runs before the Setup-rights check, so the buttons are only shown or
            // hidden once the page has passed it.
            AuthorizationReview(ConstantEnum.UserControl.AWORE_Window_DEFAULT);

            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AWORE_Window_DEFAULT, ConstantEnum.Operate.Setup);
            // The page opens in locked mode, and this must be set before the grid is bound so that
            // RowDataBound disables the row inputs.
            isLocked = true;
            GetSetRemidInfo();
        }
    }

    #region 多语言
    private void InitMutilLanguage()
    {
        gvAwoke.Columns[0].HeaderText = GetMutillanguage("SystemSetting_AwokeType");
        gvAwoke.Columns[1].HeaderText = GetMutillanguage("SystemSetting_AwokeIsOrNot");
        gvAwoke.Columns[2].HeaderText = GetMutillanguage("SystemSetting_AwokeAdvanceDays");
        gvAwoke.Columns[3].HeaderText = GetMutillanguage("SystemSetting_AwokeIsPeriodicity");
    }
    #endregion

    #region 获取及展现提醒设置
    private void GetSetRemidInfo()
    {
        DataTable dt = srbl.GetAllRemid();
        // The table is cached so that Save can match grid rows to data rows by index, and Update
        // and Cancel can rebind without another query.
        ViewState["SetRemidDT"] = dt;
        gvAwoke.DataSource = dt;
        gvAwoke.DataBind();
    }
    #endregion

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (ViewState["SetRemidDT"] != null)
        {
            DataTable dt = ViewState["SetRemidDT"] as DataTable;
            // Save only goes ahead when every grid row lines up with a cached row; if the counts
            // differ, or the table is empty, nothing is saved and no message is shown.
            if (dt.Rows.Count != 0 && dt.Rows.Count == gvAwoke.Rows.Count)
            {
                GridViewRow gvr;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    gvr = gvAwoke.Rows[i];

                    // A row whose period flag is "2" keeps that value, and its cycle checkbox is
                    // ignored.
                    if (dt.Rows[i]["SR_PERIODCALLY"].ToString() != "2")
                    {
                        dt.Rows[i]["SR_PERIODCALLY"] = ((CheckBox)gvr.FindControl("chbIsCycle")).Checked ? "1" : "0";
                    }
                    dt.Rows[i]["SR_FG"] = ((CheckBox)gvr.FindControl("chbIsAwoke")).Checked ? "1" : "0";
                    //天数为空时，取0
                    if (dt.Rows[i]["SR_BEF_DAY_FG"].ToString().ToLower() == "1" || dt.Rows[i]["SR_BEF_DAY_FG"].ToString().ToLower() == "true")
                    {
                        dt.Rows[i]["SR_BEF_DAY"] = (((TextBox)gvr.FindControl("txtDays")).Text.Trim() == "" ? "0" : ((TextBox)gvr.FindControl("txtDays")).Text.Trim());
                    }
                }
                if (srbl.Update(dt))
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.AwareInfo_Log, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    btnUpdate.Visible = true;
                    btnCancel.Visible = false;
                    btnSave.Enabled = false;
                    isLocked = true;
                    gvAwoke.DataSource = dt;
                    gvAwoke.DataBind();
                    //主动刷新提醒
                    Lorrolio.CRMS.BLL.CRMSetting.CRMSettingsManager mgr = new Lorrolio.CRMS.BLL.CRMSetting.CRMSettingsManager();
                    // The cache is cleared only after a successful update, so later reads of the
                    // settings pick up the new values.
                    mgr.RemoveSettingsCache();//使settings缓存过期
                    return;
                }
                else
                {
                    // On failure the page stays in editing mode, and the edited values remain in
                    // the ViewState table.
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        // The flag is cleared before DataBind so that RowDataBound leaves the inputs enabled for
        // editing.
        isLocked = false;
        DataTable dt = ViewState["SetRemidDT"] as DataTable;
        gvAwoke.DataSource = dt;
        gvAwoke.DataBind();
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        btnSave.Enabled = false;
        // Cancel brings back the rights-based button visibility and rebinds the cached table,
        // which drops any unsaved input.
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.AWORE_Window_DEFAULT, ConstantEnum.Operate.Setup);
        btnCancel.Visible = false;
        lblMsg.Text = "";
        isLocked = true;
        DataTable dt = ViewState["SetRemidDT"] as DataTable;
        gvAwoke.DataSource = dt;
        gvAwoke.DataBind();
    }

    /// <summary>
    ///  是否是锁定模式 用于列表块控制可输入行
    /// </summary>
    private bool isLocked;

    /// <summary>
    /// Inputs are disabled only when the page is locked, and nothing here enables them again.
    /// </summary>
    protected void gvAwoke_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chbIsAwoke = e.Row.FindControl("chbIsAwoke") as CheckBox;
            TextBox txtDays = e.Row.FindControl("txtDays") as TextBox;
            CheckBox chbIsCycle = e.Row.FindControl("chbIsCycle") as CheckBox;
            if (isLocked)
            {
                chbIsAwoke.Enabled = txtDays.Enabled = chbIsCycle.Enabled = false;
            }

        }
    }
}
