/*
 * Shows, creates or edits a memo, depending on the op query value ("0" view, "1" new, "2" edit).
 * On first load, Page_Load checks rights and fills the remind-type list, then InitControl sets up
 * the controls and BindData copies the stored memo into them. On save, BindModel rebuilds the memo
 * field from the controls, and btnSave_Click either adds it or, after checking ownership and
 * rights, updates it. The hidden fields hfOptype and hfKey and the ViewState flags carry the mode,
 * key and save state across postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;

public partial class Studio_MemoInfo : PageBase
{
    MemoBL memoBl = new MemoBL();
    Memo memo = new Memo();

    //是否可即编辑
    public bool UpdateAuth
    {
        // Unlike the bulletin page, this is set on every first load, before the query string is
        // checked.
        get
        {
            if (this.ViewState["UpdateAuth"] == null)
                return false;
            else
                return (bool)this.ViewState["UpdateAuth"];
        }
        set
        {
            this.ViewState["UpdateAuth"] = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            AuthorizationReview(UserControl.MEMO_MAINTENANCE);

            // The codes must be bound before BindData selects a stored remind type in this list.
            UIHelper.BindCodesToDdl(this.drpRemindType, "ActRmdType_CD", false);
            chkRemind.Text = base.GetMutillanguage("SystemSetting_AwokeIsAware");

            //是否允许编辑
            UpdateAuth = Authorization.Validate(UserInfo.USER_ID, UserControl.MEMO_MAINTENANCE, Operate.UPDATE);

            if (Request.QueryString.Count == 0)
            {
                return;
            }

            String op = Request.QueryString["op"];
            InitControl(op);
            String key = "";
            // BindData does not report a missing record, so the edit link is still set after the
            // close message is sent.
            if (op != "1")
            {
                key = Request.QueryString["key"];              
                BindData(key);
                this.btnEdit.NavigateUrl = "~/Studio/MemoInfo.aspx?op=2&key=" + key;
            }
        }
    }

    private void InitControl(String op)
    {
        this.hfOptype.Value = op;
        // View mode shows the edit area to anyone holding the update right, without a creator
        // check. The memo time box is disabled on its own as well.
        if (op == "0")
        {
            topEditDiv.Visible = UpdateAuth;
            UIHelper.ChangeControlsEnable(this, false);
            this.txtMemoTime.Enabled = false;
            this.btnSave.Visible = false;
            this.btnClose.Enabled = true;

            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
        }
        else
        {
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }
    }

    private void BindData(String key)
    {
        memo = memoBl.GetModel(key);
        if (memo != null)
        {
            this.hfKey.Value = memo.MEMO_KEY;
            this.txtTitle.Text = memo.MEMO_TITLE;
            // Shows the memo time as the current culture's short date followed by 24-hour hours
            // and minutes.
            if (memo.MEMO_DT.HasValue) { this.txtMemoTime.Text = String.Format("{0:d} {0:HH:mm}", memo.MEMO_DT); }
            this.txtContent.Text = memo.MEMO_CONTENT;
            this.chkRemind.Checked = memo.MEMO_RemindFg;
            // The remind fields are filled only when reminding is on. A missing remind time shows
            // as "0", and a missing remind type leaves the list's default selection.
            if (memo.MEMO_RemindFg)
            {
                if (memo.MEMO_RemindTime != null)
                {
                    this.txtRemindValue.Text = memo.MEMO_RemindTime.Value.ToString();
                }
                else
                {
                    this.txtRemindValue.Text = "0";
                }
                if (memo.MEMO_RemindType != null)
                {
                    this.drpRemindType.SelectedValue = memo.MEMO_RemindType.Value.ToString();
                }
            }
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }

    /// <summary>
    /// Only mode "1" generates a new key. The create and maintenance fields are set to the current
    /// employee and time on every save, updates included.
    /// </summary>
    private void BindModel()
    {
        if (this.hfOptype.Value == "1")
        {
            memo.MEMO_KEY = IDGenerator.GetID(AutoIDType.MEMO);
        }
        else
        {
            memo.MEMO_KEY = this.hfKey.Value;
        }
        memo.MEMO_TITLE = this.txtTitle.Text.Trim();
        if (!string.IsNullOrEmpty(this.txtMemoTime.Text)) { memo.MEMO_DT = Method.FixToDateTime(this.txtMemoTime.Text); }
        memo.MEMO_CONTENT = this.txtContent.Text.Trim();
        memo.MEMO_CREATE_BY = UserInfo.EMP_EMP_NO;
        memo.MEMO_CREATE_DT = DateTime.Now;
        memo.MEMO_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
        memo.MEMO_LST_MAINT_DT = DateTime.Now;

        memo.MEMO_RemindFg = chkRemind.Checked;
        memo.MEMO_RemindTime = Method.FixToInt(txtRemindValue.Text);
        memo.MEMO_RemindType = Method.FixToShort(drpRemindType.SelectedValue); 
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if ((this.ViewState["hasSave"] != null) && (this.ViewState["hasSave"].ToString() == "1"))
            return;
        lblMsg.Text = "";
        String Optype = this.hfOptype.Value;

        // The memo time is checked before the title, so only the first missing field is flagged on
        // each click.
        if (string.IsNullOrEmpty(this.txtMemoTime.Text.Trim()))
        {
            this.Req2.IsValid = false;
            return;
        }

        if (string.IsNullOrEmpty(this.txtTitle.Text.Trim()))
        {
            this.Req1.IsValid = false;
            return;
        }
        btnSave.Enabled = false;
        BindModel();
        if (Optype == "1")
        {
            if (memoBl.Add(memo))
            {
                // A successful add blocks later saves on this page and closes the window.
                this.ViewState["hasSave"] = "1";
                LogHelper.WriteBusinessLog(LogClass.MEMO_MAINTENANCE, memo.MEMO_KEY, UserInfo.EMP_EMP_NO, LogEditType.Add);
                this.btnEdit.NavigateUrl = "~/Studio/MemoInfo.aspx?op=2&key=" + memo.MEMO_KEY.ToString();
                ExecuteClientFunction("CloseWindow()");
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                btnSave.Enabled = true;
            }
        }
        else
        {
            Memo oldModel = memoBl.GetModel(this.hfKey.Value);
            // An update is refused when the current employee is not the creator or lacks the
            // update right. A missing record falls through to the deleted message below.
            if (oldModel != null && (oldModel.MEMO_CREATE_BY != UserInfo.EMP_EMP_NO || !Authorization.Validate(UserInfo.USER_ID, UserControl.MEMO_MAINTENANCE, Operate.UPDATE)))
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                return;
            }

            if (oldModel != null)
            {
                if (memoBl.Update(memo))
                {
                    LogHelper.WriteBusinessLog(LogClass.MEMO_MAINTENANCE, memo.MEMO_KEY, UserInfo.EMP_EMP_NO, LogEditType.Modify);
                    // An empty remind value is shown as "0" after saving, matching how BindData
                    // displays it.
                    if (string.IsNullOrEmpty(this.txtRemindValue.Text.Trim()))
                    {
                        this.txtRemindValue.Text = "0";
                    }
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");

                    //刷新页面
                    UIHelper.ChangeControlsEnable(this, false);
                    this.txtMemoTime.Enabled = false;
                    // Returns the page to view mode and sets the modal dialog's return value to
                    // true after a successful update.
                    topEditDiv.Visible = UpdateAuth;
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    ExecuteClientFunction("window.returnValue = true;");
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    btnSave.Enabled = true;
                }
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
            }
        }

    }
}
