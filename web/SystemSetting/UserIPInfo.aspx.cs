/*
 * Shows, creates or edits one IP restriction entry for a user, in a mode taken from the op query
 * value: view, new or edit. The mode, target user ID, record ID and a saved flag live in
 * ViewState. AuthenticateUser re-reads the add, edit and delete rights into ViewState on every
 * request. On first load the page binds the IP type list, loads the record when an id is given and
 * decides which buttons show. Saving validates the input, checks the right for the mode, then adds
 * or updates the record, logs it, and closes or locks the form.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;

public partial class SystemSetting_UserIPInfo : PageBase
{
    UserIPBL ipBll = new UserIPBL();
    #region 屬性

    /// <summary>
    /// 操作類型
    /// </summary>
    private string OP
    {
        get
        {
            // A missing op value reads back as view, the mode where controls are disabled and Save
            // is hidden.
            if (ViewState["op"] != null)
                return ViewState["op"].ToString();
            else
                return "view";
        }
        set { ViewState["op"] = value; }
    }

    /// <summary>
    /// 當前IPID
    /// </summary>
    private int CurrentIPId
    {
        get
        {
            int result = 0;
            // Yields 0 when the stored value does not parse as an int.
            if (int.TryParse(ViewState["CurrentIPId"].ToString(), out result))
                return result;

            return 0;
        }
        set { ViewState["CurrentIPId"] = value; }
    }

    /// <summary>
    /// 用戶ID
    /// </summary>
    private string UserId
    {
        get
        {
            if (ViewState["UserId"] != null)
                return ViewState["UserId"].ToString();
            else
                return "";
        }
        set { ViewState["UserId"] = value; }
    }

    /// <summary>
    /// 是否已保存
    /// </summary>
    private string HasSave
    {
        get
        {
            // Set to 1 after a successful save, and btnSave_Click returns early while it holds 1.
            if (ViewState["hasSave"] != null)
                return ViewState["hasSave"].ToString();
            else
                return "";
        }
        set { ViewState["hasSave"] = value; }
    }
    #endregion

    #region 許可權屬性

    /// <summary>
    /// 建立許可權
    /// </summary>
    public bool CreateAuth
    {
        get
        {
            // A right that has not been set reads as false.
            if (ViewState["CreateAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["CreateAuth"];

        }
        set
        {
            ViewState["CreateAuth"] = value;
        }
    }

    /// <summary>
    /// 修改許可權
    /// </summary>
    public bool UpdateAuth
    {
        get
        {
            if (ViewState["UpdateAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["UpdateAuth"];

        }
        set
        {
            ViewState["UpdateAuth"] = value;
        }
    }
    /// <summary>
    /// 刪除許可權
    /// </summary>
    public bool DelAuth
    {
        get
        {
            if (ViewState["DelAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["DelAuth"];

        }
        set
        {
            ViewState["DelAuth"] = value;
        }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before the IsPostBack check, so the rights are refreshed on every postback as well.
        AuthenticateUser();
        if (!IsPostBack)
        {
            // Fills ddlIPType first, so that BingData can then select the loaded record's type in
            // it.
            Initialize();
            OP = Request["op"];
            if (Request["userid"] != null)
                UserId = Request["userid"].ToString();
            if (Request["id"] != null)
            {
                CurrentIPId = Method.FixToInt(Request["id"]);
                BingData();
            }
            // The result depends on OP and the rights, so the request's op must already be stored
            // when this runs.
            btnSave.Visible = SaveButtonVisible();
            if (OP == "view")
            {
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // Disables the page's controls for read-only viewing, then re-enables Close so the
                // window can still be left.
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Enabled = true;
                btnSave.Visible = false;
                // Points the edit link at this page in edit mode, for the same user and record.
                btnEdit.NavigateUrl = "UserIPInfo.aspx?op=edit&userid=" + UserId + "&id=" + CurrentIPId;
                topEditDiv.Visible = EditButtonVisible();
            }
            else
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            // Also runs when no id was given and BingData never ran, so a new form starts with the
            // layout for the default IP type.
            ShowEndIPControl();
        }
    }

    protected void Initialize()
    {
        UIHelper.BindCodesToDdl(ddlIPType, "SystemSetting_IP_Type", false);
    }

    /// <summary>
    /// 許可權認證
    /// </summary>
    private void AuthenticateUser()
    {
        UserControl uc = UserControl.User_Manager_UserIP;
        AuthorizationReview(uc);
        CreateAuth = Authorization.Validate(UserInfo.USER_ID, uc, Operate.Add);
        UpdateAuth = Authorization.Validate(UserInfo.USER_ID, uc, Operate.Edit);
        DelAuth = Authorization.Validate(UserInfo.USER_ID, uc, Operate.Del);

    }

    /// <summary>
    /// 控制保存按鈕的顯示
    /// </summary>
    private bool SaveButtonVisible()
    {
        bool visible = true;
        // Any OP other than these three leaves the button visible. For example, edit without
        // UpdateAuth gives false, and view always gives false.
        switch (OP)
        {
            case "new":
                if (!CreateAuth) visible = false;
                break;
            case "edit":
                if (!UpdateAuth) visible = false;
                break;
            case "view":
                visible = false;
                break;
        }
        return visible;
    }
    /// <summary>
    /// 控制modify按鈕
    /// </summary>
    private bool EditButtonVisible()
    {
        // Returns true only in view mode for a user who has UpdateAuth.
        if ((!UpdateAuth) || (!OP.Equals("view")))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 綁定數據
    /// </summary>
    private void BingData()
    {
        UserIP ipRecord = ipBll.Get(CurrentIPId);
        if (ipRecord != null)
        {
            ddlIPType.SelectedValue = ipRecord.IP_TYPE_CD.ToString();
            txtIPStart.Text = ipRecord.IP_VAL_START;
            txtIPEnd.Text = ipRecord.IP_VAL_END;

            // Lays out the form for the loaded IP type, so a range record shows its end IP.
            ShowEndIPControl();
        }
    }

    /// <summary>
    /// 根據IP類型顯示或影藏結束IP控制項
    /// </summary>
    private void ShowEndIPControl()
    {
        // Type 1 is a range and needs an end IP, while types 0 and 2 take a start value only. For
        // those two types the end-IP text is cleared and reqIPEnd, cvIPEnd and cvIPEndLarge are
        // disabled, so the hidden field cannot fail validation. Any other value changes nothing.
        switch (ddlIPType.SelectedValue)
        {
            case "1":
                trIPEnd.Visible = true;
                reqIPEnd.Enabled = true;
                cvIPEnd.Enabled = true;
                cvIPEndLarge.Enabled = true;
                lblIPStart.Text = GetMutillanguageWithColon("SystemSetting_IP_RangeStart");
                lblTip.Text = GetMutillanguage("SystemSetting_Type_Range_Tip");
                lblExample.Text = GetMutillanguage("SystemSetting_Type_Range_Example");
                break;
            case "0":
                txtIPEnd.Text = "";
                trIPEnd.Visible = false;
                reqIPEnd.Enabled = false;
                cvIPEnd.Enabled = false;
                cvIPEndLarge.Enabled = false;
                lblIPStart.Text = GetMutillanguageWithColon("SystemSetting_IP");
                lblTip.Text = GetMutillanguage("SystemSetting_Type_Single_Tip");
                lblExample.Text = GetMutillanguage("SystemSetting_Type_Single_Example");
                break;
            case "2":
                txtIPEnd.Text = "";
                trIPEnd.Visible = false;
                reqIPEnd.Enabled = false;
                cvIPEnd.Enabled = false;
                cvIPEndLarge.Enabled = false;
                lblIPStart.Text = GetMutillanguageWithColon("SystemSetting_IP");
                lblTip.Text = GetMutillanguage("SystemSetting_Type_Illegibility_Tip");
                lblExample.Text = GetMutillanguage("SystemSetting_Type_Illegibility_Example");
                break;
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // When both boxes are empty, Validate still runs so the validators' messages show, and
        // nothing is saved.
        if (string.IsNullOrEmpty(txtIPStart.Text.Trim()) && string.IsNullOrEmpty(txtIPEnd.Text.Trim()))
        {
            Page.Validate();
            //回發
            return;
        }
        Page.Validate();
        if (!Page.IsValid)
            return;
        // Blocks a second save from the same page after one has succeeded.
        if (HasSave == "1")
            return;
        // new needs CreateAuth; every other mode saves as an update and needs UpdateAuth.
        if (OP == "new" ? !CreateAuth : !UpdateAuth)
            return;
        EmployeeBL employeeBll = new EmployeeBL();

        // If the target user has no employee, the dialog closes without saving.
        EMPLOYEE model = employeeBll.GetModelByUser(UserId);
        if (model == null)
        {
            ExecuteClientFunction("CloseWindow()");
            return;
        }
        UserIP ip = new UserIP();
        ip.IP_USER_ID = UserId;
        ip.IP_TYPE_CD = Method.FixToShort(ddlIPType.SelectedValue);
        ip.IP_VAL_START = txtIPStart.Text.Trim();
        ip.IP_VAL_END = txtIPEnd.Text.Trim();
        // Creator and last maintainer are both set to the current employee and time, and the
        // update path sends the same values.
        ip.IP_CREATE_BY = UserInfo.EMP_EMP_NO;
        ip.IP_CREATE_DT = DateTime.Now;
        ip.IP_LAST_MAINT_BY = UserInfo.EMP_EMP_NO;
        ip.IP_LAST_MAINT_DT = DateTime.Now;
        bool saved = false;
        // Only the new mode adds a record, and a successful add closes the window.
        if (OP == "new")
        {
            saved = ipBll.Add(ip);
            if (saved)
            {
                HasSave = "1";
                LogHelper.WriteBusinessLog(LogClass.User_Manager, UserId, UserInfo.EMP_EMP_NO, LogEditType.Create);
                ExecuteClientFunction("CloseWindow()");
            }
            else
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
        }
        else
        {
            // The record may have been deleted since the form opened; in that case the user is
            // told and the window closes.
            if (ipBll.Exist(CurrentIPId))
            {
                ip.IP_ID = CurrentIPId;
                saved = ipBll.Update(ip);
                if (saved)
                {
                    HasSave = "1";
                    LogHelper.WriteBusinessLog(LogClass.User_Manager, UserId, UserInfo.EMP_EMP_NO, LogEditType.Modify);
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                    // After an update the form turns read-only as in view mode, the edit link
                    // shows again, and ShowEndIPControl reapplies the layout for the IP type.
                    UIHelper.ChangeControlsEnable(this, false);
                    btnSave.Enabled = false;
                    ShowEndIPControl();
                    btnEdit.NavigateUrl = "UserIPInfo.aspx?op=edit&userid=" + UserId + "&id=" + CurrentIPId;
                    topEditDiv.Visible = true;
                    // Sets window.returnValue to true on the client once the update has been
                    // saved.
                    ExecuteClientFunction("window.returnValue = true;");
                }
                else
                    lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            }
            else
            {
                DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                ExecuteClientFunction("CloseWindow()");
            }
        }
    }
    protected void ddlIPType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Both address boxes are emptied before the layout for the newly chosen type is applied.
        txtIPStart.Text = "";
        txtIPEnd.Text = "";
        ShowEndIPControl();
    }
}
