/*
 * Shows the reminder settings in a grid, with an email and an SMS checkbox for each row, and lets
 * an authorized user switch between a read-only view and an edit view before saving. The table is
 * loaded once on first request and kept in ViewState; edit, cancel and save all rebind the grid
 * from that table. The isLocked field is set by each handler before DataBind, because
 * gvNote_RowDataBound reads it to enable or disable every checkbox as each row is bound.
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
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;

public partial class SystemSetting_EmailNoteInfo : PageBase
{
    //声明一个提醒消息业务逻辑处理类

    SetRemidMsgBL srmsgbl = new SetRemidMsgBL();
    /// <summary>
    /// A plain field, so it is false at the start of every request; each handler must set it before
    /// binding the grid, or the rows come out editable.
    /// </summary>
    private bool isLocked;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            InitMutilLanguage();
          

            // Save and Update are shown only if the user holds UPDATE rights on this page; the
            // page starts in read-only mode.
            AuthorizationReview(ConstantEnum.UserControl.SystemSetting_EmailNoteInfo);
            //初始化权限按钮
            btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SystemSetting_EmailNoteInfo, ConstantEnum.Operate.UPDATE);
            //设置只读状态
            isLocked = true;
            GetSetRemidMsgInfo();

        }
    }

    //设置多语言
    private void InitMutilLanguage()
    {
        gvNote.Columns[0].HeaderText = GetMutillanguage("SystemSetting_PromptDescription");
        gvNote.Columns[1].HeaderText = GetMutillanguage("SystemSetting_EmailPrompt");
        gvNote.Columns[2].HeaderText = GetMutillanguage("SystemSetting_SMSPrompt");
    }

    /// <summary>
    /// 获取提醒消息列表
    /// </summary>
    private void GetSetRemidMsgInfo()
    {
        DataTable dtb = srmsgbl.GetAllRemidMsg();
        // Later postbacks bind from this stored copy instead of querying again, so edit and cancel
        // show the table as it was last loaded or saved.
        ViewState["SetRemidMsgDT"] = dtb;
        gvNote.DataSource = dtb;
        gvNote.DataBind();
    }
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (ViewState["SetRemidMsgDT"] != null)
        {
            DataTable SetRemindMsgDT = ViewState["SetRemidMsgDT"] as DataTable;
            // Grid rows are matched to table rows by index, so the save is skipped when the table
            // is empty or the counts differ.
            if (SetRemindMsgDT.Rows.Count != 0 && SetRemindMsgDT.Rows.Count == gvNote.Rows.Count)
            {
                GridViewRow gr;
                for (int i = 0; i < SetRemindMsgDT.Rows.Count; i++)
                {
                    gr = gvNote.Rows[i];
                    // A flag of "2" marks a notice channel that does not apply and keeps its
                    // value; otherwise a checked box writes "1" and an unchecked box writes "0",
                    // e.g. an unchecked email box turns "1" into "0".
                    if (SetRemindMsgDT.Rows[i]["SS_MAIL_FG"].ToString() != "2")
                        SetRemindMsgDT.Rows[i]["SS_MAIL_FG"] = ((CheckBox)gr.FindControl("chbIsNote")).Checked == true ? "1" : "0";
                    if (SetRemindMsgDT.Rows[i]["SS_SMS_FG"].ToString() != "2")
                        SetRemindMsgDT.Rows[i]["SS_SMS_FG"] = ((CheckBox)gr.FindControl("chbIsNoteSNS")).Checked == true ? "1" : "0";
                }
                // The log entry and the return to read-only mode happen only after a successful
                // update; on failure the buttons stay in edit mode.
                if (srmsgbl.Update(SetRemindMsgDT))
                {
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.SystemSetting_EmailNoteInfo, "", UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    btnUpdate.Visible = true;
                    btnCancel.Visible = false;
                    btnSave.Enabled = false;
                    isLocked = true;
                    gvNote.DataSource = SetRemindMsgDT;
                    gvNote.DataBind();
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                }
            }
        }
    }

    /// <summary>
    /// 取消
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        btnSave.Enabled = false;
        // Rights are checked again here so Save and Update become visible only for users allowed
        // to edit.
        btnSave.Visible = btnUpdate.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.SystemSetting_EmailNoteInfo, ConstantEnum.Operate.UPDATE);
        btnCancel.Visible = false;
        lblMsg.Text = "";
        isLocked = true;
        DataTable SetRemindMsgDT = ViewState["SetRemidMsgDT"] as DataTable;
        gvNote.DataSource = SetRemindMsgDT;
        gvNote.DataBind();
    }
    /// <summary>
    /// 转入可编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        btnCancel.Visible = true;
        btnSave.Enabled = true;
        btnUpdate.Visible = false;
        // Unlocking before the rebind leaves the checkboxes enabled, except channels flagged "2".
        isLocked = false;
        DataTable SetRemindMsgDT = ViewState["SetRemidMsgDT"] as DataTable;
        gvNote.DataSource = SetRemindMsgDT;
        gvNote.DataBind();
    }

    /// <summary>
    /// 锁定( 只读
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvNote_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chbEmail = e.Row.FindControl("chbIsNote") as CheckBox;
            Label lblEmail = e.Row.FindControl("lblMail") as Label;
            Label lblSMS = e.Row.FindControl("lblSMS") as Label;
            CheckBox chbSMS = e.Row.FindControl("chbIsNoteSNS") as CheckBox;
            // The hidden labels carry the raw flag text: "2" disables the box, "1" ticks it, and
            // any other value leaves it unticked.
            if (lblEmail.Text == "2")
                chbEmail.Enabled = false;
            else if (lblEmail.Text == "1")
            {
                chbEmail.Checked = true;
            }
            if (lblSMS.Text == "2")
                chbSMS.Enabled = false;
            else if (lblSMS.Text == "1")
            {
                chbSMS.Checked = true;
            }
            // Applied last so read-only mode overrides the enabling above.
            if (isLocked)
            {
                chbEmail.Enabled = false;
                chbSMS.Enabled = false;
            }
        }

    }
}
