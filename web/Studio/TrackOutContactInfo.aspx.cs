/*
 * Shows, creates and edits one outbound contact record, then moves it on by saving it, submitting
 * it to an audit flow or making it effective directly. On first load, Page_Load reads the "op" and
 * "key" query values and sets up permissions and dialogs. It loads the record through status and
 * InitValue, binds the user's audit flows, and finally calls SetControlDisplay to choose which
 * buttons and sections appear. Across postbacks the page keeps its state in ViewState: mode,
 * record key, save and commit flags, audit and effect status, and participants. Each button
 * handler writes through the business objects, updates that state and re-runs SetControlDisplay,
 * so the visible actions follow the new status.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.Studio;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.FlowAudit;

public partial class Studio_TrackOutContactInfo : PageBase
{
    /// <summary>
    /// Business object behind every read and write of the contact record: load, add, update,
    /// existence check, participants, related contact and status changes.
    /// </summary>
    private TrackContactOutBL TrackContact = new TrackContactOutBL();
    private TrackContactOut Model;
    /// <summary>
    /// Supplies the flows bound to ddlFlow and performs the submission to audit.
    /// </summary>
    AuditFlowBLL auditBll = new AuditFlowBLL();
    /// <summary>
    /// Computed once on first load and kept in ViewState so postbacks reuse it; reads as false when
    /// never set. SetEditVisible and SetSumitAndEffectiveVisible both require it.
    /// </summary>
    public bool UpdateAuth
    {
        get
        {
            return ViewState["UpdateAuth"] == null ? false : (bool)ViewState["UpdateAuth"];
        }
        set { ViewState["UpdateAuth"] = value; }
    }

    /// <summary>
    /// 是否存在流程
    /// </summary>
    private bool IsExistFlow
    {
        // True when Page_Load bound at least one flow for the current employee; SetControlDisplay
        // passes it on to choose between the submit-to-audit button and the effect button.
        get { return ddlFlow.Items.Count > 0; }
    }

    /// <summary>
    /// 当前需求审核流程标识
    /// </summary>
    private int CurrentAuditFlowKey
    {
        // Parsed with Method.FixToInt from the selected flow, so the flow must be chosen before
        // btnSubmitToAudit_Click runs.
        get { return Method.FixToInt(ddlFlow.SelectedValue); }
    }

    /// <summary>
    /// Empty until it is taken from the "key" query value or assigned after a new record is first
    /// saved; dialog URLs, submission and status changes all use it.
    /// </summary>
    private string CurrentLeadKey
    {
        get
        {
            return ViewState["CurrentLeadKey"] != null ? ViewState["CurrentLeadKey"].ToString() : "";
        }
        set { ViewState["CurrentLeadKey"] = value; }
    }

    /// <summary>
    /// 本地域是否已经保存
    /// </summary>
    private string HasSave
    {
        // Reads "0" until a save in this page succeeds and sets "1"; btnSave_Click uses it to
        // refuse a second save, and SetControlDisplay uses it to choose its "new" and "edit"
        // branches.
        get
        {
            return ViewState["hasSave"] != null ? ViewState["hasSave"].ToString() : "0";
        }
        set { ViewState["hasSave"] = value; }
    }

    /// <summary>
    /// 本地域是否已经提交审核
    /// </summary>
    private string HasCommit
    {
        // Set to "1" in btnSubmitToAudit_Click before the submit call, so a second click is
        // ignored whatever the first call returned.
        get { return ViewState["hasCommit"] != null ? ViewState["hasCommit"].ToString() : "0"; }
        set { ViewState["hasCommit"] = value; }
    }

    private string OP
    {
        // Falls back to "view" when unset; the page handles "new", "edit", "view" and "readonly".
        get { return ViewState["OP"] != null ? ViewState["OP"].ToString() : "view"; }
        set { ViewState["OP"] = value; }
    }

    /// <summary>
    /// 审核状态
    /// </summary>
    int AuditStatus
    {
        // Reads 0 when unset; SetControlDisplay branches on 0, 1, 2 and 3, and a successful
        // submission stores 2 through SetAuditStatus.
        get { return ViewState["AuditStatus"] != null ? Convert.ToInt32(ViewState["AuditStatus"]) : 0; }
        set { ViewState["AuditStatus"] = value; }
    }

    /// <summary>
    /// 生效状态
    /// </summary>
    int Status
    {
        // Reads 0 when unset; btnEffect_Click stores 1 through SetStatus, and SetControlDisplay
        // only offers submit or effect while it is 0.
        get { return ViewState["Status"] != null ? Convert.ToInt32(ViewState["Status"]) : 0; }
        set { ViewState["Status"] = value; }
    }

    /// <summary>
    /// 参与人
    /// </summary>
    List<MultiSelect> JoinList
    {
        get
        {
            // Null until InitValue loads participants or ibtnMultiEmpSelect_Click takes a
            // selection; btnSave_Click copies it into the model as is.
            return ViewState["JoinList"] != null ? ViewState["JoinList"] as List<MultiSelect> : null;
        }
        set { ViewState["JoinList"] = value; }
    }

    #region Page_Load
    /// <summary>
    /// All setup runs only on the first request; postbacks rely on ViewState and the button
    /// handlers.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //初始化归档时的session参数
            Session["TrackContactOutJoin"] = null;
            // Permission checks run first, and the update right is cached in UpdateAuth for the
            // visibility decisions later in this load.
            AuthorizationReview(ConstantEnum.UserControl.TRK_TRACK_CONTACT);
            UpdateAuth = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRK_TRACK_CONTACT, ConstantEnum.Operate.UPDATE);
            UIHelper.BindCodesToDdl(this.ddlStatus, "SLO_STATUS", false);
            UIHelper.BindCodesToDdl(this.ddlAuditStatus, "Audit_SeriesAuditStatus_CD", false);
            // Removing the flag makes HasSave read "0" again, so a fresh load starts unsaved.
            ViewState.Remove("hasSave");

            // The "op" value must be present: indexing Request returns null for a missing key, and
            // ToString on null throws.
            OP = Request["op"].ToString();
            #region 提醒点击后转到页面
            // Handles arrival from a reminder; both "rmdType" and "au" are required, and "au" is
            // the keyword whose reminder is removed.
            if (Request["rmdType"] != null && Request["au"] != null)
            {
                AwokeBL awokeBll = new AwokeBL();
                string keyWord = Request["au"].ToString();
                string remindType = Request["rmdType"].ToString();
                // Each of the types "32", "33" and "34" removes with its own code; any other type
                // removes nothing but still tells the opener to reload.
                if (remindType == "32")
                {
                    awokeBll.RemoveRemind("", keyWord.ToString(), 828);
                }
                else if (remindType == "33")
                {
                    awokeBll.RemoveRemind("", keyWord.ToString(), 829);
                }
                else if (remindType == "34")
                {
                    awokeBll.RemoveRemind("", keyWord.ToString(), 830);
                }
                //触发父级页面重新加载
                ExecuteClientFunction("window.returnValue=true");
            }
            #endregion
            #region 初始化控件
            //根据状态进行判断,界面的控件是否可以操作.
            if (OP == "new")
            {
                this.btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRK_TRACK_CONTACT, ConstantEnum.Operate.INSERT);
                // A new record defaults the registrant to the current user; hfEmpNo holds the
                // employee number that btnSave_Click saves.
                this.hfEmpNo.Value = UserInfo.EMP_EMP_NO;
                this.txtEmpName.Text = UserInfo.EMP_NAME;
            }
            if (OP == "edit")
            {
                // Edit, view and readonly modes all require a "key" query value, which becomes the
                // record key for loading and dialogs.
                this.CurrentLeadKey = Request["key"].ToString();
                this.btnSave.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.TRK_TRACK_CONTACT, ConstantEnum.Operate.UPDATE);
                // Points the edit link back to this page in edit mode for the same record.
                this.btnEdit.NavigateUrl = "~/Studio/TrackOutContactInfo.aspx?op=edit&key=" + this.CurrentLeadKey;

            }
            if (OP == "view")
            {
                this.CurrentLeadKey = Request["key"].ToString();
            }
            if (OP == "readonly")
            {
                this.CurrentLeadKey = Request["key"].ToString();

            }
            // Order matters: status() loads the record and fills AuditStatus and Status before
            // SetControlDisplay reads them at the end of this load.
            status();
            initcontrols();
            #endregion
            // Both history controls open the audit record dialog for this key and the contact flow
            // type; for a new record the key is still empty here, and btnSubmitToAudit_Click sets
            // the links again.
            ShowModalDialog2(this.imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + this.CurrentLeadKey + "&type=" + ((int)ConstantEnum.FlowType.TrackContact).ToString(), 620, 400);
            ShowModalDialog2(this.lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + this.CurrentLeadKey + "&type=" + ((int)ConstantEnum.FlowType.TrackContact).ToString(), 620, 400);

            // Autocomplete for the customer name box, tied to the hidden CID field that
            // btnSave_Click reads as the customer key.
            AutoCompleteAsyn.SetAttribute(this.txtCustName, this.CID.ID, "''", ConstantEnum.UserControl.TRK_TRACK_CONTACT, "GetCustName", "CheckCustData", "");
            //【客户选择】修改文本框的的onblur触发的方法,解决回车时引发提示框.
            this.txtCustName.Attributes.Add("onblur", "txtCustNameOnblur()");
            // The participant dialog receives the mode, the record key and the session name
            // "TrackContactOutJoin", the same entry cleared above and set in
            // ibtnMultiEmpSelect_Click.
            ShowModalDialog2(this.ibtnMultiEmpSelect, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=" + OP + "&MsRalationClass=TrackContactOutJoin&MsRalationKey=" + CurrentLeadKey + "&sessionName=TrackContactOutJoin", 600, 450);
            // Single employee picker that writes its result back into hfEmpNo and txtEmpName on
            // the client.
            PageBase.ShowModalDialogClientReturn(this.btnEmpSelect, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "hfEmpNo|txtEmpName", "Req3");

            // Must be bound before SetControlDisplay, because IsExistFlow counts these items to
            // decide between the submit button and the effect button.
            ddlFlow.DataSource = auditBll.GetMyFlowOfInUserByType(UserInfo.EMP_EMP_NO, (int)ConstantEnum.FlowType.TrackContact);
            ddlFlow.DataBind();
            SetControlDisplay();
        }
    }
    #endregion

    /// <summary>
    /// 设置控件显示与否
    /// </summary>
    private void SetControlDisplay()
    {
        // Every action control and section is hidden first and then revealed case by case, so this
        // method can be re-run safely after any state change.
        SetStatusVal();
        this.btnSubmitToAudit.Visible = this.btnEffect.Visible = false;
        this.btnSave.Visible = false;
        this.topEditDiv.Visible = false;
        this.btnClose.Visible = false;
        divRecords.Visible = false;
        divFlow.Visible = false;
        switch (OP)
        {
            // View mode: audit 0 with status 0 offers submit or effect plus edit; audit 3 allows
            // edit and shows records; 1 and 2 show only close and records. Example: audit 0 with
            // status 1 shows only close.
            case "view":
                switch (AuditStatus)
                {
                    case 0:
                        if (Status.Equals(0))
                        {
                            SetSumitAndEffectiveVisible(IsExistFlow);
                            SetEditVisible(true);
                        }
                        this.btnClose.Visible = true;
                        break;
                    case 3:
                        SetEditVisible(true);
                        this.btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    case 1:
                    case 2:
                        this.btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    default:
                        break;
                }
                break;
            case "new":
                // New mode after a save: btnSave_Click leaves AuditStatus 0, which offers submit
                // or effect; after a submission AuditStatus is 2, which shows close and records.
                if (HasSave == "1")
                {
                    switch (AuditStatus)
                    {
                        case 2:
                            this.btnClose.Visible = true;
                            divRecords.Visible = true;
                            break;
                        case 0:
                            if (Status.Equals(0))
                            {
                                SetSumitAndEffectiveVisible(IsExistFlow);
                                SetEditVisible(true);
                            }
                            this.btnClose.Visible = true;
                            break;
                    }
                    // Status lists appear only once a saved record exists.
                    this.ddlStatus.Visible = this.lblStatus.Visible = true;
                    this.ddlAuditStatus.Visible = this.lblAuditStatus.Visible = true;
                }
                else
                {
                    // Before the first save only save and close are offered, and the status lists
                    // stay hidden.
                    this.btnSave.Visible = true;
                    this.btnClose.Visible = true;
                    this.ddlStatus.Visible = this.lblStatus.Visible = false;
                    this.ddlAuditStatus.Visible = this.lblAuditStatus.Visible = false;
                }
                break;
            case "edit":
                switch (AuditStatus)
                {
                    case 0:
                        // Edit mode with audit 0: before saving in this page only save is offered;
                        // after saving it matches view mode.
                        if (HasSave == "1")
                        {
                            if (Status.Equals(0))
                            {
                                SetSumitAndEffectiveVisible(IsExistFlow);
                                SetEditVisible(true);
                            }
                            this.btnClose.Visible = true;
                        }
                        else
                        {
                            this.btnSubmitToAudit.Visible = false;
                            this.btnEffect.Visible = false;
                            this.btnSave.Visible = true;
                            SetEditVisible(false);
                            this.btnClose.Visible = true;
                            divRecords.Visible = false;
                            divFlow.Visible = false;
                        }
                        break;
                    case 3:
                        // Audit 3 in edit mode re-enables save and shows the audit records.
                        this.btnSave.Visible = true;
                        this.btnSave.Enabled = true;
                        this.btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    case 1:
                    case 2:
                        this.btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                }
                break;
            case "readonly":
                // Readonly mode offers only a close button that asks no confirmation.
                this.btnClose.Visible = true;
                base.CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// 选择下拉框状态和审核状态
    /// </summary>
    private void SetStatusVal()
    {
        // A DropDownList can render only one selected item, so every old selection is cleared
        // before the match is marked.
        foreach (ListItem item in ddlStatus.Items)
        {
            if (item.Selected)
                item.Selected = false;
        }

        // FindByValue returns null when no code matches; the list is then left with no item
        // explicitly selected.
        ListItem selectItem = ddlStatus.Items.FindByValue(Status.ToString());

        if (selectItem != null)
            selectItem.Selected = true;

        foreach (ListItem item in ddlAuditStatus.Items)
        {
            if (item.Selected)
                item.Selected = false;
        }

        ListItem selectItem1 = ddlAuditStatus.Items.FindByValue(AuditStatus.ToString());

        if (selectItem1 != null)
            selectItem1.Selected = true;
    }

    #region status
    /// <summary>
    /// 根据状态设置可操作性
    /// </summary>
    private void status()
    {
        // New mode: hfFlag is set, and the visit date defaults to the current time in the same
        // format InitValue uses.
        if (this.OP == "new")
        {
            hfFlag.Value = "1";
            //表示新增
            this.txtVisitDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            txtEmpName.Text = UserInfo.EMP_NAME; //登记人
            // In new and edit modes, closing asks the user to confirm the cancel.
            base.CloseConfirm(this.btnClose, GetMutillanguage("COMMON_Cancel_Message"), GetMutillanguage("COMMON_Button_Cancel"));
            this.ddlStatus.Visible = false;
        }
        if (this.OP == "edit")
        {
            // Edit mode gives the close button a language-specific caption and loads the existing
            // record into the form.
            this.btnClose.Text = GetMutillanguage("CODE_DESCR_CALL_REASON_CD_4");
            base.CloseConfirm(this.btnClose, GetMutillanguage("COMMON_Cancel_Message"), GetMutillanguage("COMMON_Button_Cancel"));
            //修改
            InitValue(CurrentLeadKey);
        }

        if (this.OP == "view")
        {
            // View mode disables every control on the page, then re-enables close and lets
            // SetEditVisible decide whether the edit area shows.
            UIHelper.ChangeControlsEnable(this.Page, false);
            this.btnSave.Visible = false;
            this.btnClose.Enabled = true;
            this.txtVisitDate.Enabled = false;

            this.InitValue(CurrentLeadKey);
            base.CloseConfirm(this.btnClose, "COMMON_Button_Close", "COMMON_Message_Close", false);
            SetEditVisible(true);
        }

        if (this.OP == "readonly")
        {
            // Readonly mode loads first and then disables every control.
            this.InitValue(CurrentLeadKey);
            UIHelper.ChangeControlsEnable(this.Page, false);
        }
    }
    #endregion

    #region InitValue
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="SL_KEY"></param>
    private void InitValue(string SL_KEY)
    {
        // The table is filled through the ref argument; no rows means the record is gone, so the
        // user is told and the window closes.
        DataTable dt = new DataTable();
        Model = new TrackContactOut();
        TrackContact.DtInitValue(SL_KEY, ref dt);
        if (dt.Rows.Count > 0)
        {
            this.CID.Value = dt.Rows[0]["SLO_CUST_KEY"].ToString().Trim();
            // Formatted to minutes, the same format new mode uses, so btnSave_Click always parses
            // the same text shape.
            this.txtVisitDate.Text = Method.FixToDateTime(dt.Rows[0]["SLO_LEAD_DT"]).ToString("yyyy-MM-dd HH:mm");
            this.txtCustName.Text = dt.Rows[0]["CUS_NM_LINE"].ToString().Trim();
            this.txtContactMan.Text = dt.Rows[0]["SLO_CCM_NAME"].ToString().Trim();
            this.txtContactPhone.Text = dt.Rows[0]["SLO_CCM_PHONE"].ToString().Trim();
            this.txtAddress.Text = dt.Rows[0]["SLO_ADDRESS"].ToString().Trim();
            // Participants load separately and join with semicolons; for names A and B the loop
            // builds "A;B;" and Trim removes the last semicolon, giving "A;B".
            JoinList = TrackContact.GetMultiSelects(SL_KEY);
            if (JoinList != null && JoinList.Count > 0)
            {
                string joinString = string.Empty;
                foreach (MultiSelect multi in JoinList)
                {
                    joinString += string.Format("{0};", multi.MS_SELECT_NM);
                }
                this.txtJoin.Text = joinString.Trim(';');
            }
            this.txtEmpName.Text = dt.Rows[0]["SLO_EMP_NAME"].ToString();
            this.hfEmpNo.Value = dt.Rows[0]["SLO_EMP_NO"].ToString();
            this.txtVisitSubject.Text = dt.Rows[0]["SLO_SUBJECT"].ToString().Trim();
            this.TxtVisitContent.Text = dt.Rows[0]["SLO_REMARK"].ToString().Trim();
            hfFlag.Value = "1";
            // Stored in ViewState so SetControlDisplay and later postbacks see the loaded
            // statuses; FixToInt parses the column text.
            Status = Method.FixToInt(dt.Rows[0]["SLO_STATUS"].ToString());
            AuditStatus = Method.FixToInt(dt.Rows[0]["SLO_AUDIT_STATUS"].ToString());
            this.ddlStatus.SelectedValue = Status.ToString();
            // The status list shows the stored value but can never be changed from this page.
            ddlStatus.Enabled = false;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }
    #endregion

    #region initcontrols
    private void initcontrols()
    {
        // Customer picker dialog; btnEdit_Click calls this again when editing is re-enabled.
        ShowModalDialog2(this.btnCustomerSelect, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&isUpdate=y", 863, 660);
    }
    #endregion

    #region ButtonEvent
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Only one save per page life: once HasSave is "1", further clicks do nothing.
        if (HasSave == "1")
            return;

        try
        {
            int iCount = 0;
            // The model is built from the form; audit and effect status are both set to 0 on every
            // save, and the same values are mirrored into ViewState after the switch.
            TrackContactOut model = new TrackContactOut();
            model.SLO_CUST_KEY = this.CID.Value.ToString().Trim();
            model.SLO_LEAD_DT = Method.FixToDateTime(this.txtVisitDate.Text.ToString().Trim());
            model.SLO_CCM_NAME = this.txtContactMan.Text.Trim();
            model.SLO_CCM_PHONE = this.txtContactPhone.Text.Trim();
            model.SLO_ADDRESS = this.txtAddress.Text.Trim();
            model.SLO_JOIN = JoinList;
            // A typed name is used when no employee number is held; otherwise the name is looked
            // up, and any exception there reaches the outer catch.
            model.SLO_EMP_NAME = string.IsNullOrEmpty(this.hfEmpNo.Value) ? txtEmpName.Text : new EmployeeBL().GetModel(this.hfEmpNo.Value).EMP_NAME;
            model.SLO_EMP_NO = this.hfEmpNo.Value;
            model.SLO_SUBJECT = this.txtVisitSubject.Text.Trim();
            model.SLO_REMARK = this.TxtVisitContent.Text.Trim();
            model.SLO_CREATE_BY = UserInfo.EMP_EMP_NO;
            model.SLO_CREATE_DT = System.DateTime.Now;
            model.SLO_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            model.SLO_LST_MAINT_DT = System.DateTime.Now;
            model.SLO_AUDIT_STATUS = 0;
            model.SLO_STATUS = 0;

            switch (OP)
            {
                #region 新增
                case "new":
                    try
                    {
                        // A new record gets a generated key, which is stored in CurrentLeadKey so
                        // that later submit and effect calls target it.
                        model.SLO_KEY = IDGenerator.GetID(ConstantEnum.AutoIDType.TRACK_CONTACT_OUT);
                        TrackContact.Add(model);
                        CurrentLeadKey = model.SLO_KEY;
                        WriteBusinessLog(ConstantEnum.LogClass.TRACK_CONTACK_OUT, model.SLO_KEY, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.INSERT);
                        this.btnSave.Enabled = false;
                        HasSave = "1";
                        this.txtEmpName.Text = model.SLO_EMP_NAME;
                        this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                        // All controls are disabled after saving; SetControlDisplay below shows
                        // the buttons that still apply.
                        UIHelper.ChangeControlsEnable(this, false);
                        base.CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                        this.ExecuteClientFunction("window.returnValue=true");
                        SetEditVisible(true);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteExceptionLog(ex);
                        this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                        return;
                    }
                    break;
                #endregion

                #region 修改
                case "edit":
                default:
                    // Edit and any other mode take the key from the query string; if the record no
                    // longer exists, the user is told and the window closes.
                    model.SLO_KEY = Request.QueryString["key"].Trim();
                    CurrentLeadKey = model.SLO_KEY;
                    if (TrackContact.Exists(model.SLO_KEY))
                    {
                        try
                        {
                            // iCount is passed by reference to Update and is not read afterwards.
                            TrackContact.Update(model, ref iCount);
                            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                            this.btnSave.Enabled = false;
                            HasSave = "1";
                            this.txtEmpName.Text = model.SLO_EMP_NAME;
                            UIHelper.ChangeControlsEnable(this, false);
                            this.btnClose.Visible = true;
                            base.CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                            this.ExecuteClientFunction("window.returnValue=true");
                            WriteBusinessLog(ConstantEnum.LogClass.TRACK_CONTACK_OUT, model.SLO_KEY, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.UPDATE);
                            SetEditVisible(true);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.WriteExceptionLog(ex);
                            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                            return;
                        }
                    }
                    else
                    {
                        DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
                        ExecuteClientFunction("CloseWindow()");
                        return;
                    }
                    break;
                #endregion
            }
            // Shared post-save steps for both branches; a failed inner save has already returned
            // with a failure message before this point.
            this.btnCustomerSelect.Enabled = false;
            this.txtVisitDate.Enabled = false;
            AuditStatus = 0;
            Status = 0;
            // With HasSave now "1" and both statuses 0, SetControlDisplay offers submit when flows
            // exist and effect otherwise.
            SetControlDisplay();
            this.btnEdit.NavigateUrl = "~/Studio/TrackOutContactInfo.aspx?op=edit&key=" + model.SLO_KEY;

            Lorrolio.CRMS.BLL.CustomerResource.CustBLL custBLL = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL();
            // Marks the customer as active at the time of this save.
            custBLL.UpdateActiveDT(System.DateTime.Now, model.SLO_CUST_KEY);
            this.btnCustomerSelect.Enabled = false;
            this.txtCustName.ReadOnly = true;
        }
        catch (Exception ex)
        {
            // An unexpected error is logged and the message label is hidden.
            base.WriteExceptionLog(ex);
            this.MessageInfo.Visible = false;
        }
    }
    #endregion

    /// <summary>
    /// 客户选择
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCustomerSelect_Click(object sender, ImageClickEventArgs e)
    {
        // The customer dialog leaves its choice in Session["SearchCust"]; it is read and then
        // removed so an old choice is not applied again.
        if (Session["SearchCust"] != null)
        {
            Lorrolio.CRMS.Entities.CustomerResource.Cust cust = (Lorrolio.CRMS.Entities.CustomerResource.Cust)Session["SearchCust"];
            this.txtCustName.Text = cust.CUS_NM_LINE;
            this.txtAddress.Text = cust.CUS_ADDRESS_DETAILS;
            CID.Value = cust.CUST_KEY;
            Session.Remove("SearchCust");
            string linkmen = "";
            string linkPhone = "";
            TrackContact.GetRelation(CID.Value.Trim(), ref linkmen, ref linkPhone);
            // Contact name and phone are replaced only when GetRelation returns a non-empty
            // contact name.
            if (linkmen != "")
            {
                txtContactMan.Text = linkmen;
                txtContactPhone.Text = linkPhone;
            }
        }
        // Refreshes the registrant name from hfEmpNo, which the employee picker may have changed
        // on the client.
        SetEmpName();
    }


    #region 【相关人事】
    /// <summary>
    /// 设置客户接触记录的 相关人事
    /// </summary>
    protected void ibtnMultiEmpSelect_Click(object sender, ImageClickEventArgs e)
    {
        // The participant dialog returns its choice in Session["MultiSelect"], which is kept in
        // JoinList for saving and in "TrackContactOutJoin" for reopening the dialog.
        if (Session["MultiSelect"] != null)
        {
            JoinList = Session["MultiSelect"] as List<MultiSelect>;
            Session["TrackContactOutJoin"] = JoinList;
            Session.Remove("MultiSelect");

            if (JoinList != null && JoinList.Count > 0)
            {
                string joinString = string.Empty;
                foreach (MultiSelect multi in JoinList)
                {
                    joinString += string.Format("{0};", multi.MS_SELECT_NM);
                }
                this.txtJoin.Text = joinString.Trim(';');
            }
            else
            {
                // An empty or null selection clears the participant text.
                txtJoin.Text = "";
            }
        }
        SetEmpName();
    }
    #endregion


    /// <summary>
    /// 根据员工工号设置员工姓名
    /// </summary>
    private void SetEmpName()
    {
        // The name changes only when a matching employee is found.
        EMPLOYEE employee = (new EmployeeBL()).GetModel(hfEmpNo.Value);
        if (employee != null)
        {
            this.txtEmpName.Text = employee.EMP_NAME;
        }
    }

    #region 提交与审核
    /// <summary>
    /// 提交审核
    /// </summary>
    protected void btnSubmitToAudit_Click(object sender, EventArgs e)
    {
        if (HasCommit == "1")
            return;
        HasCommit = "1"; //防止重复提交

        // Submits the chosen flow for this record; only on success is the audit status written as
        // 2 and mirrored in ViewState.
        if (auditBll.SubmitFlowToAudit(CurrentAuditFlowKey, UserInfo.EMP_EMP_NO, ConstantEnum.FlowType.TrackContact, UserInfo.EMP_DEPT_NO, CurrentLeadKey))
        {
            SetAuditStatus(CurrentLeadKey, 2);

            #region 发送待审提醒
            // Sends a pending-audit reminder to the auditor of the flow's first phase; any failure
            // here is swallowed, so the submission still reports success.
            try
            {
                FlowBLL flowBll = new FlowBLL();
                FLOW_PHASE firstFlowPhase = flowBll.GetFirstPhaseByFlowKey(CurrentAuditFlowKey);
                Lorrolio.CRMS.Entities.FlowAudit.AUDIT self = new Lorrolio.CRMS.Entities.FlowAudit.AUDIT();
                self.AU_REL_KEY = CurrentLeadKey;
                AuditRemind auditRemind = new AuditRemind();
                auditRemind.SendVisitedAuditReminder(self, firstFlowPhase.FLOW_AUDITOR, 1);
            }
            catch { }
            #endregion

            // Rebuilds the history links with the current key, which was empty at first load for a
            // record created in this page.
            ShowModalDialog2(this.imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + this.CurrentLeadKey + "&type=" + ((int)ConstantEnum.FlowType.TrackContact).ToString(), 620, 400);
            ShowModalDialog2(this.lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + this.CurrentLeadKey + "&type=" + ((int)ConstantEnum.FlowType.TrackContact).ToString(), 620, 400);
            // With AuditStatus now 2, SetControlDisplay hides submit and effect and shows close
            // and the audit records.
            SetControlDisplay();
            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Submit_OK");
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Submit_Faild");
    }

    /// <summary>
    /// 生效
    /// </summary>
    protected void btnEffect_Click(object sender, EventArgs e)
    {
        // Sets the record effective with status 1; SetControlDisplay then stops offering submit or
        // effect, because those need status 0.
        if (SetStatus(CurrentLeadKey, 1))
        {
            SetControlDisplay();
            this.MessageInfo.Text = GetMutillanguage("SalesBehavior_Effect_Success");
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
            this.MessageInfo.Text = GetMutillanguage("SalesBehavior_Effect_Fail");
    }


    /// <summary>
    /// 设置需求审核状态
    /// </summary>
    /// <param name="trackContactKey"></param>
    /// <param name="status"></param>
    /// <returns></returns>
    private bool SetAuditStatus(string trackContactKey, int status)
    {
        // ViewState changes only when the database write succeeds, keeping the page's view of the
        // audit status in step with the store.
        if (TrackContact.SetAuditStatus(trackContactKey, status))
        {
            AuditStatus = status;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置需求生效失效状态
    /// </summary>
    /// <param name="trackContactKey"></param>
    /// <param name="status"></param>
    /// <returns></returns>
    private bool SetStatus(string trackContactKey, int status)
    {
        // As with SetAuditStatus, the cached Status changes only after a successful write.
        if (TrackContact.SetStatus(trackContactKey, status))
        {
            Status = status;
            return true;
        }
        return false;
    }

    #endregion

    #region 编辑
    /// <summary>
    /// 编辑
    /// </summary>
    protected void btnEdit_Click(object sender, EventArgs e)
    {
        // Turns editing back on within the same page: all controls and the customer picker are
        // re-enabled, and closing now asks for confirmation.
        UIHelper.ChangeControlsEnable(this, true);
        btnCustomerSelect.Enabled = true;

        initcontrols();
        this.btnSave.Visible = this.btnClose.Visible = true;
        this.btnSave.Enabled = true;
        base.CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        //是否显示编辑项
        SetEditVisible(false);
        this.MessageInfo.Text = "";
    }
    #endregion

    #region 页面授权
    /// <summary>
    /// 与提交边界的权限
    /// </summary>
    /// <param name="visibleFg"></param>
    protected void SetEditVisible(bool visibleFg)
    {
        // The edit area needs both the cached update right and an "EmpRel" query value above zero;
        // otherwise it stays hidden whatever is passed in.
        bool auth = UpdateAuth;
        bool existSubmitEmp = Method.QueryStringToInt("EmpRel") > 0;

        if (!(auth && existSubmitEmp))
        {
            topEditDiv.Visible = false;
            return;
        }

        topEditDiv.Visible = visibleFg;
        // When the edit area is shown, the edit link is re-pointed at the current record key.
        if (visibleFg)
            this.btnEdit.NavigateUrl = "~/Studio/TrackOutContactInfo.aspx?op=edit&key=" + CurrentLeadKey;
    }

    /// <summary>
    /// 设置提交审核或者生效按钮的显示与否
    /// </summary>
    /// <param name="submitFg">True 显示提交审核，否则显示生效</param>
    protected void SetSumitAndEffectiveVisible(bool submitFg)
    {
        bool auth = UpdateAuth;
        // Unlike SetEditVisible, the permission check applies only when "EmpRel" is present;
        // without it the buttons follow the argument alone.
        if (Request.QueryString["EmpRel"] != null)
        {
            bool existSubmitEmp = Method.QueryStringToInt("EmpRel") > 0;
            if (!(auth && existSubmitEmp))
            {
                this.btnSubmitToAudit.Visible = false;
                this.btnEffect.Visible = false;
                divFlow.Visible = false;
                return;
            }
        }
        // Example: with at least one bound flow, the argument is true and submit plus the enabled
        // flow list show; with none, only the effect button shows.
        btnSubmitToAudit.Visible = divFlow.Visible = submitFg;
        ddlFlow.Enabled = submitFg;
        btnEffect.Visible = !submitFg;
    }
    #endregion
}
