/*
 * Runs a single page that creates, views, edits and moves a marketing activity record through its
 * workflow. On first load Page_Load reads op and key from the query string, fills the code lists,
 * loads the record through BindData and the user's audit flows through BindFlowData, then calls
 * SetControlDisplay to choose the action buttons. That choice depends on OP, HasSave, AuditStatus,
 * Status and whether any flow exists. State that must survive postbacks lives in ViewState and
 * hidden fields. Chosen employees pass through Session entries shared with the picker dialogs.
 * Saves go DoSave → BindModel → Add or Update, and each successful action re-runs
 * SetControlDisplay so the buttons match the new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.MarketAnalysis;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.FlowAudit;
using SandTrap.WebControls;

/// <summary>
/// Besides the market entity, which several methods reassign, the page keeps no state in fields
/// across requests. Everything a postback needs is stored in ViewState, the hidden fields or
/// Session.
/// </summary>
public class MarketAnalysis_MarketingInfo : PageBase
{
    #region Page controls
    protected KYHyperLink btnEdit;
    protected HtmlGenericControl topEditDiv;
    protected HtmlImage imgHistory;
    protected KYlabel lblHistory;
    protected HtmlGenericControl divRecords;
    protected KYlabel KYlabel8;
    protected TextBox txtMarketNo;
    protected KYlabel lblTitle;
    protected TextBox txtMarketName;
    protected KYRequiredFieldValidator Req1;
    protected KYlabel lblStaus;
    protected DropDownList ddlStatus;
    protected KYlabel lblAuditStatus;
    protected DropDownList ddlAuditStatus;
    protected KYlabel KYlabel2;
    protected DropDownList ddlType;
    protected KYlabel KYlabel3;
    protected Usercontrols_department ddlDept;
    protected TextBox txtDept;
    protected KYlabel KYlabel13;
    protected KYlabel lblLimit500;
    protected TextBox txtTarget;
    protected KYlabel KYlabel10;
    protected KYlabel KYlabel11;
    protected TextBox txtAim;
    protected KYlabel KYlabel4;
    protected MinDate txtStartDT;
    protected KYRequiredFieldValidator Req3;
    protected KYlabel KYlabel1;
    protected MaxDate txtEndDT;
    protected KYRequiredFieldValidator Req4;
    protected KYlabel KYlabel14;
    protected NumberBox txtBudget;
    protected KYlabel KYlabel15;
    protected TextBox txtEstdOpp;
    protected KYRangeValidator Valid2;
    protected KYlabel KYlabel16;
    protected NumberBox txtRealExpense;
    protected KYlabel KYlabel17;
    protected TextBox txtRealOpp;
    protected HtmlTableRow trReal;
    protected KYlabel KYlabel6;
    protected KYlabel KYlabel7;
    protected TextBox txtDescription;
    protected KYlabel KYlabel12;
    protected TextBox txtLeader;
    protected Button btnSearchEmp1;
    protected KYRequiredFieldValidator Req5;
    protected KYlabel KYlabel5;
    protected TextBox txtParticipant;
    protected Button btnSearchEmp2;
    protected KYlabel KYlabel18;
    protected DropDownList ddlFlow;
    protected HtmlGenericControl divFlow;
    protected Label lblMsg;
    protected KYButton btnSubmitToAudit;
    protected KYButton btnEffect;
    protected KYButton btnExcute;
    protected KYButton btnCompleted;
    protected KYButton btnSave;
    protected KYButton btnClose;
    /// <summary>
    /// hfOptype carries op into postbacks, where DoSave branches on it. hfKey holds the record key
    /// and hfStatus the status the page was opened with, which CheckRecoed compares against.
    /// hfChange1 and hfChange2 become "1" once a picker callback has run, and only then does
    /// BindModel copy the session employee lists.
    /// </summary>
    protected HiddenField hfOptype;
    protected HiddenField hfSave;
    protected HiddenField hfKey;
    protected HiddenField hfStatus;
    protected HiddenField hfChange1;
    protected HiddenField hfChange2;
    protected HtmlForm form1;
    #endregion
    #region Page properties
    /// <summary>
    /// A fresh instance is filled when creating a record. BindData, CheckRecoed and BindModel
    /// replace it with the stored record whenever a key is known.
    /// </summary>
    Marketing market = new Marketing();
    MarketingBL marketBl = new MarketingBL();
    AuditFlowBLL auditBll = new AuditFlowBLL();
    protected new DefaultProfile Profile { get { return (DefaultProfile)base.Context.Profile; } }
    protected new ASP.Global ApplicationInstance { get { return (ASP.Global)base.Context.ApplicationInstance; } }
    /// <summary>
    /// Reads ddlFlow, so it only reflects the user's flows after BindFlowData has filled the list.
    /// Page_Load therefore binds flows before calling SetControlDisplay, and postbacks see the list
    /// restored from ViewState.
    /// </summary>
    private bool IsExistFlow
    {
        get { return ddlFlow.Items.Count <= 0 ? false : true; }
    }
    /// <summary>
    /// The selected flow converted with FixToInt. btnSubmitToAudit_Click uses it both for the
    /// submission and to look up the first phase whose auditor gets the reminder.
    /// </summary>
    private int CurrentAuditFlowKey
    {
        get { return ddlFlow.SelectedValue.FixToInt(); }
    }

    private bool MarketExcuteAuthorization
    {
        // Each read calls Authorization.Validate again for the Examin right on this page. The
        // result is not cached.
        get { return Authorization.Validate(this.UserInfo.USER_ID, UserControl.MarketingInfo, Operate.Examin); }
    }

    /// <summary>
    /// An empty string when never set, as for a new record before its first save. Page_Load sets it
    /// for every op other than "1", and DoSave sets it after an insert. The status buttons and the
    /// audit history links use it as the record key.
    /// </summary>
    private string CurrentMarkettingKey
    {
        get
        {
            if (ViewState["CurrentMarkettingKey"] != null)
            {
                return ViewState["CurrentMarkettingKey"].ToString();
            }
            return "";
        }
        set { ViewState["CurrentMarkettingKey"] = value; }
    }
    /// <summary>
    /// Becomes "1" after DoSave succeeds in this page instance and defaults to "0". btnSave_Click
    /// returns early once it is "1", so repeated clicks cannot insert twice. SetControlDisplay also
    /// uses it to switch from the editing buttons to the workflow buttons.
    /// </summary>
    private string HasSave
    {
        get { return (this.ViewState["hasSave"] == null) ? "0" : this.ViewState["hasSave"].ToString(); }
        set { this.ViewState["hasSave"] = value; }
    }

    /// <summary>
    /// Set to "1" before the audit submission is attempted, so any later click in the same page
    /// instance returns at once, even if that submission failed.
    /// </summary>
    private string HasCommit
    {
        get { return (this.ViewState["hasCommit"] == null) ? "0" : this.ViewState["hasCommit"].ToString(); }
        set { this.ViewState["hasCommit"] = value; }
    }

    /// <summary>
    /// The op query value kept in ViewState. If op is absent from the query, null is stored and the
    /// getter yields "view". That value matches no case in SetControlDisplay, so every action
    /// button stays hidden.
    /// </summary>
    private string OP
    {
        get { return (this.ViewState["OP"] == null) ? "view" : this.ViewState["OP"].ToString(); }
        set { this.ViewState["OP"] = value; }
    }

    /// <summary>
    /// Starts at 0 when unset. BindData fills it from MKT_AUDIT_STATUS and SetAuditStatus updates
    /// it. btnSave_Click resets it to 0 because DoSave writes 0 to the record.
    /// </summary>
    private int AuditStatus
    {
        get { return (this.ViewState["AuditStatus"] == null) ? 0 : Convert.ToInt32(this.ViewState["AuditStatus"]); }
        set { this.ViewState["AuditStatus"] = value; }
    }
    /// <summary>
    /// Starts at 0 when unset and is filled from MKT_STATUS_CD. The workflow buttons move it 0→1
    /// (Effect), 1→5 (Execute) and 5→6 (Complete), each only after UpdateStatus succeeds.
    /// </summary>
    private int Status
    {
        get { return (this.ViewState["Status"] == null) ? 0 : Convert.ToInt32(this.ViewState["Status"]); }
        set { this.ViewState["Status"] = value; }
    }
    #endregion
    #region Page events
    /// <summary>
    /// All setup happens on the first request. Postbacks run only the click handlers, which rely on
    /// ViewState, the hidden fields and Session restored from that setup.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry marks the response as already expired, so the browser fetches the page
        // again instead of reusing a cached copy.
        Response.Expires = -1;
        if (!this.IsPostBack)
        {
            // Drops employee selections left in the session by an earlier opening of this page.
            // This way the pickers and BindModel never start from a stale list.
            Session.Remove("MarketEmp1");
            Session.Remove("MarketEmp2");
            #region 权限
            AuthorizationReview(UserControl.MarketingInfo);
            #endregion
            // With no query parameters the page stops here. The lists stay unbound, OP stays
            // "view" and SetControlDisplay never runs.
            if (Request.QueryString.Count == 0) return;
            UIHelper.BindCodesToDdl(ddlType, "MKT_TYPE_CD", true);
            UIHelper.BindCodesToDdl(ddlStatus, "MKT_STATUS_CD", false);
            UIHelper.BindCodesToDdl(ddlAuditStatus, "Audit_SeriesAuditStatus_CD", false);
            String op = Request.QueryString["op"];
            // Kept in ViewState so SetControlDisplay can branch on it during postbacks.
            OP = op;

            #region  处理提醒
            // When the page is opened from a reminder, the reminder named by au is removed under
            // the code matching rmdType 32, 33 or 34. Any other rmdType removes nothing but still
            // sets the dialog return value.
            if (Request["rmdType"] != null && Request["au"] != null)
            {
                AwokeBL awokeBL = new AwokeBL();
                String Rmd_Audit = Request["au"].ToString();
                String Rmd_Style = Request["rmdType"].ToString();
                if (Rmd_Style == "32")
                {
                    awokeBL.RemoveRemind("", Rmd_Audit.ToString(), 828);
                }
                else if (Rmd_Style == "33")
                {
                    awokeBL.RemoveRemind("", Rmd_Audit.ToString(), 829);
                }
                else if (Rmd_Style == "34")
                {
                    awokeBL.RemoveRemind("", Rmd_Audit.ToString(), 830);
                }
                // Sets the modal dialog's return value to true, which the opening window can read
                // when this one closes.
                ExecuteClientFunction("window.returnValue=true");
            }
            #endregion
            #region 页面初始化
            String key = "";
            // New records (op "1") have no key yet. key stays empty, BindData is skipped, and the
            // picker URLs below carry an empty MsRalationKey.
            if (op != "1")
            {
                key = Request.QueryString["key"];
                CurrentMarkettingKey = key;
                ViewState["key"] = key;
            }

            // The status block after this call overwrites the "0" that InitControl writes to
            // hfStatus for new records. For op "2", hfStatus takes the status= value from the link
            // (BindData's edit link supplies it), and CheckRecoed compares that value on save.
            InitControl(op);
            if (Request.QueryString["status"] != null)
            {
                this.hfStatus.Value = Request.QueryString["status"];
            }
            else
            {
                this.hfStatus.Value = "1";
            }
            #endregion
            if (op != "1")
            {
                // Runs after InitControl, so the stored statuses reach ViewState before
                // SetControlDisplay reads them.
                BindData(key);
            }
            // Each picker dialog gets its own session name, and this page and the dialog exchange
            // the selection through it. MsSelectType=1 on the participant picker matches the type
            // 1 that BindData passes to MuiltSelectBL for participants.
            ShowModalDialog2(btnSearchEmp1, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=" + op + "&MsRalationClass=MARKETING&MsRalationKey=" + key + "&sessionName=MarketEmp1", 600, 450, true);
            ShowModalDialog2(btnSearchEmp2, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=" + op + "&MsRalationClass=MARKETING&MsRalationKey=" + key + "&MsSelectType=1&sessionName=MarketEmp2", 600, 450, true);
            // Must come before SetControlDisplay, because IsExistFlow reads the list this fills.
            BindFlowData();
            // The history links pass type=6, the same flow type BindFlowData uses. They take
            // CurrentMarkettingKey as it is now. btnSubmitToAudit_Click registers them again after
            // a submission.
            ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + this.CurrentMarkettingKey + "&type=6", 620, 400, true);
            ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + this.CurrentMarkettingKey + "&type=6", 620, 400, true);
            SetControlDisplay();
        }
    }

    #endregion

    #region Page private methods
    /// <summary>
    /// 设置页面按钮
    /// </summary>
    private void SetControlDisplay()
    {
        // Syncs the two status lists first. It then hides every action button and disables both
        // pickers, so each branch below only turns on what applies.
        SetStatusVal();
        btnSubmitToAudit.Visible = false;
        btnEffect.Visible = false;
        btnExcute.Visible = false;
        btnCompleted.Visible = false;
        btnSave.Visible = false;
        topEditDiv.Visible = false;
        btnClose.Visible = false;
        divRecords.Visible = false;
        divFlow.Visible = false;
        btnSearchEmp1.Enabled = false;
        btnSearchEmp2.Enabled = false;
        // For example, OP "0" with AuditStatus 0, a flow available and Status 0 shows Submit, the
        // flow list and the edit link. The same record with no flow shows Effect instead, which
        // moves it to status 1 without an audit.
        switch (OP)
        {
            // View mode: with audit status 0, the buttons offered depend on whether a flow exists
            // and on Status.
            case "0":
                switch (AuditStatus)
                {
                    case 0:
                        if (IsExistFlow)
                        {
                            if (Status.Equals(0))
                            {
                                btnSubmitToAudit.Visible = true;
                                divFlow.Visible = true;
                                ddlFlow.Enabled = true;
                                topEditDiv.Visible = true;
                            }
                            else if (Status.Equals(1))
                            {
                                btnExcute.Visible = true;
                            }
                            else if (Status.Equals(5))
                            {
                                btnCompleted.Visible = true;
                            }
                        }
                        else
                        {
                            if (Status.Equals(0))
                            {
                                btnEffect.Visible = true;
                                topEditDiv.Visible = true;
                            }
                            else if (Status.Equals(1))
                            {
                                btnExcute.Visible = true;
                            }
                            else if (Status.Equals(5))
                            {
                                btnCompleted.Visible = true;
                            }
                        }
                        btnClose.Visible = true;
                        break;
                    // With audit status 1, Execute or Complete is offered according to Status,
                    // together with the audit history.
                    case 1:
                        if (Status.Equals(1))
                        {
                            btnExcute.Visible = true;
                        }
                        else if (Status.Equals(5))
                        {
                            btnCompleted.Visible = true;
                        }
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;

                    // 2 is the value SetAuditStatus writes after a successful submission. While in
                    // that state only Close and the audit history are shown.
                    case 2:
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    // With audit status 3 the edit link is offered again, together with the audit
                    // history.
                    case 3:
                        topEditDiv.Visible = true;
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;

                }
                break;
            // New-record mode. Before the first save only Save, Close and the pickers appear.
            // After DoSave, HasSave is "1" and AuditStatus is 0, so the audit-status-0 rules below
            // apply and the status lists become visible.
            case "1":
                if (HasSave == "1")
                {
                    switch (AuditStatus)
                    {
                        case 0:
                            if (IsExistFlow)
                            {
                                if (Status.Equals(0))
                                {
                                    btnSubmitToAudit.Visible = true;
                                    divFlow.Visible = true;
                                    ddlFlow.Enabled = true;
                                    topEditDiv.Visible = true;
                                }
                                else if (Status.Equals(1))
                                {
                                    btnExcute.Visible = true;
                                }
                                else if (Status.Equals(5))
                                {
                                    btnCompleted.Visible = true;
                                }
                            }
                            else
                            {
                                if (Status.Equals(0))
                                {
                                    btnEffect.Visible = true;
                                    topEditDiv.Visible = true;
                                }
                                else if (Status.Equals(1))
                                {
                                    btnExcute.Visible = true;
                                }
                                else if (Status.Equals(5))
                                {
                                    btnCompleted.Visible = true;
                                }
                            }
                            btnClose.Visible = true;
                            lblStaus.Visible = true;
                            ddlStatus.Visible = true;
                            lblAuditStatus.Visible = true;
                            ddlAuditStatus.Visible = true;
                            break;
                        // Audit status 1 turns nothing back on, so all action buttons stay hidden.
                        case 1:
                            break;
                        // After a submission AuditStatus is 2, leaving only Close and the audit
                        // history.
                        case 2:
                            btnClose.Visible = true;
                            divRecords.Visible = true;
                            break;
                    }
                }
                else
                {
                    btnSearchEmp1.Enabled = true;
                    btnSearchEmp2.Enabled = true;
                    btnSave.Visible = true;
                    btnClose.Visible = true;
                    lblStaus.Visible = false;
                    ddlStatus.Visible = false;
                    lblAuditStatus.Visible = false;
                    ddlAuditStatus.Visible = false;
                }
                break;
            // Edit mode. Until a save succeeds in this visit, Save and the pickers are offered.
            // After that, the workflow buttons follow the same rules as in view mode.
            case "2":
                switch (AuditStatus)
                {
                    case 0:
                        if (HasSave == "1")
                        {
                            if (IsExistFlow)
                            {
                                if (Status.Equals(0))
                                {
                                    btnSubmitToAudit.Visible = true;
                                    divFlow.Visible = true;
                                    ddlFlow.Enabled = true;
                                    topEditDiv.Visible = true;
                                }
                                else if (Status.Equals(1))
                                {
                                    btnExcute.Visible = true;
                                }
                                else if (Status.Equals(5))
                                {
                                    btnCompleted.Visible = true;
                                }
                            }
                            else
                            {
                                if (Status.Equals(0))
                                {
                                    btnEffect.Visible = true;
                                    topEditDiv.Visible = true;
                                }
                                else if (Status.Equals(1))
                                {
                                    btnExcute.Visible = true;
                                }
                                else if (Status.Equals(5))
                                {
                                    btnCompleted.Visible = true;
                                }
                            }
                            btnClose.Visible = true;
                        }
                        else
                        {
                            btnSearchEmp1.Enabled = true;
                            btnSearchEmp2.Enabled = true;
                            btnSave.Visible = true;
                            btnClose.Visible = true;
                        }
                        break;
                    case 1:
                        if (Status.Equals(1))
                        {
                            btnExcute.Visible = true;
                        }
                        else if (Status.Equals(5))
                        {
                            btnCompleted.Visible = true;
                        }
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    case 2:
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    case 3:
                        // Explicitly re-enables Save, which DoSave disables after any successful
                        // save.
                        btnSave.Visible = true;
                        btnSave.Enabled = true;
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                }
                break;
            // Read-only mode disables every control on the page and shows the department as text
            // instead of the picker. Close then needs no confirmation.
            case "3":
                ddlDept.Visible = false;
                txtDept.Visible = true;
                UIHelper.ChangeControlsEnable(this, false);
                btnClose.Visible = true;
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                break;
        }
    }
    /// <summary>
    /// 设置页面的状态显示
    /// </summary>
    private void SetStatusVal()
    {
        // Clears every current selection before setting one. A DropDownList with more than one
        // selected item throws when it renders.
        foreach (ListItem item in ddlStatus.Items)
        {
            if (item.Selected)
            {
                item.Selected = false;
            }
        }
        // If the value is not among the bound codes, nothing is selected and the list shows its
        // first item.
        ListItem statusItem = ddlStatus.Items.FindByValue(Status.ToString());
        if (statusItem != null)
        {
            statusItem.Selected = true;
        }

        foreach (ListItem item in ddlAuditStatus.Items)
        {
            if (item.Selected)
            {
                item.Selected = false;
            }
        }
        ListItem auditStatusItem = ddlAuditStatus.Items.FindByValue(AuditStatus.ToString());
        if (auditStatusItem != null)
        {
            auditStatusItem.Selected = true;
        }
    }
    /// <summary>
    /// 初始化页面控件
    /// </summary>
    /// <param name="op"></param>
    private void InitControl(String op)
    {
        // Stores op for postbacks, where DoSave decides between insert and update based on it.
        this.hfOptype.Value = op;
        if (op == "0")
        {
            // IsEnableEdit reads ViewState["key"], which Page_Load has already set for op "0". The
            // edit link shows only when the user may edit this record in its current state.
            topEditDiv.Visible = IsEnableEdit();
            // Disables every control on the page, then re-enables Close. The date boxes and
            // pickers are also switched off explicitly.
            UIHelper.ChangeControlsEnable(this, false);
            btnSearchEmp1.Enabled = false;
            btnSearchEmp2.Enabled = false;
            txtStartDT.Enabled = false;
            txtEndDT.Enabled = false;
            btnSave.Visible = false;
            btnClose.Enabled = true;
            ddlDept.Visible = false;
            txtDept.Visible = true;
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
        }
        else
        {
            // New and edit modes get a Cancel button that asks for confirmation before leaving.
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
        }
        if (op == "1")
        {
            // Shows a placeholder in the number box until DoSave writes the generated key.
            txtMarketNo.Text = GetMutillanguage("COMMON_Message_AutoNumber");
            hfStatus.Value = "0";
        }
    }
    /// <summary>
    /// 绑定流程
    /// </summary>
    private void BindFlowData()
    {
        // Lists the audit flows of type 6 that the current employee can use. An empty result hides
        // the Submit path, and SetControlDisplay offers Effect instead.
        this.ddlFlow.DataSource = auditBll.GetMyFlowOfInUserByType(this.UserInfo.EMP_EMP_NO, 6);
        this.ddlFlow.DataBind();
    }
    /// <summary>
    /// 初始化控件
    /// </summary>
    /// <param name="key"></param>
    private void BindData(String key)
    {
        // A null model means the record no longer exists. The user sees a message and the window
        // closes.
        market = marketBl.GetModel(key);
        if (market != null)
        {
            // The edit link reopens this page in mode 2 with the record's current status.
            // Page_Load stores that status in hfStatus for CheckRecoed's concurrency check.
            btnEdit.NavigateUrl = "~/MarketAnalysis/MarketingInfo.aspx?op=2&status=" + market.MKT_STATUS_CD + "&key=" + key;
            this.hfKey.Value = market.MKT_KEY;
            txtMarketNo.Text = market.MKT_KEY;
            txtMarketName.Text = market.MKT_NAME;
            if (market.MKT_TYPE_CD != null)
            {
                // A type code of 0 is not applied, so the list keeps whatever it selected when
                // bound.
                if (market.MKT_TYPE_CD != 0)
                {
                    ddlType.SelectedValue = market.MKT_TYPE_CD.ToString();
                }
            }
            if (market.MKT_CHARGE_DEPT != null)
            {
                // The department is loaded into both the picker and a read-only text box. Modes 0
                // and 3, and the state after a save, show the text box instead of the picker.
                ddlDept.SetDepartmentInfo(market.MKT_CHARGE_DEPT.FixToInt());
                DepartmentSetBL deptDal = new DepartmentSetBL();
                txtDept.Text = deptDal.GetDeptBaseInfo(market.MKT_CHARGE_DEPT.FixToInt()).DEPT_NAME;
            }
            txtTarget.Text = market.MKT_TARGET;
            txtAim.Text = market.MKT_GOAL;
            if (market.MKT_BEGIN_DATE != null)
            {
                // "{0:d}" formats with the current culture's short date pattern, with no time
                // part.
                txtStartDT.Text = string.Format("{0:d}", market.MKT_BEGIN_DATE);
            }
            if (market.MKT_END_DATE != null)
            {
                txtEndDT.Text = string.Format("{0:d}", market.MKT_END_DATE);
            }

            if (market.MKT_EXPECTED_CHARGE != null)
            {
                txtBudget.Amount = System.Convert.ToDecimal(market.MKT_EXPECTED_CHARGE);
            }
            if (market.MKT_EXPECTED_OPPORTUNITIES != null)
            {
                txtEstdOpp.Text = market.MKT_EXPECTED_OPPORTUNITIES.ToString();
            }
            // Both statuses are copied only when MKT_STATUS_CD has a value. Otherwise they stay at
            // their ViewState default of 0.
            if (market.MKT_STATUS_CD != null)
            {
                AuditStatus = market.MKT_AUDIT_STATUS;
                Status = (int)market.MKT_STATUS_CD;
                // The row of actual expenses and opportunities appears only at status 5 or 6, the
                // values set by Execute and Complete.
                if (market.MKT_STATUS_CD == 5 || market.MKT_STATUS_CD == 6)
                {
                    trReal.Visible = true;
                    if (market.MKT_REAL_CHARGE != null)
                    {
                        txtRealExpense.Amount = System.Convert.ToDecimal(market.MKT_REAL_CHARGE);
                    }
                    if (market.MKT_REAL_OPPORTUNITIES != null)
                    {
                        txtRealOpp.Text = market.MKT_REAL_OPPORTUNITIES.ToString();
                    }
                }
            }
            txtDescription.Text = market.MKT_DESC;
            // Leaders are selection type 0 and participants type 1 under relation class MARKETING.
            // The display text and the model lists are both loaded, and the lists go into Session
            // under the names given to the picker dialogs.
            MuiltSelectBL bllMulselEmp = new MuiltSelectBL();
            txtLeader.Text = bllMulselEmp.GetSelectString("MARKETING", key, 0);
            Session["MarketEmp1"] = bllMulselEmp.GetSelectModels("MARKETING", key, 0);
            txtParticipant.Text = bllMulselEmp.GetSelectString("MARKETING", key, 1);
            Session["MarketEmp2"] = bllMulselEmp.GetSelectModels("MARKETING", key, 1);
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
        }
    }
    /// <summary>
    /// 绑定数据到model
    /// </summary>
    private void BindModel()
    {
        // With a key, the stored record is reloaded so fields not on the form keep their stored
        // values. Without one, the page's new instance is filled.
        if (!string.IsNullOrEmpty(this.hfKey.Value))
        {
            market = marketBl.GetModel(this.hfKey.Value);
        }
        market.MKT_NAME = txtMarketName.Text.Trim();
        // SelectedIndex is -1 only when the list has no items, and in that case the type is left
        // alone.
        if (ddlType.SelectedIndex > -1)
        {
            market.MKT_TYPE_CD = Method.FixToInt(ddlType.SelectedValue);
        }
        market.MKT_TARGET = txtTarget.Text.Trim();
        market.MKT_GOAL = txtAim.Text.Trim();
        // Dates, budget and expected opportunities are written only when their box has text.
        // Clearing a box during an edit therefore keeps the stored value.
        if (!string.IsNullOrWhiteSpace(txtStartDT.Text.Trim()))
        {
            market.MKT_BEGIN_DATE = Method.FixToDateTime(txtStartDT.Text.Trim());
        }
        if (!string.IsNullOrWhiteSpace(txtEndDT.Text.Trim()))
        {
            market.MKT_END_DATE = Method.FixToDateTime(txtEndDT.Text.Trim());
        }
        if (!string.IsNullOrWhiteSpace(this.txtBudget.Text.Trim()))
        {
            market.MKT_EXPECTED_CHARGE = txtBudget.Text.Trim().FixToDec();
        }
        if (!string.IsNullOrWhiteSpace(this.txtEstdOpp.Text.Trim()))
        {
            market.MKT_EXPECTED_OPPORTUNITIES = txtEstdOpp.Text.Trim().FixToInt();
        }
        market.MKT_DESC = txtDescription.Text.Trim();
        if (!string.IsNullOrEmpty(txtRealExpense.Text.Trim()))
        {
            market.MKT_REAL_CHARGE = Method.FixToDec(txtRealExpense.Text.Trim());
        }
        // The department is taken only when the picker reports a name.
        if (!string.IsNullOrEmpty(ddlDept.deptName))
        {
            market.MKT_CHARGE_DEPT = ddlDept.deptID.FixToInt();
        }
        // The leader and participant lists are replaced only after a picker callback has run on
        // this page. Otherwise the model keeps the lists returned by GetModel.
        if (this.hfChange1.Value == "1")
        {
            if (Session["MarketEmp1"] != null)
            {
                List<MultiSelect> mulSelEmp = new List<MultiSelect>();
                mulSelEmp = Session["MarketEmp1"] as List<MultiSelect>;
                market.MKT_PRINCIPAL = mulSelEmp;
            }
        }
        if (this.hfChange2.Value == "1")
        {
            if (Session["MarketEmp2"] != null)
            {
                List<MultiSelect> mulSelEmp = new List<MultiSelect>();
                mulSelEmp = Session["MarketEmp2"] as List<MultiSelect>;
                market.MKT_PARTICIPANT = mulSelEmp;
            }
        }
        // Both fields are set to the current employee on every save, edits included.
        market.MKT_CREATE_BY = this.UserInfo.EMP_EMP_NO;
        market.MKT_LST_MAINT_BY = this.UserInfo.EMP_EMP_NO;
    }
    #endregion

    #region Click events
    /// <summary>
    /// 提交审核
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmitToAudit_Click(object sender, EventArgs e)
    {
        // A second click in the same page instance returns here. HasCommit is set before the
        // outcome is known, so even a failed submission blocks a retry until the page is reopened.
        if (HasCommit == "1")
        {
            return;
        }
        this.HasCommit = "1";
        // Only the key and maintainer are filled. hfKey comes from BindData or DoSave, so the
        // record has to be stored before it can be submitted.
        Marketing Entyity = new Marketing();
        Entyity.MKT_KEY = hfKey.Value;
        Entyity.MKT_LST_MAINT_BY = this.UserInfo.EMP_EMP_NO;
        if (auditBll.SubmitFlowToAudit(CurrentAuditFlowKey, this.UserInfo.EMP_EMP_NO, FlowType.MarketAnalysis, this.UserInfo.EMP_DEPT_NO, Entyity.MKT_KEY) == true)
        {
            // On success the audit status becomes 2, both in the record and in ViewState.
            // SetControlDisplay then offers only Close and the history.
            SetAuditStatus(Entyity.MKT_KEY, 2);
            // Sends a reminder to the auditor of the flow's first phase. Any exception here is
            // swallowed, so a submission that already succeeded still updates the page.
            try
            {
                FlowBLL flowBll = new FlowBLL();
                FLOW_PHASE phase = flowBll.GetFirstPhaseByFlowKey(CurrentAuditFlowKey);
                AUDIT audit = new AUDIT();
                audit.AU_REL_KEY = Entyity.MKT_KEY;
                AuditRemind remind = new AuditRemind();
                remind.SendMarketActivityAuditReminder(audit, phase.FLOW_AUDITOR, 1);
            }
            catch
            {

            }
            // Registers the history links again so they use the current key.
            ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + this.CurrentMarkettingKey + "&type=6", 620, 400, true);
            ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + this.CurrentMarkettingKey + "&type=6", 620, 400, true);
            lblMsg.Text = GetMutillanguage("MarketAnalysis_SubmitOK");
            btnSearchEmp1.Enabled = false;
            SetControlDisplay();
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            lblMsg.Text = GetMutillanguage("MarketAnalysis_SubmitFail");
        }
    }
    /// <summary>
    /// 生效
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param> 
    protected void btnEffect_Click(object sender, EventArgs e)
    {
        //更新状态
        if (SetStatus(CurrentMarkettingKey, 1) == true)
        {
            lblMsg.Text = GetMutillanguage("SalesBehavior_Effect_Success");
            SetControlDisplay();
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            lblMsg.Text = GetMutillanguage("SalesBehavior_Effect_Fail");
        }
    }
    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // After a successful save, HasSave blocks a second insert or update from the same page
        // instance.
        if (HasSave == "1")
            return;
        bool flag = DoSave();
        if (flag == true)
        {
            this.lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
        }
        //审核状态
        AuditStatus = 0;
        //营销对象状态
        Status = 0;
        SetControlDisplay();
    }

    #endregion
    #region check
    /// <summary>
    /// 保存
    /// </summary>
    private bool DoSave()
    {
        // Each required field is checked before returning. Every empty one gets its validator
        // marked invalid, so all missing fields are flagged in the same round trip.
        this.lblMsg.Text = "";
        bool valiFlag = true;
        #region 判断开始结束日期
        if (string.IsNullOrWhiteSpace(txtMarketName.Text.Trim()))
        {
            this.Req1.IsValid = false;
            valiFlag = false;
        }
        if (string.IsNullOrWhiteSpace(txtStartDT.Text.Trim()))
        {
            Req3.IsValid = false;
            valiFlag = false;
        }
        if (string.IsNullOrWhiteSpace(txtEndDT.Text.Trim()))
        {
            Req4.IsValid = false;
            valiFlag = false;
        }
        if (string.IsNullOrWhiteSpace(txtLeader.Text.Trim()))
        {
            Req5.IsValid = false;
            valiFlag = false;
        }
        if (valiFlag == false)
            return false;
        #endregion
        string optype = this.hfOptype.Value;
        // In edit mode the concurrency check runs first. It ends the save if the record was
        // deleted or its status changed since the page was opened.
        if (optype == "2")
        {
            if (!CheckRecoed()) return false;
        }
        BindModel();
        // Writes the parsed amounts back through Amount, so the boxes show the values as they will
        // be stored.
        if (market.MKT_EXPECTED_CHARGE != null)
        {
            txtBudget.Amount = System.Convert.ToDecimal(market.MKT_EXPECTED_CHARGE);
        }
        if (market.MKT_REAL_CHARGE != null)
        {
            txtRealExpense.Amount = System.Convert.ToDecimal(market.MKT_REAL_CHARGE);
        }
        if (optype == "1")
        {
            //执行新增操作
            market.MKT_KEY = IDGenerator.GetID(AutoIDType.MKT_KEY);
            //状态为0表示新建
            market.MKT_STATUS_CD = 0;
            market.MKT_AUDIT_STATUS = 0;
            this.hfKey.Value = market.MKT_KEY;
            bool flag = marketBl.Add(market);
            if (flag == true)
            {
                btnSave.Enabled = false;
                btnEdit.NavigateUrl = "~/MarketAnalysis/MarketingInfo.aspx?op=2&status=" + market.MKT_STATUS_CD + "&key=" + market.MKT_KEY;
                LogHelper.WriteBusinessLog(LogClass.Marketing, market.MKT_KEY, this.UserInfo.EMP_EMP_NO, LogEditType.增加);
                ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                // Both session lists are cleared after a save. The pickers are re-registered with
                // op=0 and the record's key, so they open against the stored selection.
                Session.Remove("MarketEmp1");
                Session.Remove("MarketEmp2");
                ShowModalDialog2(btnSearchEmp1, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=0&MsRalationClass=MARKETING&MsRalationKey=" + market.MKT_KEY + "&sessionName=MarketEmp1", 600, 450, true);
                ShowModalDialog2(btnSearchEmp2, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=0&MsRalationClass=MARKETING&MsRalationKey=" + market.MKT_KEY + "&MsSelectType=1&sessionName=MarketEmp2", 600, 450, true);
                UIHelper.ChangeControlsEnable(this, false);
                HasSave = "1";
                ddlDept.Visible = false;
                txtDept.Visible = true;
                txtStartDT.Enabled = false;
                txtEndDT.Enabled = false;
                this.txtMarketNo.Text = market.MKT_KEY;
                // ViewState["key"] must be set before IsEnableEdit runs below, because it reads
                // that entry.
                ViewState["key"] = market.MKT_KEY;
                CurrentMarkettingKey = market.MKT_KEY;
                topEditDiv.Visible = IsEnableEdit();
                return true;
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                return false;
            }
        }
        else
        {
            //执行更新操作  
            //状态为0表示新建
            market.MKT_STATUS_CD = 0;
            market.MKT_AUDIT_STATUS = 0;
            bool flag = marketBl.Update(market);
            if (flag == true)
            {
                LogHelper.WriteBusinessLog(LogClass.Marketing, market.MKT_KEY, this.UserInfo.EMP_EMP_NO, LogEditType.修改);
                btnSave.Enabled = false;
                ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                Session.Remove("MarketEmp1");
                Session.Remove("MarketEmp2");
                ShowModalDialog2(btnSearchEmp1, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=0&MsRalationClass=MARKETING&MsRalationKey=" + market.MKT_KEY + "&sessionName=MarketEmp1", 600, 450, true);
                ShowModalDialog2(btnSearchEmp2, "COMMON_LABEL_EMP_SELECT", "SystemSetting/MuiltEmp.aspx?op=0&MsRalationClass=MARKETING&MsRalationKey=" + market.MKT_KEY + "&MsSelectType=1&sessionName=MarketEmp2", 600, 450, true);
                UIHelper.ChangeControlsEnable(this, false);
                HasSave = "1";
                ddlDept.Visible = false;
                txtDept.Visible = true;
                txtStartDT.Enabled = false;
                txtEndDT.Enabled = false;
                topEditDiv.Visible = IsEnableEdit();
                return true;
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                return false;
            }
        }
    }
    /// <summary>
    /// Compares the stored status with hfStatus, captured when the page opened. For example, if the
    /// page opened with status=0 and the record has since moved to 1, "1" ≠ "0", so the user sees a
    /// message and the window closes.
    /// </summary>
    private bool CheckRecoed()
    {
        market = marketBl.GetModel(this.hfKey.Value);
        if (market != null)
        {
            //判断数据是否已被修改
            if (market.MKT_STATUS_CD.ToString() != this.hfStatus.Value)
            {
                Session.Remove("MarketEmp1");
                Session.Remove("MarketEmp2");
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return false;
            }
            return true;
        }
        else
        {
            Session.Remove("MarketEmp1");
            Session.Remove("MarketEmp2");
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }
    /// <summary>
    /// 判断权限，返回是否可以编辑
    /// </summary>
    /// <returns></returns>
    protected bool IsEnableEdit()
    {
        // Requires ViewState["key"] to be set. Editing is allowed only with the Edit right, when
        // status is not 1 and audit status is neither 1 nor 2. Status 5 with audit status 0
        // therefore still allows editing.
        string key = ViewState["key"].ToString();
        bool right = false;
        // This local variable shadows the page's market field, so the working entity is left
        // untouched.
        Marketing market = marketBl.GetModel(key);
        bool authorFlag = Authorization.Validate(this.UserInfo.USER_ID, UserControl.MarketingInfo, Operate.Edit);
        if (market != null)
        {
            int statusCD = Method.FixToInt(market.MKT_STATUS_CD);
            if (authorFlag)
            {
                if (market.MKT_STATUS_CD != 1 && market.MKT_AUDIT_STATUS != 1 && market.MKT_AUDIT_STATUS != 2)
                {
                    right = true;
                }
            }
        }
        return right;
    }
    #endregion

    #region 执行完成
    protected void btnExcute_Click(object sender, EventArgs e)
    {
        // Moves status 1 to 5. SetControlDisplay offers this button only while Status is 1.
        if (SetStatus(CurrentMarkettingKey, 5) == true)
        {
            lblMsg.Text = GetMutillanguage("MarketAnalysis_ExecuteOK");
            SetControlDisplay();
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            lblMsg.Text = GetMutillanguage("MarketAnalysis_ExecuteFail");
        }
    }
    protected void btnCompleted_Click(object sender, EventArgs e)
    {
        //更新状态
        if (SetStatus(CurrentMarkettingKey, 6) == true)
        {
            lblMsg.Text = GetMutillanguage("MarketAnalysis_CompleteOK");
            SetControlDisplay();
            ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            lblMsg.Text = GetMutillanguage("MarketAnalysis_CompleteFail");
        }
    }
    #endregion
    #region 变更状态
    private bool SetAuditStatus(string marketKey, int status)
    {
        // ViewState changes only after the database update succeeds. A failed update leaves the
        // page showing its previous state.
        if (marketBl.UpdateAuditStatus(marketKey, status) == true)
        {
            this.AuditStatus = status;
            return true;
        }
        return false;
    }

    private bool SetStatus(string marketKey, int status)
    {
        if (marketBl.UpdateStatus(marketKey, status) == true)
        {
            this.Status = status;
            return true;
        }
        return false;
    }
    #endregion

    #region
    /// <summary>
    /// The picker dialog leaves its selection in Session["MultiSelect"]. The names are joined with
    /// ";" and the leading separator is then removed; for names A and B, ";A;B" becomes "A;B". An
    /// empty selection clears the text and stores the empty list.
    /// </summary>
    protected void btnSearchEmp1_Click(object sender, EventArgs e)
    {
        hfChange1.Value = "1";
        if (Session["MultiSelect"] != null)
        {
            string empNames = string.Empty;
            List<MultiSelect> msEmp = new List<MultiSelect>();
            msEmp = Session["MultiSelect"] as List<MultiSelect>;
            if (msEmp.Count > 0)
            {
                foreach (MultiSelect emp in msEmp)
                {
                    empNames = empNames + ";" + emp.MS_SELECT_NM;
                }
                Session.Remove("MultiSelect");
                empNames = empNames.Remove(0, 1);
            }
            txtLeader.Text = empNames;
            Session["MarketEmp1"] = msEmp;
        }
    }
    /// <summary>
    /// 选人2
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearchEmp2_Click(object sender, EventArgs e)
    {
        // Same handling as the leader picker, but the result goes to the participants text box and
        // Session["MarketEmp2"], and hfChange2 is marked.
        hfChange2.Value = "1";
        if (Session["MultiSelect"] != null)
        {
            string empNames = string.Empty;
            List<MultiSelect> msEmp = new List<MultiSelect>();
            msEmp = Session["MultiSelect"] as List<MultiSelect>;
            if (msEmp.Count > 0)
            {
                foreach (MultiSelect emp in msEmp)
                {
                    empNames = empNames + ";" + emp.MS_SELECT_NM;
                }
                Session.Remove("MultiSelect");
                empNames = empNames.Remove(0, 1);
            }
            txtParticipant.Text = empNames;
            Session["MarketEmp2"] = msEmp;
        }
    }
    #endregion
}
