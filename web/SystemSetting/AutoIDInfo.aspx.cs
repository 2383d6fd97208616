/*
 * Shows the auto-ID configuration rows in a grid and lets an authorised user edit each row's
 * prefix, start value and digit count. Page_Load reads the table from SysAutoIDBL once and keeps
 * it in ViewState, and every button handler reuses it from there instead of reading again. The
 * isLocked field lives only for the current request, so each handler sets it before rebinding, and
 * gvAutoID_RowDataBound reads it to disable the row text boxes or leave them enabled. Saving
 * copies the text box values back into the cached table by row position and passes the whole table
 * to Update.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;


public partial class SystemSetting_AutoIDInfo : PageBase
{
    private SysAutoIDBL sysautobl = new SysAutoIDBL();
    /// <summary>
    /// Read during DataBind by gvAutoID_RowDataBound and false at the start of every request, so
    /// the boxes stay editable unless a handler sets it to true before binding.
    /// </summary>
    private bool isLocked;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitMutilLanguage();
            AuthorizationReview(ConstantEnum.UserControl.EmailAndSMSParSetting);
            // Save and Update are shown only when the user holds Update rights on this control
            // key, and btnCancel_Click repeats the same check.
            btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EmailAndSMSParSetting, ConstantEnum.Operate.Update);
            isLocked = true;
            GetAutoIDInfo();
        }
    }

    private void InitMutilLanguage()
    {
        gvAutoID.Columns[0].HeaderText = GetMutillanguage("SystemSetting_PrimaryKey");
        gvAutoID.Columns[1].HeaderText = GetMutillanguage("SystemSetting_Prefix");
        gvAutoID.Columns[2].HeaderText = GetMutillanguage("SystemSetting_StartValue");
        gvAutoID.Columns[3].HeaderText = GetMutillanguage("SystemSetting_GlideNumBitDigit");
    }

    private void GetAutoIDInfo()
    {
        DataTable dt = sysautobl.GetAllIDConfig();
        // Cached so the handlers can rebind and write back without another read, which relies on
        // grid rows and table rows keeping the same order.
        this.ViewState["AutoIDDT"] = dt;
        gvAutoID.DataSource = dt;
        gvAutoID.DataBind();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (this.ViewState["AutoIDDT"] != null)
        {
            DataTable dt = this.ViewState["AutoIDDT"] as DataTable;
            // Rows are matched by index, so the write-back runs only when the grid shows one row
            // per table row, and an empty table or a count mismatch does nothing and shows no
            // message.
            if (dt.Rows.Count != 0 && dt.Rows.Count == gvAutoID.Rows.Count)
            {
                GridViewRow gr;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    gr = gvAutoID.Rows[i];
                    // Rows whose SAI_TYPE is "1" keep their stored prefix, and only their start
                    // value and digit count come from the boxes.
                    if (dt.Rows[i]["SAI_TYPE"].ToString() != "1")
                    {
                        dt.Rows[i]["SAI_PRE"] = ((TextBox)gr.FindControl("txtPreFix")).Text.Trim();
                    }
                    dt.Rows[i]["SAI_SINCE"] = ((TextBox)gr.FindControl("txtBegin")).Text.Trim();
                    dt.Rows[i]["SAI_LONG"] = ((TextBox)gr.FindControl("txtGlideNum")).Text.Trim();
                }
                if (sysautobl.Update(dt))
                {
                    //记录日志.
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.AutoIDUpdate, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Update);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    // On success the page goes back to read-only mode, and isLocked is set before
                    // DataBind so the rebound rows come out disabled.
                    btnUpdate.Visible = true;
                    btnCancel.Visible = false;
                    btnSave.Enabled = false;
                    isLocked = true;
                    this.gvAutoID.DataSource = dt;
                    this.gvAutoID.DataBind();
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        btnSave.Enabled = false;
        btnSave.Visible = btnUpdate.Visible = Lorrolio.CRMS.Common.Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.EmailAndSMSParSetting, ConstantEnum.Operate.Update); ;
        btnCancel.Visible = false;
        lblMsg.Text = "";
        isLocked = true;
        DataTable dt = this.ViewState["AutoIDDT"] as DataTable;
        this.gvAutoID.DataSource = dt;
        this.gvAutoID.DataBind();
    }

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        // Cleared before binding so RowDataBound leaves the text boxes enabled for editing.
        isLocked = false;
        DataTable dt = this.ViewState["AutoIDDT"] as DataTable;
        this.gvAutoID.DataSource = dt;
        this.gvAutoID.DataBind();
    }

    protected void gvAutoID_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            TextBox txtPreFix = e.Row.FindControl("txtPreFix") as TextBox;
            TextBox txtBegin = e.Row.FindControl("txtBegin") as TextBox;
            TextBox txtGlideNum = e.Row.FindControl("txtGlideNum") as TextBox;
            if (isLocked)
            {
                txtPreFix.Enabled = txtBegin.Enabled = txtGlideNum.Enabled = false;
            }
        }
    }
}
