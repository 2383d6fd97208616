/*
 * Shows, creates and edits a sales cost record and its fee detail lines, and moves the record
 * through save, audit submission, taking effect and offset. On the first request Page_Load reads
 * the mode and fee number from the query string, loads the grid and header, and binds the list of
 * audit flows. Every request ends in SetControlDisplay, which works out every button and panel
 * from OP, AuditStatus, Status, HasSave and whether a flow exists. The detail lines are kept as a
 * DataTable in Session["fee_detail"]; the grid is rebound from it after the detail dialogs post
 * back, and save hands it to the business layer. ViewState carries the mode, fee number, both
 * statuses and the saved and committed flags across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.BLL.CustomerResource;

public partial class SalesBehavior_CostInfo : PageBase
{
    #region Properties
    /// <summary>
    /// One business object per request; it loads the header and details, saves, and writes both
    /// status columns.
    /// </summary>
    CostBL CBL = new CostBL();
    /// <summary>
    /// Supplies the flows offered in ddlFlow and performs the audit submission.
    /// </summary>
    AuditFlowBLL auditBll = new AuditFlowBLL();

    /// <summary>
    /// 返回是否存在审批流
    /// </summary>
    private bool IsExistFlow
    {
        // True when ddlFlow holds at least one item. The list is bound only on the first load, so
        // on postbacks this depends on the items kept in view state.
        get
        {
            return ddlFlow.Items.Count <= 0 ? false : true;
        }
    }

    /// <summary>
    /// 当前选择的审批流ID
    /// </summary>
    private int CurrentAuditFlowKey
    {
        get { return Method.FixToInt(this.ddlFlow.SelectedValue); }
    }

    /// <summary>
    /// 审批进度状态
    /// </summary>
    private int AuditStatus
    {
        get
        {
            // Defaults to 0 when nothing has been stored yet, for example on a new record before
            // its first save.
            if (ViewState["AuditStatus"] != null)
                return System.Convert.ToInt32(ViewState["AuditStatus"]);
            return 0;
        }

        set { ViewState["AuditStatus"] = value; }
    }

    /// <summary>
    /// 页面操作模式
    /// </summary>
    private string OP
    {
        get
        {
            // Empty when unset; SetControlDisplay then takes its default branch and leaves every
            // action hidden.
            if (ViewState["OP"] == null)
                return string.Empty;
            return ViewState["OP"].ToString();
        }

        set { ViewState["OP"] = value; }
    }

    /// <summary>
    /// 订单号
    /// </summary>
    private string CurrentFeeNo
    {
        get
        {
            // Set only in Page_Load from the query string. After a new record is saved, the
            // generated key goes into txtFeeNo, not here.
            if (ViewState["FeeNo"] != null)
                return ViewState["FeeNo"].ToString();
            return "";
        }

        set { ViewState["FeeNo"] = value; }
    }

    private int Status
    {
        get
        {
            // Holds SCS_STATUS as loaded by IntiControls, or as set after save, effect or offset;
            // it drives the Status checks in SetControlDisplay.
            return Method.FixToInt(ViewState["Status"]);
        }

        set
        {
            ViewState["Status"] = value;
        }
    }

    private string HasSave
    {
        // Becomes "1" after a successful save. It stops btnSave from saving twice and switches
        // SetControlDisplay to its after-save layout. It reads "0" while unset.
        get
        {
            if (ViewState["hasSave"] != null)
                return ViewState["hasSave"].ToString();
            else
                return "0";
        }

        set
        {
            ViewState["hasSave"] = value;
        }
    }

    private string HasCommit
    {
        // Set to "1" before the submit call and never reset, so after one attempt, whatever its
        // result, further clicks return at once.
        get
        {
            if (ViewState["hasCommit"] != null)
                return ViewState["hasCommit"].ToString();
            else
                return "0";
        }

        set
        {
            ViewState["hasCommit"] = value;
        }
    }

    /// <summary>
    /// 冲消权限
    /// </summary>
    private bool FeeOffExcuteAuthorization
    {
        get
        {
            // Calls Authorization.Validate on every access: the EditCost control with Execute
            // rights decides whether offset is offered.
            return Authorization.Validate(base.UserInfo.USER_ID, UserControl.EditCost, Operate.Execute);
        }
    }

    /// <summary>
    /// 修改权限
    /// </summary>
    private bool UpdateAuthorization
    {
        get
        {
            // SpecialCharges with Update rights; it is read through SetEditButtonVisible to gate
            // the edit link area.
            return Authorization.Validate(base.UserInfo.USER_ID, UserControl.SpecialCharges, Operate.Update);
        }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // One-time setup. Later postbacks skip all of this and only run SetControlDisplay at the
        // end.
        if (!IsPostBack)
        {
            MulLanguage();
            // Read-only so the salesperson can only be filled in through the employee picker,
            // which is given Consumer_No and txtSales as its return targets.
            txtSales.Attributes["readOnly"] = "readOnly";
            AuthorizationReview(UserControl.SpecialCharges);
            // Clears any leftover saved flag so a freshly opened page starts in its unsaved state.
            ViewState.Remove("hasSave");

            PageBase.ShowModalDialogClientReturn(this.btnSearchEmp, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "Consumer_No|txtSales");
            PageBase.ShowModalDialog2(this.btnNew, "SMENUFUNC_MENUTEXT_10003_9", "SalesBehavior/CostFeeDetail.aspx?op=new", 400, 310, true);
            // Asks for confirmation before an offset; declining sets event.returnValue to false,
            // which cancels the click's postback.
            string tips = "javascript:if(!confirm('" + base.GetMutillanguageForScript("SalesBehavior_Writeoff_Confim") + "')) event.returnValue=false ";
            this.btnFeeOff.Attributes.Add("onclick", tips);
            // ShowConfirm receives the grid id and two messages and gates the delete postback on
            // the client side.
            this.btnDelete.Attributes["onclick"] = "return ShowConfirm('gvFee','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + base.GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            // Trimmed and lower-cased so that, for example, "Edit " still matches "edit" here and
            // in SetControlDisplay.
            OP = Request["op"].ToString().Trim().ToLower();
            CurrentFeeNo = Request["FeeNo"].Trim();
            // Only when opened from a reminder, with both rmdType and au present, is the reminder
            // for key au removed. Each known rmdType maps to a fixed code for RemoveRemind; any
            // other value removes nothing but still sets the return value.
            if (Request["rmdType"] != null && Request["au"] != null)
            {
                AwokeBL ab = new AwokeBL();
                string key = Request["au"].ToString();
                string rmdType = Request["rmdType"].ToString();
                if (rmdType == "32")
                {
                    ab.RemoveRemind("", key.ToString(), 828);
                }
                else if (rmdType == "33")
                {
                    ab.RemoveRemind("", key.ToString(), 829);
                }
                else if (rmdType == "34")
                {
                    ab.RemoveRemind("", key.ToString(), 830);
                }

                // Sets the modal dialog's return value, so the opening window receives true when
                // this page closes.
                ExecuteClientFunction("window.returnValue=true");
            }
            // Edit mode loads the stored details and header, hides offset, and asks for
            // confirmation when cancelling.
            if (OP == "edit")
            {
                InitGrid(CurrentFeeNo);
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
                IntiControls();
                btnFeeOff.Visible = false;
                // The edit link reopens this page in edit mode for the same fee number.
                btnEdit.NavigateUrl = "~/SalesBehavior/CostInfo.aspx?op=edit&FeeNo=" + CurrentFeeNo; //设置是编辑模式
            }
            else if (OP == "view")
            {

                // View mode loads the same data as edit mode, but its close button does not ask
                // for confirmation.
                InitGrid(CurrentFeeNo);
                CloseConfirm(btnClose, "COMMON_Button_Close");
                IntiControls();
                btnEdit.NavigateUrl = "~/SalesBehavior/CostInfo.aspx?op=edit&FeeNo=" + CurrentFeeNo; //设置是编辑模式
            }
            else if (OP == "readonly")
            {
                // Read-only mode only loads the data; SetControlDisplay leaves just the close
                // button.
                InitGrid(CurrentFeeNo);
                IntiControls();
            }
            else //设置是新增模式
            {
                // Any other op, including "new", loads details for an empty fee number. This also
                // replaces whatever Session["fee_detail"] held from a record opened earlier.
                InitGrid(string.Empty);
                // A new record defaults the salesperson to the logged-in employee, in both the
                // visible name and the hidden employee number.
                txtSales.Text = UserInfo.EMP_NAME;
                Consumer_No.Value = UserInfo.EMP_EMP_NO;
                // Placeholder text until save replaces it with the generated key.
                txtFeeNo.Text = GetMutillanguage("COMMON_Message_AutoNumber");
                btnFeeOff.Visible = false;
                CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            }

            // Only flows of the SalesCost type that are available to the current employee are
            // listed. An empty result makes IsExistFlow false, and the record can then take effect
            // without audit.
            ddlFlow.DataSource = auditBll.GetMyFlowOfInUserByType(UserInfo.EMP_EMP_NO, (int)FlowType.SalesCost);
            ddlFlow.DataBind();
            // Both the history icon and its label open the audit record for CurrentFeeNo.
            PageBase.ShowModalDialog2(this.imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentFeeNo + "&type=" + (int)FlowType.SalesCost, 620, 400, true);
            PageBase.ShowModalDialog2(this.lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentFeeNo + "&type=" + (int)FlowType.SalesCost, 620, 400, true);
        }
        // Runs on every request, after the first-load setup, so visibility always reflects the
        // current ViewState values.
        SetControlDisplay();
    }

    #region 页面控制
    /// <summary>
    /// 多语言
    /// </summary>
    private void MulLanguage()
    {
        // Column indexes are tied to the grid layout. Columns 0 and 1 get no header here;
        // SetControlDisplay shows them only in editable states.
        this.gvFee.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_Item");
        this.gvFee.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_FeeRelationCust");
        this.gvFee.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ContractNo");
        this.gvFee.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_Opportunity");
        this.gvFee.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_FeeDetailDescription");
        this.gvFee.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_FeeTpye");
        this.gvFee.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_FeeExpense");
        this.gvFee.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_FeeOcccurDT");

        // The amount column, index 8, gets the configured currency format.
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(this.gvFee.Columns[8]);

        // The status dropdowns are filled from code lists; SetStatusVal selects their values, and
        // SetControlDisplay decides when they are shown.
        UIHelper.BindCodesToDdl(ddlStatus, "FeeStatus_CD", false);
        UIHelper.BindCodesToDdl(ddlAuditStatus, "Audit_SeriesAuditStatus_CD", false);
    }

    private void SetControlDisplayByStatus()
    {
        switch (Status)
        {
            case 0:
                btnEffect.Visible = true;
                SetEditButtonVisible(true);
                break;
            case 2:
                if (FeeOffExcuteAuthorization)
                {
                    btnFeeOff.Visible = true;
                }
                else
                {
                    btnFeeOff.Visible = false;
                }
                break;
        }
    }

    private void SetEditButtonVisible(bool value)
    {
        // Passing true shows the area only when UpdateAuthorization holds; passing false always
        // hides it. For example, true for a user without Update rights gives false.
        topEditDiv.Visible = value ? UpdateAuthorization : value;
    }

    private void SetControlDisplay()
    {
        // The status dropdowns are synced first, so they show the latest values even when nothing
        // else changes.
        SetStatusVal();

        // Everything starts hidden or disabled. Each branch below turns on only what its state
        // allows, so repeated calls within one request give the same result.
        btnSubmitToAudit.Visible = false;
        btnEffect.Visible = false;
        btnFeeOff.Visible = false;
        btnNew.Visible = false;
        btnDelete.Visible = false;
        btnSave.Visible = false;
        SetEditButtonVisible(false);
        btnClose.Visible = false;
        divRecords.Visible = false;
        divFlow.Visible = false;

        this.btnSearchEmp.Enabled = false;
        btnSearchEmp.Style["Cursor"] = "Default";
        this.gvFee.Columns[0].Visible = false;
        this.gvFee.Columns[1].Visible = false;

        // The decision table is keyed first by mode, then by audit status, then by record status.
        switch (OP)
        {
            case "view":
                // View mode. With no audit yet, a New record goes to audit when a flow exists or
                // takes effect directly when none does. An Effective record offers offset to
                // authorized users.
                switch (AuditStatus)
                {
                    case (int) ConstantEnum.FlowStatus.None:

                        if (IsExistFlow)
                        {
                            if (Status.Equals((int)ConstantEnum.FeeStatus.New))
                            {
                                btnSubmitToAudit.Visible = true;
                                divFlow.Visible = true;
                                ddlFlow.Enabled = true;
                                SetEditButtonVisible(true);
                            }
                            else if (Status.Equals((int)ConstantEnum.FeeStatus.Effective)) //账款已生效 如果冲消权限就显示冲消按钮
                            {
                                if (FeeOffExcuteAuthorization)
                                {
                                    btnFeeOff.Visible = true;
                                }
                                else
                                {
                                    btnFeeOff.Visible = false;
                                }
                            }
                        }
                        else
                        {
                            if (Status.Equals((int)ConstantEnum.FeeStatus.New))
                            {
                                btnEffect.Visible = true;
                                SetEditButtonVisible(true);
                            }
                            else if (Status.Equals((int)ConstantEnum.FeeStatus.Effective)) //账款已生效 如果冲消权限就显示冲消按钮
                            {
                                if (FeeOffExcuteAuthorization)
                                {
                                    btnFeeOff.Visible = true;
                                }
                                else
                                {
                                    btnFeeOff.Visible = false;
                                }
                            }
                        }

                        btnClose.Visible = true;

                        break;
                    // A rejected audit allows editing again through the edit link, and shows the
                    // audit history.
                    case (int) ConstantEnum.FlowStatus.NoPass:

                        SetEditButtonVisible(true);
                        btnClose.Visible = true;
                        divRecords.Visible = true;

                        break;
                    // After the audit passes, a New record can take effect, and an Effective
                    // record can be offset by authorized users.
                    case (int) ConstantEnum.FlowStatus.Pass:
                        if (Status.Equals((int)ConstantEnum.FeeStatus.New))
                        {
                            btnEffect.Visible = true;
                            SetEditButtonVisible(true);
                        }
                        else if (Status.Equals((int)ConstantEnum.FeeStatus.Effective)) //账款已生效 如果冲消权限就显示冲消按钮
                        {
                            if (FeeOffExcuteAuthorization)
                            {
                                btnFeeOff.Visible = true;
                            }
                            else
                            {
                                btnFeeOff.Visible = false;
                            }
                        }
                        btnClose.Visible = true;
                        divRecords.Visible = true;

                        break;
                    // While under audit, only close and the history are available.
                    case (int) ConstantEnum.FlowStatus.OnAuditing:

                        btnClose.Visible = true;
                        divRecords.Visible = true;

                        break;
                    default:
                        break;
                }
                break;
            // New mode. Before the first save it offers full editing. After the save it follows
            // the view rules, but only for the None and OnAuditing audit states.
            case "new":
                if (HasSave == "1")
                {
                    switch (AuditStatus)
                    {
                        case (int)ConstantEnum.FlowStatus.None:
                            if (IsExistFlow)
                            {
                                if (Status.Equals((int)ConstantEnum.FeeStatus.New))
                                {
                                    btnSubmitToAudit.Visible = true;
                                    divFlow.Visible = true;
                                    ddlFlow.Enabled = true;
                                    SetEditButtonVisible(true);
                                }
                                else if (Status.Equals((int)ConstantEnum.FeeStatus.Effective)) //账款已生效 如果冲消权限就显示冲消按钮
                                {
                                    if (FeeOffExcuteAuthorization)
                                    {
                                        btnFeeOff.Visible = true;
                                    }
                                    else
                                    {
                                        btnFeeOff.Visible = false;
                                    }
                                }
                            }
                            else
                            {
                                if (Status.Equals((int)ConstantEnum.FeeStatus.New))
                                {
                                    btnEffect.Visible = true;
                                    SetEditButtonVisible(true);
                                }
                                else if (Status.Equals((int)ConstantEnum.FeeStatus.Effective)) //账款已生效 如果冲消权限就显示冲消按钮
                                {
                                    if (FeeOffExcuteAuthorization)
                                    {
                                        btnFeeOff.Visible = true;
                                    }
                                    else
                                    {
                                        btnFeeOff.Visible = false;
                                    }
                                }
                            }
                            btnClose.Visible = true;
                            break;
                        case (int)ConstantEnum.FlowStatus.OnAuditing:
                            btnClose.Visible = true;
                            divRecords.Visible = true;
                            break;
                    }

                    // The status fields are shown only once a record exists.
                    ddlStatus.Visible = true;
                    lblStatus.Visible = true;
                    ddlAuditStatus.Visible = true;
                    lblAuditStatus.Visible = true;
                }
                else
                {
                    // Unsaved new record: save, add and delete detail lines, pick the employee,
                    // and the selection and edit columns.
                    btnSave.Visible = true;
                    this.btnSave.Enabled = true;
                    btnClose.Visible = true;

                    btnNew.Visible = true;
                    btnDelete.Visible = true;
                    this.btnSearchEmp.Enabled = true;
                    this.gvFee.Columns[0].Visible = true;
                    this.gvFee.Columns[1].Visible = true;

                    ddlStatus.Visible = false;
                    lblStatus.Visible = false;
                    ddlAuditStatus.Visible = false;
                    lblAuditStatus.Visible = false;
                }
                break;
            // Edit mode mirrors new mode for the None audit state. It also covers a rejected
            // audit, which reopens full editing with history, and a passed audit, which offers
            // only offset.
            case "edit":
                switch (AuditStatus)
                {
                    case (int)ConstantEnum.FlowStatus.None:
                        if (HasSave == "1")
                        {
                            if (IsExistFlow)
                            {
                                if (Status.Equals((int)ConstantEnum.FeeStatus.New))
                                {
                                    btnSubmitToAudit.Visible = true;
                                    divFlow.Visible = true;
                                    ddlFlow.Enabled = true;
                                    SetEditButtonVisible(true);
                                }
                                else if (Status.Equals((int)ConstantEnum.FeeStatus.Effective)) //账款已生效 如果冲消权限就显示冲消按钮
                                {
                                    if (FeeOffExcuteAuthorization)
                                    {
                                        btnFeeOff.Visible = true;
                                    }
                                    else
                                    {
                                        btnFeeOff.Visible = false;
                                    }
                                }
                            }
                            else
                            {
                                if (Status.Equals((int)ConstantEnum.FeeStatus.New))
                                {
                                    btnEffect.Visible = true;
                                    SetEditButtonVisible(true);
                                }
                                else if (Status.Equals((int)ConstantEnum.FeeStatus.Effective)) //账款已生效 如果冲消权限就显示冲消按钮
                                {
                                    if (FeeOffExcuteAuthorization)
                                    {
                                        btnFeeOff.Visible = true;
                                    }
                                    else
                                    {
                                        btnFeeOff.Visible = false;
                                    }
                                }
                            }
                            btnClose.Visible = true;
                        }
                        else
                        {
                            this.btnSave.Visible = true;
                            this.btnSave.Enabled = true;
                            btnClose.Visible = true;
                            btnNew.Visible = true;
                            btnDelete.Visible = true;
                            this.btnSearchEmp.Enabled = true;
                            this.gvFee.Columns[0].Visible = true;
                            this.gvFee.Columns[1].Visible = true;
                        }
                        break;
                    case (int)ConstantEnum.FlowStatus.OnAuditing:
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    case (int)ConstantEnum.FlowStatus.NoPass:
                        this.btnSave.Visible = true;
                        this.btnSave.Enabled = true;
                        btnClose.Visible = true;
                        divRecords.Visible = true;

                        btnNew.Visible = true;
                        btnDelete.Visible = true;
                        this.btnSearchEmp.Enabled = true;
                        this.gvFee.Columns[0].Visible = true;
                        this.gvFee.Columns[1].Visible = true;
                        break;
                    case (int)ConstantEnum.FlowStatus.Pass:
                        if (Status.Equals((int)ConstantEnum.FeeStatus.Effective)) //账款已生效 如果冲消权限就显示冲消按钮
                        {
                            if (FeeOffExcuteAuthorization)
                            {
                                btnFeeOff.Visible = true;
                            }
                            else
                            {
                                btnFeeOff.Visible = false;
                            }
                        }
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    default:
                        break;
                }
                break;
            // Read-only mode shows nothing but a close button without confirmation.
            case "readonly":
                btnClose.Visible = true;
                CloseConfirm(btnClose, "COMMON_Button_Close");
                break;
            default:
                break;
        }

    }

    private void SetStatusVal()
    {
        // Existing selections are cleared first because a DropDownList throws when more than one
        // item is marked Selected.
        foreach (ListItem item in ddlStatus.Items)
        {
            if (item.Selected)
            {
                item.Selected = false;
            }
        }

        // When no item has the stored value, nothing is selected and the list shows its first
        // item.
        ListItem selectedStatus = ddlStatus.Items.FindByValue(Status.ToString());
        if (selectedStatus != null)
        {
            selectedStatus.Selected = true;
        }

        foreach (ListItem item in ddlAuditStatus.Items)
        {
            if (item.Selected)
            {
                item.Selected = false;
            }
        }

        ListItem selectAuditStatus = ddlAuditStatus.Items.FindByValue(AuditStatus.ToString());
        if (selectAuditStatus != null)
        {
            selectAuditStatus.Selected = true;
        }
    }
    #endregion

    private void IntiControls()
    {
        txtFeeNo.Text = CurrentFeeNo.Trim();
        CostModel model = new CostModel();
        EMPLOYEE emp = new EMPLOYEE();
        EmployeeBL empb = new EmployeeBL();
        // Re-reads the header by fee number. A missing record shows a message and closes the
        // window instead of filling the fields.
        model = CBL.GetModel(txtFeeNo.Text.Trim());
        if (model != null)
        {
            emp = empb.GetModel(model.SCS_EMP_NO);
            // When the employee no longer exists, the salesperson fields keep their earlier
            // values.
            if (emp != null)
            {
                Consumer_No.Value = model.SCS_EMP_NO;
                txtSales.Text = emp.EMP_NAME;
            }
            // These copies into ViewState are what SetControlDisplay uses to choose buttons.
            Status = model.SCS_STATUS;
            AuditStatus = model.AuditStatus;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }

    //初始化FEE_Detail
    private void InitGrid(string FeeNo)
    {
        // Fetches the detail rows for the fee number; the new-record path passes an empty string.
        DataTable dt = CBL.GetCostDetail(FeeNo);

        // Translates the cost type names in place before binding.
        GetMutillanguageDataTable(dt, new string[] { "SCI_COSTS_TYPE_Name" });
        this.gvFee.DataSource = dt;
        this.gvFee.DataBind();
        // The total is summed from the table, not from the grid. For example, rows of 100 and
        // 250.5 give 350.5, which is then currency-formatted.
        txtAmount.Text = Lorrolio.CRMS.BLL.CRMSetting.FormatManager.FormatCurrency(Method.FixToDec(dt.Compute("Sum(SCI_COSTS_AMT)", "")));
        this.btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvFee, "chkSelect");
        // This table becomes the working copy that the add, edit, delete and save actions all use.
        Session["fee_detail"] = dt;
    }

    //新建时 初始化Grid
    private void InitGridFromSession()
    {
        // Rebinds from the session table without going back to the database and recomputes the
        // total. The type name translation is not applied here.
        DataTable dt = (DataTable)Session["fee_detail"];

        this.gvFee.DataSource = dt;
        this.gvFee.DataBind();
        txtAmount.Text = Lorrolio.CRMS.BLL.CRMSetting.FormatManager.FormatCurrency(Method.FixToDec(dt.Compute("Sum(SCI_COSTS_AMT)", "")));
        this.btnDelete.Enabled = UIHelper.CtrlDeleteBtnEnable(gvFee, "chkSelect");
    }

    //返回从新建返回的Grid
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // The add-detail dialog posts back through this button, and the grid is refreshed from the
        // session table.
        InitGridFromSession();
    }

    //删除选择的费用明细
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        CheckBox cbSelect = null; ;
        DataTable dt = (DataTable)Session["fee_detail"];
        if (dt != null)
        {
            // Walks backwards so that RemoveAt does not shift rows still to be visited, which
            // requires grid row i to match table row i. For example, with rows 1 and 3 checked,
            // row 3 is removed first and then row 1.
            for (int i = this.gvFee.Rows.Count - 1; i >= 0; i--)
            {
                cbSelect = (CheckBox)this.gvFee.Rows[i].FindControl("chkSelect");
                if (cbSelect != null && cbSelect.Checked)
                {
                    dt.Rows.RemoveAt(i);
                }
            }
        }
        Session["fee_detail"] = dt;
        InitGridFromSession();
    }

    //保存
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A page that has already saved ignores further clicks.
        if (HasSave == "1") return;

        // At least one detail line is required, whether the session table is missing or empty.
        if (Session["fee_detail"] == null)
        {
            DisplayClientMessageByLanKey("SalesBehavior_FeeDetailDescription_Need");
            return;
        }
        DataTable dt = (DataTable)Session["fee_detail"];
        if (dt.Rows.Count == 0)
        {
            DisplayClientMessageByLanKey("SalesBehavior_FeeDetailDescription_Need");
            return;
        }
        try
        {
            CostModel model = new CostModel();
            model.SCS_CREATE_BY = base.UserInfo.EMP_EMP_NO;
            model.SCS_CREATE_DT = DateTime.Now;
            model.SCS_EMP_NO = Consumer_No.Value.Trim();
            model.SCS_LST_MAINT_BY = base.UserInfo.EMP_EMP_NO;
            model.SCS_LST_MAINT_DT = DateTime.Now;
            model.SCS_REMARK = string.Empty;
            model.SCS_STATUS = (int)ConstantEnum.FeeStatus.New;
            // The total is parsed back from the formatted amount text computed by InitGrid or
            // InitGridFromSession.
            model.SCS_TOTAL_AMT = Method.FixToDec(txtAmount.Text.Trim());
            model.AuditStatus = (int)ConstantEnum.FlowStatus.None;
            model.SCS_STATUS = (int)ConstantEnum.FeeStatus.New;

            // Existing records are checked again for deletion or offset before updating. New
            // records get a generated key that is shown in place of the placeholder.
            if (OP == "edit" || OP == "view")
            {
                if (CheckRecord() == false) return;
                Update_Fee(model);
            }
            else if (OP == "new")
            {
                Add_Fee(model);
                txtFeeNo.Text = model.SCS_KEY;
                //设置是编辑模式
                btnEdit.NavigateUrl = "~/SalesBehavior/CostInfo.aspx?op=edit&FeeNo=" + model.SCS_KEY;
            }
            // After any save the record counts as New with no audit, so it must be submitted or
            // made effective again.
            Status = 0;
            AuditStatus = 0;
            MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
            // Set before SetControlDisplay so the after-save layout is chosen.
            HasSave = "1";
            CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message");
            // Reports to the opener that data changed.
            ExecuteClientFunction("window.returnValue=true");

            SetControlDisplay();
        }
        catch
        {
        }

    }

    //添加Cost
    private void Add_Fee(CostModel model)
    {
        try
        {
            // The key comes from the Cost ID sequence, and the session detail table travels to
            // CBL.Add in EXECSQLSTR.
            model.SCS_KEY = IDGenerator.GetID(AutoIDType.Cost);
            model.EXECSQLSTR = (DataTable)Session["fee_detail"];
            CBL.Add(model);
            base.WriteBusinessLog(LogClass.Cost, model.SCS_KEY, LogEditType.Add);
        }
        catch (Exception ex)
        {
            base.WriteExceptionLog(ex);
            // Rethrown after logging, so btnSave skips marking the record saved.
            throw;
        }
    }

    //更新Cost
    private void Update_Fee(CostModel model)
    {
        try
        {
            // The key is taken from the fee number box, which holds the stored key in edit and
            // view modes.
            model.SCS_KEY = txtFeeNo.Text.Trim();
            model.EXECSQLSTR = (DataTable)Session["fee_detail"];
            CBL.Update(model);
            base.WriteBusinessLog(LogClass.Cost, model.SCS_KEY, LogEditType.Update);
        }
        catch (Exception ex)
        {
            base.WriteExceptionLog(ex);
            throw;
        }
    }

    //编辑材料明细
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        // The edit-detail dialog posts back through this image button, and the grid is refreshed
        // from the session table.
        InitGridFromSession();
    }

    //Grid行绑定
    protected void gvFee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Looks up the customer of every data row, one query per row. A deleted customer shows
            // a message and closes the window.
            Label lab = e.Row.FindControl("custkey") as Label;
            var model = new CustBLL().SearchCustByKey(lab.Text);
            if (model == null)
            {
                DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }

            // Cell 5 is the opportunity column. An empty value, or the "&nbsp;" that GridView
            // renders for empty text, is replaced with a label.
            if (e.Row.Cells[5].Text.Trim().Replace("&nbsp;", "") == "")
            {
                e.Row.Cells[5].Text = GetMutillanguage("SalesBehavior_CustChanceSub");
            }

            ImageButton imgBtnEdit = (ImageButton)e.Row.FindControl("ibtnEdit");
            // Each row's edit icon opens the detail dialog with that row's index, so the dialog
            // can locate the matching session row.
            PageBase.ShowModalDialog2(imgBtnEdit, "SMENUFUNC_MENUTEXT_10003_9", "SalesBehavior/CostFeeDetail.aspx?op=edit&&rowindex=" + e.Row.RowIndex, 400, 310, true);

        }
    }

    //成本冲消
    protected void btnFeeOff_Click(object sender, EventArgs e)
    {
        // The record is re-read first, so an offset or deleted record closes the window instead of
        // being changed.
        if (CheckRecord() == false) return;
        // Persists the Offset status; the next lines refresh the layout, since Offset matches no
        // branch that shows actions.
        SetCostStatus(txtFeeNo.Text.Trim(), (int)ConstantEnum.FeeStatus.Offset);
        Status = (int)ConstantEnum.FeeStatus.Offset;
        SetControlDisplay();
        MessageInfo.Text = GetMutillanguage("SalesBehavior_feeOff");
        CloseConfirm(btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message");
        ExecuteClientFunction("window.returnValue=true");
    }

    //检查记录状态
    private bool CheckRecord()
    {
        // Reads the current database state rather than ViewState, because the record may have
        // changed since the page was loaded.
        CostModel model = new CostModel();
        CostBL bll = new CostBL();
        model = bll.GetModel(txtFeeNo.Text.Trim());
        if (model != null)
        {
            if (model.SCS_STATUS.Equals((int)ConstantEnum.FeeStatus.Offset))
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }

    //生效
    protected void btnEffect_Click(object sender, EventArgs e)
    {
        // Marks the record Effective; SetCostStatus updates Status only when the database update
        // succeeds.
        SetCostStatus(txtFeeNo.Text, (int)ConstantEnum.FeeStatus.Effective);
        SetControlDisplay();
        MessageInfo.Text = GetMutillanguage("SalesBehavior_Effect_Success");
        ExecuteClientFunction("window.returnValue = true;");
    }

    //提交到审批流
    protected void btnSubmitToAudit_Click(object sender, EventArgs e)
    {
        // Blocks repeated submission from double clicks or resent postbacks.
        if (HasCommit == "1") return;
        HasCommit = "1";

        var flowKey = txtFeeNo.Text;
        // Submits the record under the flow selected in ddlFlow, on behalf of the current employee
        // and department.
        if (auditBll.SubmitFlowToAudit(CurrentAuditFlowKey, UserInfo.EMP_EMP_NO, FlowType.SalesCost, UserInfo.EMP_DEPT_NO, flowKey))
        {
            // On success the record's audit status becomes OnAuditing both in the database and in
            // ViewState, which hides the edit actions.
            SetCostAuditStatus(flowKey, (int)ConstantEnum.FlowStatus.OnAuditing);
            //发送审核提件
            try
            {
                // Sends a reminder to the auditor of the flow's first phase. Any failure here is
                // ignored, and the submission stands.
                FlowBLL flowBll = new FlowBLL();
                FLOW_PHASE phaseModel = flowBll.GetFirstPhaseByFlowKey(CurrentAuditFlowKey);
                AUDIT auditModel = new AUDIT();
                auditModel.AU_REL_KEY = flowKey;
                AuditRemind rd = new AuditRemind();
                rd.SendFeeAuditReminder(auditModel, phaseModel.FLOW_AUDITOR, 1);
            }
            catch
            { }
            // The history links are wired again so they work on this postback.
            PageBase.ShowModalDialog2(this.imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentFeeNo + "&type=" + (int)FlowType.SalesCost, 620, 400, true);
            PageBase.ShowModalDialog2(this.lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentFeeNo + "&type=" + (int)FlowType.SalesCost, 620, 400, true);
            SetControlDisplay();
            MessageInfo.Text = GetMutillanguage("COMMON_Message_Submit_OK");
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            // On failure HasCommit stays "1", so the button does nothing further on this page.
            MessageInfo.Text = GetMutillanguage("COMMON_Message_Submit_Faild");
        }
    }

    //修改审批进度状态
    private bool SetCostAuditStatus(string costKey, int status)
    {
        // ViewState is changed only when the database update succeeds, which keeps the layout in
        // line with the stored value.
        if (CBL.UpdateCostAuditStatus(costKey, status))
        {
            AuditStatus = status;
            return true;
        }
        return false;
    }

    //修改费用状态
    private bool SetCostStatus(string costKey, int status)
    {
        // Same pattern as SetCostAuditStatus: the record status is cached only after a successful
        // update.
        if (CBL.UpdateCostStatus(costKey, status))
        {
            Status = status;
            return true;
        }
        return false;
    }
}
