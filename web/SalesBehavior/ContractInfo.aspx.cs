/*
 * Backs a web page that creates, edits, views and moves forward a sales contract tied to one
 * order. It loads the contract and its order into form controls, keeps the payment plan as a
 * DataTable in session and the attachment list as a DataTable in ViewState, and writes both back
 * on save. Page state lives in ViewState properties: the mode from the op query value, the
 * contract status, the audit status and the saved flag. SetControlDisplay turns that state into
 * button, column and panel visibility, and runs from Page_Load, after state-changing handlers and
 * again in OnPreRender. Pending edits are flagged rather than applied: payment rows use
 * LOAD_STATUS and attachment rows use AT_STATUS, and the grids hide rows flagged 2. Other handlers
 * submit the contract to an audit flow, make it effective, close it as won or mark it void.
 */
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.Entities.SystemSetting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class SalesBehavior_ContractInfo : PageBase, IRequiresSessionState
{
    #region 变量
    /// <summary>
    /// Its NavigateUrl is set to reopen this page in edit mode for the current contract. Its
    /// container topEditDiv is shown only where SetControlDisplay or a save handler finds editing
    /// allowed.
    /// </summary>
    protected KYHyperLink btnEdit;
    protected HtmlGenericControl topEditDiv;

    /// <summary>
    /// imgHistory and lblHistory open the audit record dialog for this contract. Their container
    /// divRecords is shown by SetControlDisplay for the audit-status branches other than 0.
    /// </summary>
    protected HtmlImage imgHistory;
    protected KYlabel lblHistory;
    protected HtmlGenericControl divRecords;

    /// <summary>
    /// historyIMG and historylbl open the remittance history dialog. historydiv is hidden for a
    /// new, unsaved contract and in readonly mode, and ADD_Contract shows it after the first save.
    /// </summary>
    protected HtmlInputImage historyIMG;
    protected KYLinkButton historylbl;
    protected HtmlGenericControl historydiv;

    protected KYlabel lblcatract;
    protected TextBox txtcontractNo;

    protected KYlabel lblSignDT;
    protected DatePicker txtSignDate;
    protected KYRequiredFieldValidator signdt;

    protected KYlabel lblsignor;
    protected TextBox txtsignor;
    protected Button btnSerchEMP;
    protected KYRequiredFieldValidator reqEMP;

    protected KYlabel lblcust;
    protected TextBox txtCustName;
    protected KYRequiredFieldValidator reqcust;

    protected KYlabel lblcontact;
    protected TextBox txtcontact;

    protected KYlabel KYlabel7;
    protected TextBox txtContractSubject;

    protected KYlabel lbladress;
    protected TextBox txtcustadress;

    protected KYlabel KYlabel1;
    protected TextBox txtSales;

    protected KYlabel lblorder;
    protected TextBox txtorderno;
    protected Button btnseachorderno;
    protected KYRequiredFieldValidator reqorder;

    protected KYlabel KYlabel2;
    protected TextBox txtAmount;

    protected KYlabel KYlabel20;
    protected DropDownList drpInvoiceType;

    protected KYlabel lblStatus;
    protected DropDownList ddlStatus;
    /// <summary>
    /// Holds the signer's employee number. Page_Load names it, together with txtsignor, as the
    /// return target of the employee picker. It is copied into SC_SIGNED_EMP_NO on save.
    /// </summary>
    protected HtmlInputHidden Signorno;

    //审核状态
    protected KYlabel lblAuditStatus;
    protected DropDownList ddlAuditStatus;

    protected KYlabel lbleffectDT;
    protected TextBox txteffectDT;

    protected KYlabel KYlabel4;

    //客户编号
    protected HtmlInputHidden CID;

    //产品
    protected KYGridView gvorderList;
    protected HtmlGenericControl quotProdHeader;

    //支付条款
    protected KYlabel KYlabel3;
    protected HtmlInputHidden oppkey;
    /// <summary>
    /// Payment-plan grid. Columns 0 and 1 are shown only while the plan is editable. Mullanguage
    /// labels columns 2 to 6, and ADD_ContractPayItems reads amounts from cell 4 by position.
    /// </summary>
    protected KYGridView gvPayterms;
    protected KYButton btnNew;
    protected KYButton btndel;
    /// <summary>
    /// lbl1 and lbl2 receive the paid and unpaid totals built by ShowPaidAmount.
    /// </summary>
    protected Label lbl1;
    protected Label lbl2;

    protected KYlabel KYlabel5;

    //付款条件
    protected KYlabel lblterms;
    protected KYlabel KYlabel6;
    protected TextBox txtremark;

    //附件上传
    protected KYlabel lblRelatedFile;
    protected FileUpload RelatedFile;
    protected KYButton btnUpload;
    protected KYlabel filelen;
    /// <summary>
    /// Row holding the upload controls. Like attachment column 2 (the delete column), it is visible
    /// only in the editable branches of SetControlDisplay.
    /// </summary>
    protected HtmlTableRow trUpload;
    protected KYGridView gvContractAttachment;

    //正在办理的流程
    protected KYlabel KYlabel19;
    /// <summary>
    /// Lists the contract flows this user can start. Its item count drives IsExistFlow, and its
    /// selected value is the flow that submission uses.
    /// </summary>
    protected DropDownList ddlFlow;
    protected HtmlGenericControl divFlow;

    //提示消息
    protected KYlabel MessageInfo;
    protected KYlabel lblFileUp;

    //处理按钮
    protected HiddenField hfShow;//是否显示付款信息打钩
    protected KYButton btnSubmitToAudit;//提交到审核
    protected KYButton btnEffect;//生效
    protected KYButton btnEndCase;//赢单
    protected KYButton btnSave;//保存
    protected KYButton btnInvalid;//作废
    protected KYButton btnClose;//关闭
    protected HiddenField hfSrKey;//销售机会key提供给审核
    protected HiddenField hfLostWarnMsg;//确认作废对话框文本

    protected HtmlForm form1;

    /// <summary>
    /// Business objects shared by the handlers of one request. ContractBL and orderBL, by contrast,
    /// are created locally where they are used.
    /// </summary>
    private AttachmentBl attBll = new AttachmentBl();
    private AuditFlowBLL auditBll = new AuditFlowBLL();
    private FlowBLL flowBll = new FlowBLL();

    #endregion

    #region 属性
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }
    protected new ASP.Global ApplicationInstance
    {
        get
        {
            return (ASP.Global)Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// True when at least one contract flow was bound to ddlFlow. SetControlDisplay uses it to
    /// choose between the submit-to-audit buttons and the direct effect button.
    /// </summary>
    private bool IsExistFlow
    {
        get
        {
            if (this.ddlFlow.Items.Count <= 0)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Selected flow key parsed with Method.FixToInt. btnSubmitToAudit_Click refuses to submit when
    /// this is 0.
    /// </summary>
    private int CurrentAuditFlowKey
    {
        get { return Method.FixToInt(this.ddlFlow.SelectedValue); }
    }
    /// <summary>
    /// Audit status kept in ViewState across postbacks, 0 when unset. InitControls loads it from
    /// SC_AUDIT_STATUS, and SetAuditStatus or a successful save replaces it.
    /// </summary>
    private int AuditStatus
    {
        get
        {
            if (ViewState["AuditStatus"] != null)
            {
                return Convert.ToInt32(ViewState["AuditStatus"]);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            ViewState["AuditStatus"] = value;
        }
    }
    /// <summary>
    /// Page mode from the op query value: "new", "edit", "view" or "readonly". It is empty until
    /// Page_Load stores it, and SetControlDisplay shows nothing specific for any other value.
    /// </summary>
    private string OP
    {
        get
        {
            if (this.ViewState["OP"] == null)
            {
                return "";
            }
            else
            {
                return this.ViewState["OP"].ToString();
            }
        }
        set
        {
            this.ViewState["OP"] = value;
        }
    }
    /// <summary>
    /// Contract number from the key query value. After the first save of a new contract,
    /// btnSave_Click replaces it with the generated number. Dialog URLs and the ChanceStatus lookup
    /// read it.
    /// </summary>
    private string CurrentContractNo
    {
        get
        {
            if (ViewState["CurrentContractNo"] != null)
            {
                return ViewState["CurrentContractNo"].ToString();
            }
            else
            {
                return "";
            }
        }
        set
        {
            ViewState["CurrentContractNo"] = value;
        }
    }
    /// <summary>
    /// Contract status in ViewState, 0 when unset. InitControls loads it from SC_STATUS. SetStatus,
    /// the save handler, btnEndCase_Click (2) and btnInvalid_Click (3) change it.
    /// </summary>
    private int Status
    {
        get
        {
            int status = 0;
            if (ViewState["Status"] != null)
            {
                status = Convert.ToInt32(ViewState["Status"]);
            }
            return status;
        }
        set
        {
            ViewState["Status"] = value;
        }
    }
    /// <summary>
    /// Status of the linked sales record, used by the Is...Enable checks. A value cached in
    /// ViewState wins. Otherwise every read runs a fresh query, so SetControlDisplay can trigger
    /// several database calls per request.
    /// </summary>
    private int ChanceStatus
    {
        get
        {
            int status = 0;
            if (this.ViewState["ChanceStatus"] != null)
            {
                status = Method.FixToInt(this.ViewState["ChanceStatus"]);
            }
            else
            {
                int iTotal = 0;
                // Single quotes are doubled so the contract number stays inside the N'...' literal
                // of the filter fragment passed to GetList.
                string orderStr = " AND a.SC_NO = N'" + this.CurrentContractNo.Replace("'", "''") + "' ";
                ContractBL bll = new ContractBL();
                // Takes SRF_STATUS from the first row returned for this contract number. When no
                // row comes back, the status stays 0.
                DataTable dtTEMP = bll.GetList(1, orderStr, "", ref iTotal, base.UserInfo.EMP_EMP_NO);
                if (dtTEMP.Rows.Count > 0)
                {
                    status = Method.FixToInt(dtTEMP.Rows[0]["SRF_STATUS"].ToString());
                }
            }
            return status;
        }
        set
        {
            this.ViewState["ChanceStatus"] = value;
        }
    }

    /// <summary>
    /// Contract execute permission, checked once on first load and carried in ViewState.
    /// InvalidAuth is copied from it.
    /// </summary>
    protected bool ExecuteAuth
    {
        get
        {
            if (this.ViewState["ExecuteAuth"] == null)
            {
                return false;
            }
            return (bool)this.ViewState["ExecuteAuth"];
        }
        set { this.ViewState["ExecuteAuth"] = value; }
    }

    /// <summary>
    /// "1" once ADD_Contract or UPDATE_Contract has succeeded in this page, otherwise "0". In new
    /// and edit modes SetControlDisplay uses it to switch from the editable layout to the post-save
    /// layout.
    /// </summary>
    private string HasSave
    {
        get
        {
            if (this.ViewState["hasSave"] != null)
            {
                return this.ViewState["hasSave"].ToString();
            }
            return "0";
        }
        set { this.ViewState["hasSave"] = value; }
    }

    /// <summary>
    /// Set to "1" at the start of the first submit click. Every later click in the same page then
    /// returns at once, even when that first submission failed.
    /// </summary>
    private string HasCommit
    {
        get
        {
            if (this.ViewState["hasCommit"] != null)
            {
                return this.ViewState["hasCommit"].ToString();
            }
            return "0";
        }
        set { this.ViewState["hasCommit"] = value; }
    }

    /// <summary>
    /// Whether the user may void the contract. ShowInvalidButton will not show btnInvalid without
    /// it.
    /// </summary>
    private bool InvalidAuth
    {
        get
        {
            if (this.ViewState["InvalidAuth"] == null)
            {
                return false;
            }
            return (bool)this.ViewState["InvalidAuth"];
        }
        set { this.ViewState["InvalidAuth"] = value; }
    }

    #endregion

    #region 页面事件
    /// <summary>
    /// 数据绑定后执行
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e)
    {
        // Runs after all postback event handlers, so visibility reflects any state those handlers
        // changed, not only the state seen during Page_Load.
        base.OnPreRender(e);
        this.SetControlDisplay();
    }

    /// <summary>
    /// 控件显示控制
    /// </summary>
    private void SetControlDisplay()
    {
        // Syncs the two status lists to the ViewState values before any branch decides whether to
        // show them.
        SetStatusVal();

        //初始化
        topEditDiv.Visible = false;
        btnSubmitToAudit.Visible = false;
        btnEndCase.Visible = false;
        btnSave.Visible = false;
        btnEffect.Visible = false;
        ShowInvalidButton(false);
        btnClose.Visible = false;

        this.divRecords.Visible = false;
        divFlow.Visible = false;
        ddlFlow.Enabled = true;

        //查找控件
        this.btnseachorderno.Enabled = false;
        this.btnSerchEMP.Enabled = false;
        // The picker buttons get a default cursor while disabled; the editable branches clear this
        // style again.
        this.btnseachorderno.Style["Cursor"] = "Default";
        this.btnSerchEMP.Style["Cursor"] = "Default";
        this.txtSignDate.Enabled = false;

        //支付条项
        this.gvPayterms.Columns[0].Visible = false;
        this.gvPayterms.Columns[1].Visible = false;
        this.btnNew.Visible = false;
        this.btndel.Visible = false;

        //上传附件
        this.trUpload.Visible = false;
        // Column 2 holds the attachment delete links. Column 1's header border is recoloured while
        // column 2 is hidden.
        this.gvContractAttachment.Columns[2].Visible = false;
        this.gvContractAttachment.Columns[1].HeaderStyle.BorderColor = Color.FromName("#EAEAEA");

        // Visibility is decided by mode first, then by AuditStatus, then by Status. Example: OP
        // "view", AuditStatus 0, no flows and Status 1 shows btnEffect when IsEffectEnable passes,
        // the edit link when IsEnableEdit passes, and btnClose.
        switch (OP)
        {
            case "view":
                switch (AuditStatus)
                {
                    case 0://未提交
                        // With a flow available a following contract goes to audit; without one it
                        // can be made effective directly. In both cases Status 4 offers the won
                        // button and Status 2 offers voiding.
                        if (IsExistFlow)
                        {

                            if (Status == 1)
                            {
                                // The submit button and the flow list are shown or hidden
                                // together, both following IsSubmitToAuditEnable.
                                btnSubmitToAudit.Visible = divFlow.Visible = IsSubmitToAuditEnable();
                                topEditDiv.Visible = IsEnableEdit();
                            }
                            else if (Status == 4)//生效阶段
                            {
                                this.btnEndCase.Visible = true;
                            }
                            else if (Status == 2)
                            {
                                ShowInvalidButton(true);
                            }
                        }
                        else
                        {
                            if (Status == 1)
                            {
                                this.btnEffect.Visible = IsEffectEnable();
                                topEditDiv.Visible = IsEnableEdit();
                            }
                            else if (Status == 4)//生效阶段
                            {
                                this.btnEndCase.Visible = true;
                            }
                            else if (Status == 2)
                            {
                                ShowInvalidButton(true);
                            }
                        }
                        btnClose.Visible = true;
                        break;
                    // For this audit status only editing, closing and the audit records are
                    // offered.
                    case 3:
                        topEditDiv.Visible = IsEnableEdit();
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    // Effect, won and void are offered by Status, as in the no-flow branch, and
                    // the audit records are shown as well.
                    case 1:
                        if (Status == 1)
                        {
                            this.btnEffect.Visible = IsEffectEnable();
                            topEditDiv.Visible = IsEnableEdit();
                        }
                        else if (Status == 4)//生效阶段
                        {
                            this.btnEndCase.Visible = true;
                        }
                        else if (Status == 2)
                        {
                            ShowInvalidButton(true);
                        }
                        btnClose.Visible = true;
                        this.divRecords.Visible = true;
                        break;
                    // Only closing and the audit records are available here.
                    case 2:
                        btnClose.Visible = true;
                        this.divRecords.Visible = true;
                        break;
                    default:
                        break;
                }
                break;
            case "new":
                // After the first successful save in new mode the page follows the saved
                // contract's audit status instead of the editable layout.
                if (this.HasSave == "1")
                {
                    switch (AuditStatus)
                    {
                        case 2:
                            btnClose.Visible = true;
                            divRecords.Visible = true;
                            break;
                        case 0:
                            if (IsExistFlow)
                            {

                                if (Status == 1)
                                {
                                    btnSubmitToAudit.Visible = divFlow.Visible = IsSubmitToAuditEnable();
                                    topEditDiv.Visible = IsEnableEdit();
                                }
                                else if (Status == 4)//生效阶段
                                {
                                    this.btnEndCase.Visible = true;
                                }
                                else if (Status == 2)
                                {
                                    ShowInvalidButton(true);
                                }
                            }
                            else
                            {
                                if (Status == 1)
                                {
                                    this.btnEffect.Visible = IsEffectEnable();
                                    topEditDiv.Visible = IsEnableEdit();
                                }
                                else if (Status == 4)//生效阶段
                                {
                                    this.btnEndCase.Visible = true;
                                }
                                else if (Status == 2)
                                {
                                    ShowInvalidButton(true);
                                }
                            }
                            btnSave.Visible = true;
                            // Save stays visible but disabled, so the contract cannot be saved
                            // again until the page is reopened.
                            btnSave.Enabled = false;
                            btnClose.Visible = true;
                            break;
                    }
                    // The status lists are shown only once a saved contract has statuses to
                    // display.
                    this.ddlStatus.Visible = true;
                    this.lblStatus.Visible = true;
                    this.ddlAuditStatus.Visible = true;
                    this.lblAuditStatus.Visible = true;
                }
                else
                {
                    // An unsaved new contract gets every editing tool: save, both pickers, the
                    // sign date, payment-plan columns and buttons, and attachment upload.
                    btnSave.Visible = true;
                    btnSave.Enabled = true;
                    btnClose.Visible = true;
                    btnseachorderno.Enabled = true;
                    btnSerchEMP.Enabled = true;
                    btnseachorderno.Style["Cursor"] = "";
                    btnSerchEMP.Style["Cursor"] = "";
                    txtSignDate.Enabled = true;

                    //支付条项
                    this.gvPayterms.Columns[0].Visible = true;
                    this.gvPayterms.Columns[1].Visible = true;
                    this.btnNew.Visible = true;
                    this.btndel.Visible = true;

                    //上传附件
                    this.trUpload.Visible = true;
                    this.gvContractAttachment.Columns[2].Visible = true;

                    // The status lists are hidden until the contract exists.
                    ddlStatus.Visible = false;
                    lblStatus.Visible = false;
                    ddlAuditStatus.Visible = false;
                    lblAuditStatus.Visible = false;
                }
                break;
            case "edit":
                switch (AuditStatus)
                {
                    case 0://未提交
                        // In edit mode, an unsaved page keeps the editing tools; after a save it
                        // switches to the same action buttons as view mode.
                        if (HasSave == "1")
                        {
                            if (IsExistFlow)
                            {
                                if (Status == 1)
                                {
                                    btnSubmitToAudit.Visible = divFlow.Visible = IsSubmitToAuditEnable();
                                    topEditDiv.Visible = IsEnableEdit();
                                }
                                else if (Status == 4)//生效阶段
                                {
                                    this.btnEndCase.Visible = true;
                                }
                                else if (Status == 2)
                                {
                                    ShowInvalidButton(true);
                                }
                            }
                            else
                            {
                                if (Status == 1)
                                {
                                    this.btnEffect.Visible = IsEffectEnable();
                                    topEditDiv.Visible = IsEnableEdit();
                                }
                                else if (Status == 4)//生效阶段
                                {
                                    this.btnEndCase.Visible = true;
                                }
                                else if (Status == 2)
                                {
                                    ShowInvalidButton(true);
                                }
                            }
                            btnSave.Visible = true;
                            btnSave.Enabled = false;
                            btnClose.Visible = true;
                        }
                        else
                        {
                            btnSave.Visible = true;
                            btnSave.Enabled = true;
                            btnClose.Visible = true;
                            btnseachorderno.Enabled = true;
                            btnSerchEMP.Enabled = true;
                            btnseachorderno.Style["Cursor"] = "";
                            btnSerchEMP.Style["Cursor"] = "";
                            txtSignDate.Enabled = true;

                            //支付条项
                            this.gvPayterms.Columns[0].Visible = true;
                            this.gvPayterms.Columns[1].Visible = true;
                            this.btnNew.Visible = true;
                            this.btndel.Visible = true;

                            //上传附件
                            this.trUpload.Visible = true;
                            this.gvContractAttachment.Columns[2].Visible = true;
                        }
                        break;
                    case 3:
                        // This audit status reopens full editing while still showing the audit
                        // records.
                        btnSave.Visible = true;
                        btnSave.Enabled = true;
                        btnClose.Visible = true;
                        this.divRecords.Visible = true;
                        btnseachorderno.Enabled = true;
                        btnSerchEMP.Enabled = true;
                        btnseachorderno.Style["Cursor"] = "";
                        btnSerchEMP.Style["Cursor"] = "";
                        txtSignDate.Enabled = true;

                        //支付条项
                        this.gvPayterms.Columns[0].Visible = true;
                        this.gvPayterms.Columns[1].Visible = true;
                        this.btnNew.Visible = true;
                        this.btndel.Visible = true;

                        //上传附件
                        this.trUpload.Visible = true;
                        this.gvContractAttachment.Columns[2].Visible = true;
                        break;
                    case 2:
                        // Save is shown but disabled for this audit status.
                        btnSave.Visible = true;
                        btnSave.Enabled = false;
                        btnClose.Visible = true;
                        this.divRecords.Visible = true;
                        break;
                    case 1:
                        if (Status == 1)
                        {
                            this.btnEffect.Visible = IsEffectEnable();
                            topEditDiv.Visible = IsEnableEdit();
                        }
                        else if (Status == 4)//生效阶段
                        {
                            this.btnEndCase.Visible = true;
                        }
                        else if (Status == 2)
                        {
                            ShowInvalidButton(true);
                        }

                        btnClose.Visible = true;
                        this.divRecords.Visible = true;
                        break;
                    default:
                        break;
                }
                break;
            case "readonly":
                // Read-only mode hides the remittance history and offers only the close button,
                // without the cancel confirmation.
                this.historydiv.Visible = false;
                btnClose.Visible = true;
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The button is visible only when both InvalidAuth and visibleFg are true. For example,
    /// InvalidAuth false with visibleFg true hides it, and InvalidAuth true with visibleFg false
    /// also hides it.
    /// </summary>
    private void ShowInvalidButton(bool visibleFg)
    {
        this.btnInvalid.Visible = InvalidAuth;
        if (InvalidAuth)
        {
            this.btnInvalid.Visible = visibleFg;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything in this block runs once per page open. Postbacks keep their state through
        // ViewState and session instead.
        if (!IsPostBack)//第一次打开页面!IsPostBack
        {
            // The permission is checked once on first load and kept in ViewState for later
            // postbacks.
            ExecuteAuth = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._INDEX_ContractInfo, ConstantEnum.Operate._EXECUTE);
            InvalidAuth = ExecuteAuth;//作废权限

            //清空保存在session中的付款条项集合
            Session.Remove("ContractPatItems");

            //清除残留文件
            try
            {
                // FlaseUpFile writes uploads to this folder under names prefixed by the employee
                // number and "_". Files with that prefix from an earlier visit are deleted here,
                // and any IO error is ignored.
                string path = UploadMapPath + "/ContractTerms/";
                if (Directory.Exists(path))
                {
                    string[] files = Directory.GetFiles(path, UserInfo.EMP_EMP_NO + "_*");
                    foreach (string file in files)
                    {
                        File.Delete(file);
                    }
                }
            }
            catch { }

            Mullanguage();

            //绑定流程
            ddlFlow.DataSource = auditBll.GetMyFlowOfInUserByType(base.UserInfo.EMP_EMP_NO, (int)ConstantEnum.FlowType.CONTRACT_FLOW);
            // The list holds only the contract flows this user can start. When it is empty,
            // SetControlDisplay offers the direct effect button instead of submission.
            ddlFlow.DataBind();

            // These fields are filled by pickers or by code. The readOnly attribute, unlike
            // disabling, keeps them in the posted form so their values reach the server.
            this.txtCustName.Attributes["readOnly"] = "readOnly";
            this.txtorderno.Attributes["readOnly"] = "readOnly";
            this.txtAmount.Attributes["readOnly"] = "readOnly";
            this.txtcontractNo.Attributes["readOnly"] = "readOnly";
            this.txtsignor.Attributes["readOnly"] = "readOnly";
            this.txtSales.Attributes["readOnly"] = "readOnly";

            // The client script shows an uploading message in lblFileUp; btnUpload_Click clears it
            // after the postback.
            btnUpload.Attributes["onclick"] = "return ShowInfo('" + lblFileUp.ClientID + "','" + GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";

            // The client confirmation checks the gvPayterms selection before the delete postback
            // is allowed.
            this.btndel.Attributes["onclick"] = "return ShowConfirm('gvPayterms','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            //显示弹出窗口
            ShowModalDialog2(btnseachorderno, "SalesBehavior_SelectOrder", "SalesBehavior/SelectOrder.aspx?SearchType=single&&isUpdate=y", 863, 660, true);
            // The employee picker writes its result straight into the Signorno and txtsignor
            // client fields.
            ShowModalDialogClientReturn(btnSerchEMP, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=single", 863, 650, "Signorno" + "|" + "txtsignor");
            // This is only an initial value; SetControlDisplay hides btnEffect again unless a
            // branch shows it.
            this.btnEffect.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._INDEX_ContractInfo, ConstantEnum.Operate._EXECUTE);

            ViewState["ShowPaid"] = "1";

            // When opened from a reminder, the reminder named by au is cleared. Each recognised
            // rmdType passes its own fixed code; any other value clears nothing but still sets the
            // return value.
            if (Request["rmdType"] != null && Request["au"] != null)
            {
                AwokeBL bllan = new AwokeBL();
                string remindWNo = Request["au"].ToString();
                string rmdType = Request["rmdType"].ToString();
                if (rmdType == "32")
                {
                    bllan.RemoveRemind("", remindWNo.ToString(), 828);
                }
                else if (rmdType == "33")
                {
                    bllan.RemoveRemind("", remindWNo.ToString(), 829);
                }
                else if (rmdType == "34")
                {
                    bllan.RemoveRemind("", remindWNo.ToString(), 830);
                }

                // Gives the opener a return value of true.
                base.ExecuteClientFunction("window.returnValue=true");
            }

            // Both key and op are required query values; a missing one makes the call on null
            // throw.
            CurrentContractNo = Request["key"].ToString();
            OP = Request["op"].Trim();

            if (OP == "new") //新增
            {
                this.HasSave = "0";
                this.hfShow.Value = "0";
                // Shows a placeholder text in the number box, since the real number is generated
                // only at save.
                this.txtcontractNo.Text = GetMutillanguage("COMMON_Message_AutoNumber");
                CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);//取消确认
                this.txtsignor.Text = base.UserInfo.EMP_NAME;
                this.Signorno.Value = base.UserInfo.EMP_EMP_NO;
                this.txtSignDate.Text = DateTime.Now.ToShortDateString();
                // Adding payment items waits until an order is chosen; btnseachorderno_Click
                // enables it.
                this.btnNew.Enabled = false;
                this.btndel.Enabled = false;
                ShowInvalidButton(false);

                // The won button gets a client confirm, and cancelling it stops the postback.
                string script = "javascript:if(!confirm('" + GetMutillanguageForScript("SalesBehavior_ContractEffectConfirm") + "')) event.returnValue=false ";
                btnEndCase.Attributes.Add("onclick", script);
            }
            else if (OP == "edit")
            {
                this.HasSave = "0";
                // InitControls returns false when the contract no longer exists. In that case the
                // rest of the setup is skipped, and the page has already been told to close.
                if (!InitControls())
                {
                    return;
                }
                ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractPayItems.aspx?op=new&&orderNo=" + txtAmount.Text.Trim(), 350, 300, true);
                CloseConfirm(this.btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

                string script = "javascript:if(!confirm('" + GetMutillanguageForScript("SalesBehavior_ContractEffectConfirm") + "')) event.returnValue=false ";

                btnEndCase.Attributes.Add("onclick", script);

                // The edit link points back to this page for the same contract.
                btnEdit.NavigateUrl = "~/SalesBehavior/ContractInfo.aspx?op=edit&key=" + CurrentContractNo;
            }
            else if (OP == "view")
            {
                btnEdit.NavigateUrl = "~/SalesBehavior/ContractInfo.aspx?op=edit&key=" + CurrentContractNo;
                if (!InitControls())
                {
                    return;
                }
                CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
                // All controls are disabled for viewing; SetControlDisplay then re-enables only
                // the allowed actions.
                UIHelper.ChangeControlsEnable(this, false);

                string script = "javascript:if(!confirm('" + GetMutillanguageForScript("SalesBehavior_ContractEffectConfirm") + "')) event.returnValue=false ";

                btnEndCase.Attributes.Add("onclick", script);
            }
            else if (OP == "readonly")//只读
            {
                if (!InitControls())
                {
                    return;
                }
                // Read-only mode loads the contract and disables every control. No won
                // confirmation or edit link is wired.
                UIHelper.ChangeControlsEnable(this, false);
            }

            //审核明细
            if (OP != "new")
            {
                //付款历史
                ShowModalDialog2(historyIMG, "SalesBehavior_RemitRecord", "SalesBehavior/ContractRemit.aspx?ContractNo=" + CurrentContractNo + "&op=" + OP, 520, 402, true);
                // Both history controls open the same remittance dialog, carrying the contract
                // number and the mode.
                ShowModalDialog2(historylbl, "SalesBehavior_RemitRecord", "SalesBehavior/ContractRemit.aspx?ContractNo=" + CurrentContractNo + "&op=" + OP, 520, 402, true);

                // Loads the saved payment plan into the grid and into the session table.
                initPayItemGridView(CurrentContractNo);
            }
            else
            {
                this.historydiv.Visible = false;
                // An empty contract number is passed so the session table is set up before any
                // items are added.
                initPayItemGridView("");
            }

            // The void confirmation text is kept in a hidden field for the client-side prompt.
            hfLostWarnMsg.Value = GetMutillanguageForScript("SalesBehavior_InvalidConfirmMsg");

            // Both audit-record controls open the audit history of this contract for the contract
            // flow type.
            ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentContractNo + "&type=" + (int)ConstantEnum.FlowType.CONTRACT_FLOW, 620, 400, true);
            ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentContractNo + "&type=" + (int)ConstantEnum.FlowType.CONTRACT_FLOW, 620, 400, true);
        }

        // Runs on every request. OnPreRender runs it again after the event handlers have changed
        // state.
        SetControlDisplay();

        // btnInvalid_Click is private, so it is attached here on every request, postbacks
        // included, so that its click event finds a handler.
        btnInvalid.Click += new EventHandler(btnInvalid_Click);
    }

    #endregion

    #region 方法
    /// <summary>
    /// 多语言
    /// </summary>
    private void Mullanguage()
    {
        //ord产品查看页面
        this.gvorderList.Columns[0].HeaderText = GetMutillanguage("SalesBehavior_ProductNO");
        this.gvorderList.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_ProductName");
        this.gvorderList.Columns[2].HeaderText = GetMutillanguage("SystemSetting_ProductSize");
        this.gvorderList.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_Qty");
        this.gvorderList.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_UnitPrice");
        this.gvorderList.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_Discount");
        // Columns 5 and 6 both carry the discount header. FillContractProductInfomation shows only
        // one of them, according to the discount type.
        this.gvorderList.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_Discount");
        this.gvorderList.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_NetPrice");
        this.gvorderList.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_TotalAmount");

        //付款条项
        this.gvPayterms.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_Item");
        // Column positions matter elsewhere: cell 4 (amount) is summed by ADD_ContractPayItems.
        this.gvPayterms.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_Paypercent");
        this.gvPayterms.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_PayAcount");
        this.gvPayterms.Columns[5].HeaderText = GetMutillanguage("SalesBehavior_PayDate");
        this.gvPayterms.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_PaidTitle");

        //附件
        this.gvContractAttachment.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        this.gvContractAttachment.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");
        //数值相关 格式化
        FormatManager.SetBoundFieldDataFormatString_Currency(this.gvorderList.Columns[4], this.gvorderList.Columns[7], this.gvorderList.Columns[8],  //三处数值
                                                             this.gvPayterms.Columns[4]);
        // Currency formatting covers unit price, net price, total and payment amount; quantity
        // formatting covers only the quantity column.
        FormatManager.SetBoundFieldDataFormatString_Qty(this.gvorderList.Columns[3]);

        UIHelper.BindCodesToDdl(this.drpInvoiceType, "InvoiceType_CD", true);
        UIHelper.BindCodesToDdl(this.ddlStatus, "ContractStatus_CD", false);
        UIHelper.BindCodesToDdl(this.ddlAuditStatus, "Audit_SeriesAuditStatus_CD", false);
    }
    /// <summary>
    /// 获取付款明细
    /// </summary>
    private void initPayItemGridView(string ContractNO)
    {
        //利用session 解决添加时中断了seesion，合同付款详细不能显示问题
        DataTable tmpDt = new DataTable();
        ContractBL bll = new ContractBL();
        tmpDt = bll.GetContractPayItemsList(ContractNO);
        //过滤掉(已删除的明细)
        DataRow[] drs = tmpDt.Select("LOAD_STATUS<>2");
        // Clone copies only the columns. Matching rows are copied in by ItemArray, so the grid's
        // table and the session table hold separate rows.
        DataTable dtNewItems = tmpDt.Clone();
        foreach (DataRow dr in drs)
        {
            dtNewItems.Rows.Add(dr.ItemArray);
        }

        this.gvPayterms.DataSource = dtNewItems;
        gvPayterms.DataBind();

        // The session keeps every row, including those flagged LOAD_STATUS 2, so a later save
        // still sees the removals.
        this.Session["ContractPatItems"] = tmpDt;

        // Delete follows UIHelper's check on the chkSelect column. In view mode it follows whether
        // save is visible.
        btndel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvPayterms, "chkSelect");
        if (OP == "view")
        {
            btndel.Enabled = btnSave.Visible;
        }
    }
    /// <summary>
    /// 付款明细的每次绑定需要从Session中取值
    /// </summary>
    private void InitPayItemsGridViewFormSession()
    {
        //利用session 解决添加时中断了seesion，合同付款详细不能显示问题
        if (this.Session["ContractPatItems"] != null)
        {
            // Rebuilds the grid from the session plan, which dialogs and handlers may have
            // changed. Without a session table the grid keeps its last binding.
            DataTable tmpDt = (DataTable)this.Session["ContractPatItems"];
            //过滤掉(已删除的明细)
            DataRow[] drs = tmpDt.Select("LOAD_STATUS<>2");
            DataTable dtNewItems = tmpDt.Clone();
            foreach (DataRow dr in drs)
            {
                dtNewItems.Rows.Add(dr.ItemArray);
            }
            this.gvPayterms.DataSource = dtNewItems;
            gvPayterms.DataBind();
        }
        btndel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvPayterms, "chkSelect");
        if (OP == "view")
        {
            btndel.Enabled = btnSave.Visible;
        }
    }

    /// <summary>
    /// 设置 状态ddl的选中状态
    /// </summary>
    private void SetStatusVal()
    {
        // Selections are cleared first because a DropDownList with two selected items throws when
        // rendered.
        foreach (ListItem item in this.ddlStatus.Items)
        {
            if (item.Selected)
            {
                item.Selected = false;
            }
        }
        // When no item matches the status value, the list is left with nothing explicitly
        // selected.
        ListItem li = ddlStatus.Items.FindByValue(Status.ToString());
        if (li != null)
        {
            li.Selected = true;
        }

        foreach (ListItem item in this.ddlAuditStatus.Items)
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
    /// 初始化控件
    /// </summary>
    /// <returns>合同还存在，返回真，否则返回假</returns>
    private bool InitControls()
    {


        Contract model = new Contract();
        ContractBL contractBLL = new ContractBL();
        orderBL orderBll = new orderBL();
        // A null result means the contract was deleted, and the else branch closes the window.
        model = contractBLL.GetModel(CurrentContractNo);
        if (model != null)
        {
            this.Status = model.SC_STATUS;
            this.AuditStatus = model.SC_AUDIT_STATUS;
            // The sales-record key is kept in a hidden field for the audit pages.
            this.hfSrKey.Value = contractBLL.GetSrfKeyByContractNo(CurrentContractNo);


            // Status 2 contracts also show their effective date.
            if (model.SC_STATUS == 2)
            {
                lbleffectDT.Visible = true;
                txteffectDT.Text = model.SC_EFFE_DT.ToString("d");
                txteffectDT.Visible = true;
            }
            if (model.SC_STATUS == 3)//作废隐藏生效按钮
            {
                btnEffect.Visible = false;
            }

            this.txtcontractNo.Text = model.SC_NO;
            this.txtSignDate.Text = Method.FixToDateTime(model.SC_SIGNED_DT).ToShortDateString();
            this.txtsignor.Text = model.SC_SIGNED_EMP_NAME;
            this.Signorno.Value = model.SC_SIGNED_EMP_NO;

            // Customer name and salesperson come from the linked order, not from the contract. If
            // the order is missing, those boxes keep whatever they held.
            Lorrolio.CRMS.Entities.orderData o = orderBll.GetOrderModel(model.SC_ORDER_NO);
            if (o != null)
            {
                this.txtCustName.Text = o.SO_CUST_NAME;
                txtSales.Text = o.SO_SALES_NAME;
            }

            this.CID.Value = model.SC_CUST_KEY;

            this.txtcontact.Text = model.SC_CONTACT;
            this.txtContractSubject.Text = model.SC_SUBJECT;
            this.txtcustadress.Text = model.SC_SIGNED_ADDR;

            this.txtorderno.Text = model.SC_ORDER_NO;

            // Effect permission is re-applied except when viewing a contract whose status is 2 or
            // 3.
            if (OP != "view" || (model.SC_STATUS != 2 && model.SC_STATUS != 3))
            {
                btnEffect.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._INDEX_ContractInfo, ConstantEnum.Operate._EXECUTE);
            }

            FillContractProductInfomation(model.SC_ORDER_NO);


            // The stored contract total is shown first. For any status other than 2 it is replaced
            // below by the order's current receivable amount.
            this.txtAmount.Text = FormatManager.FormatCurrency(Method.FixToDec(model.SC_TOTAL_AMT));

            if (model.SC_STATUS != 2)
            {
                if (o != null)
                {
                    this.txtAmount.Text = FormatManager.FormatCurrency(o.SO_RECEIVABLE);
                }
            }
            this.txtremark.Text = model.SC_REMARK;
            // SC_Invoice_Type is nullable, and the invoice list keeps its default when it is
            // empty.
            if (model.SC_Invoice_Type != null)
            {
                this.drpInvoiceType.SelectedValue = model.SC_Invoice_Type.Value.ToString();
            }

            // Must come after txtAmount is filled, because ShowPaidAmount reads the total from
            // that text box.
            ShowPaidAmount(model.SC_NO);

            //成功填充，绑定附件数据
            DataTable dt = attBll.GetItems(model.SC_NO, (int)ConstantEnum.SalesBehavior.AttachmentType._2_CONTRACTTERMS);
            // Once stored in Contract_DocItem, the attachment table comes from ViewState on later
            // postbacks.
            if (dt != null)
            {
                this.Contract_DocItem = dt;
                BindUpGvFiles();
            }
            return true;
        }
        else
        {
            //合同已被删除，
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            //设置关闭窗口功能;
            ExecuteClientFunction("CloseWindow()");
            // The missing-contract message and the window close run before false is returned to
            // Page_Load.
            return false;
        }
    }

    private void ShowPaidAmount(string scNo)
    {
        //付清 未付款 金额
        string sqlPartOrderpay = " AND SCR_SC_NO=N'" + (scNo ?? "").Replace("'", "''") + "'";
        // The quoted contract number filters the remittances; a null number is treated as empty.
        DataTable dtpayment = new ContractRemitBL().GetList(sqlPartOrderpay);

        decimal _hasPayAmount = 0;
        foreach (DataRow dr in dtpayment.Rows)
        {
            _hasPayAmount += Convert.ToDecimal(dr["SCR_REMIT_AMT"]);
        }

        decimal _unPayAmount = 0;

        // The total comes from txtAmount, and an empty box counts as 0.
        decimal totalAmount = string.IsNullOrEmpty(txtAmount.Text.Trim()) ? 0 : Method.FixToDec(txtAmount.Text.Trim());

        // Unpaid never goes below zero. With a total of 1000 and 400 paid it is 600; with 1200
        // paid it stays 0.
        if (_hasPayAmount <= totalAmount)
        {
            _unPayAmount = totalAmount - _hasPayAmount;
        }

        lbl1.Text = this.GetMutillanguageWithColon("SalesBehavior_Paid") + " " + FormatManager.FormatCurrency(_hasPayAmount);
        lbl2.Text = this.GetMutillanguageWithColon("SalesBehavior_UnPaid") + " " + FormatManager.FormatCurrency(_unPayAmount);
    }

    /// <summary>
    /// 新增的订单编号的信息
    /// </summary>
    protected void btnseachorderno_Click(object sender, EventArgs e)
    {
        //获取订单信息
        if (this.Session["orderModel"] != null)
        {
            // Reads the order stored in session under orderModel. The session entry is removed at
            // the end of this handler whether or not one was found.
            orderData orderModel = new orderData();
            orderModel = (orderData)Session["orderModel"];
            if (orderModel != null)
            {
                //订单编写号
                txtorderno.Text = orderModel.SO_ORDER_NO;

                //客户编号
                CID.Value = orderModel.SO_CUST_KEY;

                //客户名称
                txtCustName.Text = orderModel.SO_CUST_NAME;

                //客户联系人
                txtcontact.Text = orderModel.SO_CCM_NAME;

                //客户联系人地址
                txtcustadress.Text = orderModel.SO_ADDR;

                //销售负责人
                txtSales.Text = orderModel.SO_SALES_NAME;

                //总金额
                txtAmount.Text = FormatManager.FormatCurrency(orderModel.SO_RECEIVABLE);

                //加载产品
                FillContractProductInfomation(txtorderno.Text.Trim());

                // Changing the order clears the old payment plan. Unsaved rows (LOAD_STATUS 1) are
                // removed, and saved rows are flagged 2 so a later save removes them.
                DataTable tmpDt = new DataTable();
                tmpDt = (System.Data.DataTable)this.Session["ContractPatItems"];
                // Walking backward keeps RemoveAt from shifting rows that have not been visited
                // yet.
                for (int i = tmpDt.Rows.Count - 1; i >= 0; i--)
                {
                    if (tmpDt.Rows[i]["LOAD_STATUS"].ToString() == "1")
                    {
                        tmpDt.Rows.RemoveAt(i);
                    }
                    else
                    {
                        tmpDt.Rows[i]["LOAD_STATUS"] = "2";
                    }
                }

                //过滤掉(已删除的明细)
                DataRow[] drs = tmpDt.Select("LOAD_STATUS<>2");
                // Like initPayItemGridView, the grid gets only rows not flagged 2, which after the
                // loop above leaves it empty.
                DataTable dtNewItems = tmpDt.Clone();
                foreach (DataRow dr in drs)
                {
                    dtNewItems.Rows.Add(dr.ItemArray);
                }

                this.gvPayterms.DataSource = dtNewItems;
                gvPayterms.DataBind();


                // A new contract has no remittances yet, so the paid totals are refreshed only for
                // a saved one.
                if (OP != "new")
                {
                    ShowPaidAmount(this.txtcontractNo.Text.Trim());
                }

                this.Session["ContractPatItems"] = tmpDt;

                // The add-item dialog is rewired because the amount it receives has just changed.
                this.btnNew.Enabled = true;//选择订单后允许添加付款条项
                ShowModalDialog2(this.btnNew, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractPayItems.aspx?op=new&&orderNo=" + txtAmount.Text.Trim(), 350, 300, true);


            }
            else
            {
                // A null order in session clears the order number box.
                this.txtorderno.Text = "";
            }
        }


        //清除Session 数据
        this.Session.Remove("orderModel");
    }

    /// <summary>
    /// 根据订单编号，带产品的信息
    /// </summary>
    /// <param name="OrderNo"></param>
    private void FillContractProductInfomation(string OrderNo)
    {
        OrderDetail model = new OrderDetail();

        //折扣种类
        DiscountBL discountBLL = new DiscountBL();

        int disnum = discountBLL.GetDiscountType();
        // A discount type of 1 shows column 5 and hides column 6; any other value does the
        // reverse.
        if (disnum == 1)
        {
            gvorderList.Columns[5].Visible = true;
            gvorderList.Columns[6].Visible = false;
        }
        else
        {
            gvorderList.Columns[6].Visible = true;
            gvorderList.Columns[5].Visible = false;
        }
        orderBL orderBLL = new orderBL();

        // The product grid lists the products of the given order.
        DataTable dt = orderBLL.GetListProduct(OrderNo);

        this.gvorderList.DataSource = dt;
        gvorderList.DataBind();

    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // A contract cannot be saved for an order that GetOrderComplete reports as "true",
            // compared case-insensitively.
            orderBL orderBll = new orderBL();
            //检测订单是否已完成
            if (orderBll.GetOrderComplete(txtorderno.Text.Trim()).ToLower() == "true")
            {
                MessageInfo.Text = GetMutillanguage("SalesBehavior_OrderComplete_warn");
                return;
            }

            //检查客户是否存在
            CustBLL custBll = new CustBLL();
            // If the customer was deleted in the meantime, the message is shown and the window is
            // closed instead of saving.
            if (custBll.SearchCustByKey(CID.Value) == null)
            {
                this.DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }

            // One timestamp is used for creation, effect and attachment upload times. The
            // last-maintained time is read separately.
            DateTime dtNow = System.DateTime.Now;
            Contract model = new Contract();
            model.SC_CREATE_BY = UserInfo.EMP_EMP_NO;
            model.SC_CREATE_DT = dtNow;
            model.SC_CUST_KEY = CID.Value;
            model.SC_EFFE_DT = dtNow;
            model.SC_LST_MAINT_BY = UserInfo.EMP_EMP_NO;
            model.SC_LST_MAINT_DT = System.DateTime.Now;
            model.SC_ORDER_NO = txtorderno.Text.Trim();
            model.SC_REF_NO = "";
            model.SC_REMARK = txtremark.Text.Trim();
            model.SC_SIGNED_ADDR = txtcustadress.Text.Trim();
            model.SC_SIGNED_DT = Method.FixToDateTime(this.txtSignDate.Text);
            model.SC_SIGNED_EMP_NAME = txtsignor.Text.Trim();
            model.SC_SIGNED_EMP_NO = Signorno.Value;
            // Every save, new or update, writes the following status and the not-submitted audit
            // status.
            model.SC_STATUS = (int)ConstantEnum.SalesBehavior.ContractStatus._1_FOLLOWING;
            model.SC_AUDIT_STATUS = (int)ConstantEnum.SalesBehavior.ChanceAuditStatus._0_NOTSUBMITTED;
            model.SC_SUBJECT = txtContractSubject.Text.Trim();

            //output  参数格式化_货币
            model.SC_TOTAL_AMT = Method.FixToDec(txtAmount.Text.Trim());

            // An empty invoice selection leaves SC_Invoice_Type unset.
            if (!string.IsNullOrEmpty(drpInvoiceType.SelectedValue))
            {
                model.SC_Invoice_Type = (int)Method.FixToShort(drpInvoiceType.SelectedValue);
            }

            model.SC_CONTACT = txtcontact.Text.Trim();

            orderBL orderbll = new orderBL();
            OpportunityBL OppBLL = new OpportunityBL();

            OppBLL.GetModel(orderbll.GetOrderModel(model.SC_ORDER_NO).SO_REF_NO);

            ContractBL bll = new ContractBL();

            model.PayItems = new List<ContractPayItems>();
            ContractPayItems patItmes;

            // The payment rows come from the session table, including rows flagged 2, so the
            // business layer gets both additions and removals.
            DataTable dtPayItems = (DataTable)this.Session["ContractPatItems"];

            // Saving needs the session plan and at least one visible grid row. Otherwise the
            // mismatch message is shown. Attachments are collected only inside this branch.
            if (dtPayItems != null && this.gvPayterms.Rows.Count > 0)
            {
                int i = 0;
                for (i = 0; i < dtPayItems.Rows.Count; i++)
                {
                    patItmes = new ContractPayItems();

                    patItmes.SCP_KEY = Method.FixToInt(dtPayItems.Rows[i]["SCP_KEY"].ToString().Trim());
                    patItmes.SCP_PAY_DT = Method.FixToDateTime(dtPayItems.Rows[i]["SCP_PAY_DT"].ToString().Trim());
                    patItmes.SCP_PAY_PERC = Method.FixToDec(dtPayItems.Rows[i]["SCP_PAY_PERC"].ToString().Trim());
                    patItmes.SCP_PAY_AMT = Method.FixToDec(dtPayItems.Rows[i]["SCP_PAY_AMT"].ToString().Trim());
                    patItmes.LOAD_STATUS = Method.FixToInt(dtPayItems.Rows[i]["LOAD_STATUS"].ToString().Trim());
                    patItmes.SCP_SEQ = 1;
                    model.PayItems.Add(patItmes);
                }

                // Uploaded names have the form employee number, "_", GUID and extension. Substring
                // drops the prefix: "E001_abc.pdf" becomes "abc.pdf". This matches the file name
                // SaveFile moves to.
                DataTable dt = Contract_DocItem;
                model.SC_ATTACHMENTS = new List<ATTACHMENT>();
                foreach (DataRow dr in dt.Rows)
                {
                    ATTACHMENT ATTACHMENTmodel = new ATTACHMENT();
                    ATTACHMENTmodel.AT_ID = Method.FixToInt(dr["AT_ID"].ToString());
                    ATTACHMENTmodel.AT_FILE_NAME = dr["AT_FILE_NAME"].ToString();
                    ATTACHMENTmodel.AT_FILE_URL = "ContractTerms/" + dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);
                    ATTACHMENTmodel.AT_TYPE = (int)ConstantEnum.SalesBehavior.AttachmentType._2_CONTRACTTERMS;
                    ATTACHMENTmodel.AT_STATUS = Method.FixToInt(dr["AT_STATUS"].ToString());
                    ATTACHMENTmodel.AT_UPLOAD_BY = UserInfo.EMP_EMP_NO;
                    ATTACHMENTmodel.AT_UPLOAD_DT = dtNow;
                    model.SC_ATTACHMENTS.Add(ATTACHMENTmodel);
                }

            }
            else
            {
                MessageInfo.Text = GetMutillanguage("SalesBehavior_Order_notequer_Contract");
                return;
            }

            //保存合同
            if (OP == "new")
            {
                //检测订单是否已经与合同关联
                if (bll.HasContract((model.SC_ORDER_NO), ""))
                {
                    // A new contract is refused when the order already has one.
                    MessageInfo.Text = GetMutillanguage("SalesBehavior_HasConctract");//字段名称
                    return;
                }

                // The payment amounts must add up to the contract total before a number is
                // generated.
                int payItemsCheck = ADD_ContractPayItems(model.SC_NO);
                if (payItemsCheck == 0)
                {
                    MessageInfo.Text = GetMutillanguage("SalesBehavior_Order_notequer_Contract");
                    return;
                }

                // The number is generated only after every check has passed.
                model.SC_NO = IDGenerator.GetID(ConstantEnum.AutoIDType._CONTRACT);
                if (ADD_Contract(model))
                {
                    CurrentContractNo = model.SC_NO;

                    #region 保存附件
                    // The temporary files are renamed after the contract row exists. The grid then
                    // reloads the stored attachment rows for the new number.
                    SaveFile(model.SC_NO);
                    Contract_DocItem = attBll.GetItems(model.SC_NO, (int)ConstantEnum.SalesBehavior.AttachmentType._2_CONTRACTTERMS);
                    BindUpGvFiles(); 
                    #endregion

                    // Reloads the plan from the database so the session rows carry the saved keys.
                    initPayItemGridView(model.SC_NO);
                    btnEdit.NavigateUrl = "~/SalesBehavior/ContractInfo.aspx?op=edit&key=" + model.SC_NO;
                    topEditDiv.Visible = true;
                }
                else
                {
                    this.MessageInfo.Text = this.GetMutillanguage("COMMON_Message_Save_Faild");
                    return;
                }
            }
            else if (OP == "edit" || OP == "view")
            {
                // Stops when the contract has been deleted or has reached status 2; CheckRecord
                // has already closed the window.
                if (CheckRecord())//检测合同状态是否变更
                {
                    model.SC_NO = txtcontractNo.Text;
                    // The order may belong only to this contract. The duplicate check excludes the
                    // contract's own number, with quotes doubled.
                    if (bll.HasContract(model.SC_ORDER_NO, " and SC_NO<>N'" + model.SC_NO.Replace("'", "''") + "'"))//检测订单是否和合同冲突
                    {
                        MessageInfo.Text = GetMutillanguage("SalesBehavior_HasConctract");
                        return;
                    }
                    // 2 means the saved plan changed since this page loaded it; 0 means the
                    // amounts do not add up to the total.
                    int payItemsCheck = ADD_ContractPayItems(model.SC_NO);
                    if (payItemsCheck == 2)
                    {
                        MessageInfo.Text = GetMutillanguage("SalesBehavior_ContractPayItemsHasChange");
                        return;
                    }
                    else if (payItemsCheck == 0)
                    {
                        MessageInfo.Text = GetMutillanguage("SalesBehavior_Order_notequer_Contract");
                        return;
                    }
                    if (UPDATE_Contract(model))//保存成功
                    {

                        // A failed file step is reported as a failed save, even though the
                        // contract row has already been updated.
                        if (!SaveFile(model.SC_NO))//保存附件
                        {
                            MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                            return;
                        }
                        Contract_DocItem = attBll.GetItems(model.SC_NO, (int)ConstantEnum.SalesBehavior.AttachmentType._2_CONTRACTTERMS);


                        // Edit access is re-checked after the update.
                        topEditDiv.Visible = IsEnableEdit();

                        BindUpGvFiles();
                        initPayItemGridView(model.SC_NO);
                    }
                    else
                    {
                        MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                        return;
                    }
                }
                else
                {
                    return;
                }

            }

            #region 保存成功后设置控件状态
            // The ViewState statuses are set to match what was just saved, so SetControlDisplay
            // shows the post-save layout.
            Status = (int)ConstantEnum.SalesBehavior.ContractStatus._1_FOLLOWING;
            AuditStatus = (int)ConstantEnum.SalesBehavior.ChanceAuditStatus._0_NOTSUBMITTED;

            //隐藏文件上传工具
            trUpload.Visible = false;

            btnSerchEMP.Enabled = false;
            btnseachorderno.Enabled = false;
            txtSignDate.Enabled = false;
            btnNew.Visible = false;
            btndel.Visible = false;
            //支付条项
            this.gvPayterms.Columns[0].Visible = false;
            this.gvPayterms.Columns[1].Visible = false;

            //隐藏附件删除列
            this.gvContractAttachment.Columns[2].Visible = false;
            this.gvContractAttachment.Columns[1].HeaderStyle.BorderColor = Color.FromName("#EAEAEA");


            // After a successful save the customer's active date is set to now.
            CustBLL cbl = new CustBLL();

            //合同保存成功后刷新客户激活时间
            cbl.UpdateActiveDT(System.DateTime.Now, model.SC_CUST_KEY);



            // The effect button follows the user's execute permission before the final visibility
            // pass.
            btnEffect.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._INDEX_ContractInfo, ConstantEnum.Operate._EXECUTE);
            //设置所有控件不可编辑
            UIHelper.ChangeControlsEnable(this, false);
            //设置关闭按钮功能
            btnClose.Visible = true;
            // The final visibility pass runs after the save has updated the statuses and HasSave.
            SetControlDisplay();
            CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);
            //父页关闭事件
            base.ExecuteClientFunction("window.returnValue=true");
            #endregion
        }
        catch (Exception ex)
        {
            // Any exception in the save is logged and shown as a failed save. Steps already done
            // are not rolled back here.
            MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            WriteExceptionLog(ex);
        }
    }

    #region 添加 修改 附件集合
    /// <summary>
    /// 新增合同
    /// </summary>
    /// <param name="model"></param>
    public bool ADD_Contract(Contract model)
    {
        ContractBL bll = new ContractBL();

        bool isSuccess = false;

        // Marks the page as saved, shows the new number, and wires the remittance history to that
        // number.
        isSuccess = bll.Add(model);

        if (isSuccess)
        {
            this.HasSave = "1";
            this.txtcontractNo.Text = model.SC_NO;
            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
            CloseConfirm(this.btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);
            //记录业务日志类ADD
            WriteBusinessLog(ConstantEnum.LogClass._CONTRACTINFO, model.SC_NO, ConstantEnum.LogEditType._INSERT);

            //付款历史
            ShowModalDialog2(this.historyIMG, "SalesBehavior_RemitRecord", "SalesBehavior/ContractRemit.aspx?ContractNo=" + model.SC_NO + "&op=" + OP, 520, 402, true);
            ShowModalDialog2(this.historylbl, "SalesBehavior_RemitRecord", "SalesBehavior/ContractRemit.aspx?ContractNo=" + model.SC_NO + "&op=" + OP, 520, 402, true);
            this.historydiv.Visible = true;
            // Sets the paid-information flag to 1 now that the contract exists.
            this.hfShow.Value = "1";
            ShowPaidAmount(model.SC_NO);
            // The sales-record key is refreshed for the audit pages once the contract is stored.
            hfSrKey.Value = bll.GetSrfKeyByContractNo(model.SC_NO);
        }
        return isSuccess;
    }
    public bool UPDATE_Contract(Contract model)
    {
        ContractBL bll = new ContractBL();

        bool isSuccess = false;

        // On success marks the page saved, logs the update, and refreshes the sales-record key.
        isSuccess = bll.Update(model);

        if (isSuccess)
        {
            this.HasSave = "1";
            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
            CloseConfirm(this.btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);
            //记录业务日志类ADD
            WriteBusinessLog(ConstantEnum.LogClass._CONTRACTINFO, model.SC_NO, ConstantEnum.LogEditType._UPDATE);
            hfSrKey.Value = bll.GetSrfKeyByContractNo(model.SC_NO);
        }
        return isSuccess;
    }

    /// <summary>
    /// 方法功能：检查合同支付条项
    /// </summary>
    /// <returns>成功返回1，付款条项不等于总金额返回0，付款条项已变更返回2</returns>
    public int ADD_ContractPayItems(string Contract_No)
    {
        txtorderno.Text.Trim();

        //付款总额
        decimal totalAmt = Method.FixToDec(txtAmount.Text);

        // The query string is read directly rather than OP. The change check applies only to
        // existing contracts.
        if (base.Request.QueryString["op"] != "new")
        {
            DataTable dt = (DataTable)this.Session["ContractPatItems"];
            ContractBL bll = new ContractBL();
            DataTable savedPayItems = bll.GetContractPayItemsList(this.txtcontractNo.Text.Trim());
            bool IsAlteredPayItems = false;
            if (dt != null && savedPayItems != null)
            {
                // Rows loaded from the database (LOAD_STATUS 0 or 2), sorted by SCP_KEY, are
                // compared with the stored list. The comparison is by position, so the stored list
                // must come back in the same key order for equal sets to match.
                DataRow[] newSelect = dt.Select("LOAD_STATUS<>1", "SCP_KEY");
                // A different count or any key mismatch counts as a change made elsewhere, and 2
                // is returned.
                if (newSelect.Length == savedPayItems.Rows.Count)
                {
                    int i = 0;
                    foreach (DataRow dr in newSelect)
                    {
                        if (dr["SCP_KEY"].ToString() != savedPayItems.Rows[i]["SCP_KEY"].ToString())
                        {
                            IsAlteredPayItems = true;
                            break;
                        }
                        i++;


                    }
                }
                else
                {
                    IsAlteredPayItems = true;
                }
            }

            if (IsAlteredPayItems)
            {
                return 2;
            }
        }

        int j;
        decimal payTotalAmt = 0;

        //付款天数
        double payDays = 0;


        // Sums the amount cell of each visible grid row, so the grid must be bound to the current
        // plan.
        for (j = 0; j < gvPayterms.Rows.Count; j++)
        {
            //参数处理
            payTotalAmt += Method.FixToDec(gvPayterms.Rows[j].Cells[4].Text.ToString().Trim());

            //参数处理
            payDays += Method.FixToDouble(gvPayterms.Rows[j].Cells[3].Text.ToString().Trim());
        }


        // The amounts must equal the total exactly. For a total of 10000, items of 3000 and 7000
        // return 1, while 3000 and 6000 return 0.
        if (totalAmt != payTotalAmt)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
    #endregion

    /// <summary>
    /// 合同生效
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnEffect_Click(object sender, EventArgs e)
    {
        // The status changes only if the business layer accepts it; otherwise the page is left as
        // it was.
        if (SetStatus(this.CurrentContractNo, (int)ConstantEnum.SalesBehavior.ContractStatus._4_WON))
        {
            MessageInfo.Text = GetMutillanguage("SalesBehavior_ContractEffectOK");
            SetControlDisplay();
            ExecuteClientFunction("window.returnValue = true;");
        }
    }

    /// <summary>
    /// 付款条项 新增按钮事件
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        // Both handlers run after the pay-item dialog closes and rebuild the grid from the session
        // plan it edited.
        InitPayItemsGridViewFormSession();
    }

    /// <summary>
    /// 打开付付款条项编辑框
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        InitPayItemsGridViewFormSession();
    }

     /// <summary>
    /// 付款条项历史 查看窗口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvPayterms_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label PayItemsKey = (Label)e.Row.FindControl("PayItemsKey");
            ImageButton ibtnEdit = e.Row.FindControl("ibtnEdit") as ImageButton;
            // Each row's edit dialog receives its row index, which counts only the visible rows
            // (those not flagged 2).
            ShowModalDialog2(ibtnEdit, "SMENUFUNC_MENUTEXT_10003_8", "SalesBehavior/ContractPayItems.aspx?orderNo=" + txtAmount.Text.Trim() + "&&op=edit&&index=" + e.Row.RowIndex.ToString(), 350, 300, true);


            HiddenField PayItemsKeyID = (HiddenField)e.Row.FindControl("hfPayItemsKey");

            LinkButton HasPayLink = e.Row.FindControl("lbHasPay") as LinkButton;
            HiddenField tContractNo = e.Row.FindControl("hfScNo") as HiddenField;
            HiddenField tStatus = e.Row.FindControl("hfStatus") as HiddenField;//标记付款条项是否做了变更
            // Readonly mode disables the history link. Otherwise it opens the remittances of this
            // item.
            if (OP == "readonly")
            {
                HasPayLink.Enabled = false;
            }
            else if (HasPayLink != null)
            {
                ShowModalDialog2(HasPayLink, "SalesBehavior_RemitRecord", "SalesBehavior/ContractRemit.aspx?ContractNo=" + tContractNo.Value + "&itemID=" + PayItemsKeyID.Value + "&op=" + OP, 520, 402, true);
            }
            else
            {
                HasPayLink.Enabled = false;
            }

            LinkButton LinkRemit = e.Row.FindControl("lnkRemit") as LinkButton;
            // Entering a remittance needs a row whose hfStatus is "0" and remit execute
            // permission; otherwise the link is disabled.
            if (OP == "readonly")
            {
                LinkRemit.Visible = false;
            }
            else if (LinkRemit != null && tStatus.Value == "0" && Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl._INDEX_REMIT, ConstantEnum.Operate._EXECUTE))
            {
                ShowModalDialog2(LinkRemit, "SalesBehavior_RemitRecord", "SalesBehavior/ContractRemitInfo.aspx?op=1&SCP_KEY=" + PayItemsKeyID.Value + "&ContractNo=" + tContractNo.Value, 350, 330, true);
            }
            else
            {
                LinkRemit.Enabled = false;
            }

            ContractBL bll = new ContractBL();
            // A row with remittances and an hfStatus of "0" cannot be selected, so it cannot be
            // deleted. This costs one database call per row.
            if (bll.IsHasPayItems(Method.FixToInt(PayItemsKeyID.Value)))//判断是否已有付款记录
            {
                CheckBox chkSelect = e.Row.FindControl("chkSelect") as CheckBox;
                if (chkSelect != null && tStatus != null)
                {
                    if (tStatus.Value == "0")
                    {
                        chkSelect.Enabled = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 删除支付条项
    /// </summary>
    protected void btndel_Click(object sender, EventArgs e)
    {

        DataTable dtPayItems = (DataTable)this.Session["ContractPatItems"];
        // These rows match the grid's rows one for one, so grid row i is visibleRows[i]. The array
        // is fixed here, so removals below do not shift it.
        DataRow[] visibleRows = dtPayItems != null ? dtPayItems.Select("LOAD_STATUS<>2") : new DataRow[0];
        for (int i = this.gvPayterms.Rows.Count - 1; i >= 0; i--)
        {
            int RownIndex = this.gvPayterms.Rows[i].RowIndex;
            CheckBox cblItem = (CheckBox)this.gvPayterms.Rows[i].FindControl("chkSelect");
            if (cblItem != null && cblItem.Checked == true)
            {
                try
                {
                    DataRow drItem = visibleRows[i];
                    // An unsaved row (LOAD_STATUS 1) is removed outright; a saved row (0) is only
                    // flagged 2 until save.
                    if (drItem["LOAD_STATUS"].ToString() == "1")
                    {
                        dtPayItems.Rows.Remove(drItem);
                    }
                    else if (drItem["LOAD_STATUS"].ToString() == "0")
                    {
                        ContractBL bll = new ContractBL();
                        if (bll.IsHasPayItems(Method.FixToInt(drItem["SCP_KEy"].ToString())))//当该付款条项中有付款记录时不能删除
                        {
                            // A checked saved item with remittances ends the loop, so checked rows
                            // above it in the grid stay as they are.
                            break;
                        }
                        else
                        {
                            drItem["LOAD_STATUS"] = "2";
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteExceptionLog(ex);
                }
            }
        }
        // The changed table goes back to session, and the grid is rebuilt without the flagged
        // rows.
        this.Session["ContractPatItems"] = dtPayItems;
        InitPayItemsGridViewFormSession();
    }

    /// <summary>
    /// 保存附件
    /// </summary>
    /// <returns>处理成功返回真，处理失败返回假</returns>
    private bool SaveFile(string Contract_noForFileUopload)
    {
        DataTable dt = Contract_DocItem;
        DateTime time = System.DateTime.Now;
        string FileType;
        string newuploadFileUrl;


        string oldFullName;
        string newFullName;
        try
        {
            // For a new contract every attachment row is a temporary upload, so each one is
            // renamed.
            if (base.Request["op"] == "new")//新增合同时增加的附件
            {
                foreach (DataRow dr in dt.Rows)
                {
                    try
                    {
                        //将路径重绑，名字改名转存
                        FileType = dr["AT_FILE_URL"].ToString();
                        //去服务器用户名
                        newuploadFileUrl = dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);
                        // Example: "E001_abc.pdf" in ContractTerms is moved to "abc.pdf" in the
                        // same folder.
                        oldFullName = this.UploadMapPath + "/ContractTerms/" + FileType;
                        newFullName = this.UploadMapPath + "/ContractTerms/" + newuploadFileUrl;

                        // A failed move is logged and skipped, and the other files are still
                        // processed.
                        File.Move(oldFullName, newFullName);
                    }
                    catch (Exception ex)
                    {
                        WriteExceptionLog(ex);
                    }
                }
                BindUpGvFiles();
            }
            else if (base.Request["op"] == "edit" || base.Request["op"] == "view")
            {
                // On edit, only AT_STATUS 1 rows are moved; rows flagged 2 have their files
                // deleted now.
                foreach (DataRow dr in dt.Rows)
                {

                    if (dr["AT_STATUS"].ToString() == "1")//新增的附件
                    {
                        try
                        {
                            //将路径重绑，名字改名转存
                            FileType = dr["AT_FILE_URL"].ToString();
                            //去服务器用户名
                            newuploadFileUrl = dr["AT_FILE_URL"].ToString().Substring(UserInfo.EMP_EMP_NO.Length + 1);

                            oldFullName = this.UploadMapPath + "/ContractTerms/" + FileType;
                            newFullName = this.UploadMapPath + "/ContractTerms/" + newuploadFileUrl;

                            File.Move(oldFullName, newFullName);
                        }
                        catch (Exception ex)
                        {
                            WriteExceptionLog(ex);
                        }
                    }
                    else if (dr["AT_STATUS"].ToString() == "2")//——删除——删除操作，保存的时候才真正消除物理文件
                    {
                        try
                        {
                            // The path is UploadMapPath plus the stored URL, so the URL must
                            // already include its ContractTerms folder, as the save builds it.
                            if (File.Exists(this.UploadMapPath + "/" + dr["AT_FILE_URL"].ToString()))//判断文件是否存在
                            {
                                File.Delete(this.UploadMapPath + "/" + dr["AT_FILE_URL"].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteExceptionLog(ex);
                        }
                    }
                }
                BindUpGvFiles();//当提示的时候改变附件
            }
            // Returns true even when single file steps failed. Only an error outside the per-file
            // handlers returns false.
            return true;
        }
        catch (Exception ex)
        {
            Lorrolio.CRMS.Common.LogHelper.WriteExceptionLog(ex);
            return false;
        }
    }

    /// <summary>
    /// 上传文件-清空队列--最后点击保存按钮时候才写入物理文件。--安全性
    /// </summary>
    private void FlaseUpFile()
    {
        // Uploads go to a temporary name and are listed in the ViewState table with AT_STATUS 1.
        // SaveFile gives them their final name at save.
        DataTable dt = Contract_DocItem;
        string filename = RelatedFile.PostedFile.FileName;
        string tempFileName = RelatedFile.PostedFile.FileName.Trim();//本地文件名
        //检查目录是否存在，不存在则创建
        try
        {
            // The upload folder is created on first use. If that fails, the upload is dropped
            // after logging.
            if (!Directory.Exists(this.UploadMapPath + "/ContractTerms/"))
            {
                Directory.CreateDirectory(this.UploadMapPath + "/ContractTerms/");
            }
        }
        catch (Exception ex)
        {
            Lorrolio.CRMS.Common.LogHelper.WriteExceptionLog(ex);
            return;
        }

        string strFullName = "";
        string strFileName = "";
        try
        {

            #region 选择文件后再判断--不用填写路径---


            // 5242880 bytes is 5 × 1024 × 1024. Larger files get the size message.
            if ((RelatedFile.PostedFile.ContentLength < 5242880))
            {
                if (tempFileName != "")
                {
                    // A name with no '.' splits into one part, and such files are ignored without
                    // a message.
                    string[] strTempFileNames = tempFileName.Split('.');
                    //取得文件名
                    strFileName = tempFileName.Substring(tempFileName.LastIndexOf(@"\") + 1);

                    //与前台js判断 一致，判断文件长度，限制在60字符内；
                    if (strFileName.Length > 60)
                    {
                        base.DisplayClientMessageByLanKey("COMMON_FileNamelen_60");
                        return;
                    }
                    if (strTempFileNames.Length == 1)
                    {
                        return;
                    }
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // The same name cannot be attached twice among rows not flagged for
                        // removal.
                        DataRow[] drArr = dt.Select("AT_FILE_NAME='" + strFileName.Replace("'", "''") + "' AND AT_STATUS<>2");
                        if (drArr.Length > 0)
                        {
                            ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SalesBehavior_FileExiste") + "')");
                            return;

                        }

                    }
                    // Blocked extensions are dropped without a message.
                    if (Method.IsBlockedExtension(Path.GetExtension(tempFileName)))
                    {
                        return;
                    }

                    // The stored name is the employee number, "_", a new GUID and the original
                    // extension. This keeps names unique and lets Page_Load find leftovers by
                    // prefix.
                    tempFileName = base.UserInfo.EMP_EMP_NO + "_" + System.Guid.NewGuid().ToString() + Path.GetExtension(tempFileName);

                    strFullName = UploadMapPath + "/ContractTerms/" + tempFileName;
                    RelatedFile.PostedFile.SaveAs(strFullName);

                    // The row counter in ViewState makes temporary IDs: a counter of 7 gives
                    // "L0007".
                    int count = 1;
                    if (ViewState["Contract_rowIndex"] != null && ViewState["Contract_rowIndex"].ToString() != "")
                    {
                        count = Method.FixToInt(ViewState["Contract_rowIndex"]) + 1;
                    }
                    ViewState["Contract_rowIndex"] = count;
                    DataRow dRow = dt.NewRow();
                    dRow["AT_FILE_NAME"] = strFileName;
                    dRow["AT_FILE_URL"] = tempFileName;
                    dRow["AT_STATUS"] = 1;
                    dRow["AT_ID"] = "L" + (count).ToString("0000");
                    dt.Rows.Add(dRow);
                    // Writes the table back, because the getter may have returned a fresh table
                    // that ViewState does not hold yet.
                    Contract_DocItem = dt;
                    BindUpGvFiles();
                }
            }
            #endregion
            else
            {
                //文件超出大小限制
                base.DisplayClientMessageByLanKey("COMMON_Filelen_5M");

                return;
            }
        }
        catch (Exception ex)
        {
            Lorrolio.CRMS.Common.LogHelper.WriteExceptionLog(ex);
        }
    }

    /// <summary>
    /// 更新文件浏览控件
    /// </summary>
    private void BindUpGvFiles()
    {
        // Rows flagged 2 stay in ViewState until save but are left out of the grid.
        DataRow[] drs = Contract_DocItem.Select("AT_STATUS<>2");
        DataTable dtNew = Contract_DocItem.Clone();
        foreach (DataRow dr in drs)
        {
            dtNew.Rows.Add(dr.ItemArray);
        }
        this.gvContractAttachment.DataSource = dtNew;

        gvContractAttachment.DataBind();
    }
    /// <summary>
    /// When ViewState is empty, the getter returns a new empty table from attBll and does not store
    /// it. Callers that change it must assign it back.
    /// </summary>
    private DataTable Contract_DocItem
    {
        get
        {
            if (ViewState["Contract_DocItem"] != null)
                return ViewState["Contract_DocItem"] as DataTable;
            else
                return attBll.GetDocItemDataTable();
        }
        set
        {
            ViewState["Contract_DocItem"] = value;
        }
    }

    /// <summary>
    /// 附件移除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        LinkButton db = (LinkButton)sender;
        if (db != null && db.CommandName == "Delete")
        {
            // The button sits in a template cell, so the naming container of its parent gives the
            // grid row.
            GridViewRow gvr = (GridViewRow)db.Parent.NamingContainer;
            Label lblkey = gvr.FindControl("lblKey") as Label;
            if (lblkey != null && Contract_DocItem != null)
            {
                DataTable dt = Contract_DocItem;
                try
                {
                    // Rows.Find needs a primary key on the table. A missing key or row throws, and
                    // the error is logged.
                    DataRow dr = dt.Rows.Find(lblkey.Text);
                    // A file uploaded in this page is removed from the list now; a stored one is
                    // flagged 2 so save deletes it.
                    if (dr["AT_STATUS"].ToString() == "1")
                    {
                        dt.Rows.Remove(dr);
                    }
                    else
                    {
                        dr["AT_STATUS"] = "2";//删除状态,保存时在执行文件删除的操作
                    }
                }
                catch (Exception ex)
                {
                    Lorrolio.CRMS.Common.LogHelper.WriteExceptionLog(ex);
                }
                Contract_DocItem = dt;
            }
        }
        //解决列表不统一问题
        BindUpGvFiles();
    }

    /// <summary>
    /// 合同附件上传
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // Upload runs only when a file was chosen. The label the client script filled is cleared
        // either way.
        if (!string.IsNullOrEmpty(RelatedFile.PostedFile.FileName))
        {
            FlaseUpFile();
        }

        lblFileUp.Text = "";
    }
    protected void gvContractAttachment_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtdelete = e.Row.FindControl("lbtdelete") as LinkButton;
            if (lbtdelete != null)
            {
                // Each attachment delete link asks for confirmation before posting back.
                lbtdelete.Attributes["onclick"] = "return window.confirm('" + GetMutillanguageForScript("COMMON_Message_IsSureToDelete") + "');";
            }
        }
    }
    #endregion
    /// <summary>
    /// 记录变更检测
    /// </summary>
    /// <returns></returns>
    private bool CheckRecord()
    {
        // Reloads the contract by the number in the box. Status 2 or a missing contract shows a
        // message, closes the window and returns false.
        Contract model = new Contract();
        ContractBL bll = new ContractBL();
        model = bll.GetModel(this.txtcontractNo.Text.Trim());
        if (model != null)
        {
            if (model.SC_STATUS == 2)
            {
                base.DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                //设置关闭窗口功能;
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
            base.DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            //设置关闭窗口功能;
            ExecuteClientFunction("CloseWindow()");
            return false;
        }

    }

    protected void historylbl_Click(object sender, EventArgs e)
    {
        // Runs after the remittance history dialog, refreshing the paid amounts in the grid and
        // the totals.
        UpdatePayItemsGridView();
    }
    protected void historyIMG_ServerClick(object sender, ImageClickEventArgs e)
    {
        // Recomputes only the paid and unpaid totals.
        ShowPaidAmount(txtcontractNo.Text.Trim());
    }

    /// <summary>
    /// 作废按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnInvalid_Click(object sender, EventArgs e)
    {
        // Only the message, the close confirmation and the ViewState status are changed here;
        // Status 3 makes SetControlDisplay hide the action buttons.
        MessageInfo.Text = GetMutillanguage("SalesBehavior_InvalidSuccessMsg");
        CloseConfirm(this.btnClose, "COMMON_Button_Close", "", false);

        Status = 3;
        SetControlDisplay();
        ExecuteClientFunction("window.returnValue=true");
    }

    /// <summary>
    /// 付款历史后更新 付款条项grid
    /// </summary>
    protected void lbHasPay_Click(object sender, EventArgs e)
    {
        // Both links open remittance dialogs; afterwards the grid is refreshed and the opener is
        // told to reload.
        UpdatePayItemsGridView();
        base.ExecuteClientFunction("window.returnValue=true");
    }
    /// <summary>
    /// 付款历史后更新 付款条项grid
    /// </summary>
    protected void lnkRemit_Click(object sender, EventArgs e)
    {
        UpdatePayItemsGridView();
        base.ExecuteClientFunction("window.returnValue=true");
    }
    /// <summary>
    /// 按合同号刷新 付款条项 ItemsGridView
    /// </summary>
    private void UpdatePayItemsGridView()
    {
        // Only HAS_PAY_AMT is copied from fresh database rows onto session rows with the same
        // SCP_KEY. Other columns and LOAD_STATUS keep their unsaved edits.
        DataTable dtRefreshPayItems = new DataTable();
        ContractBL bll = new ContractBL();
        dtRefreshPayItems = bll.GetContractPayItemsList(txtcontractNo.Text);
        DataTable dt = (DataTable)this.Session["ContractPatItems"];
        if (dtRefreshPayItems != null && dt != null)
        {
            foreach (DataRow dr in dt.Rows)
            {
                foreach (DataRow drRefresh in dtRefreshPayItems.Rows)
                {
                    if (dr["SCP_KEY"].ToString() == drRefresh["SCP_KEY"].ToString())
                    {
                        dr["HAS_PAY_AMT"] = drRefresh["HAS_PAY_AMT"].ToString();
                    }
                }
            }
        }
        //按新添加的数据，更新"付款条项"中的付款记录
        this.Session["ContractPatItems"] = dt;
        // Rebinds from the merged session table, then recomputes the paid and unpaid totals.
        InitPayItemsGridViewFormSession();

        ShowPaidAmount(this.txtcontractNo.Text);
    }


    #region 审核事件
    protected void btnSubmitToAudit_Click(object sender, EventArgs e)
    {
        if (HasCommit == "1")
        {
            return;
        }

        // The flag is set before the checks, so any outcome blocks a second submission from this
        // page.
        HasCommit = "1";
        string contractKey = txtcontractNo.Text;
        // A flow must be selected and the contract must have a number.
        if (CurrentAuditFlowKey != 0 && !string.IsNullOrEmpty(txtcontractNo.Text))
        {
            if (auditBll.SubmitFlowToAudit(CurrentAuditFlowKey, base.UserInfo.EMP_EMP_NO,
                ConstantEnum.FlowType.CONTRACT_FLOW, base.UserInfo.EMP_DEPT_NO, contractKey))//工作流启动
            {
                ContractBL bll = new ContractBL();
                // Once the flow has started, the contract's audit status is set. Success also
                // updates the ViewState copy.
                SetAuditStatus(contractKey, (int)ConstantEnum.SalesBehavior.ChanceAuditStatus._2_WORKFLOW);

                //发送审核提醒
                try
                {
                    // Notifies the auditor of the flow's first phase. Any failure here is ignored,
                    // so the submission still counts.
                    FLOW_PHASE FlowPhase = flowBll.GetFirstPhaseByFlowKey(CurrentAuditFlowKey);//根据流程信息获取第一阶段的审核信息
                    AUDIT audit = new AUDIT();
                    audit.AU_REL_KEY = contractKey;
                    AuditRemind remind = new AuditRemind();
                    remind.SendContractAuditReminder(audit, FlowPhase.FLOW_AUDITOR, (int)ConstantEnum.AuditType.Initiator);
                }
                catch
                { }

                ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentContractNo + "&type=" + (int)ConstantEnum.FlowType.CONTRACT_FLOW, 620, 400, true);
                ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentContractNo + "&type=" + (int)ConstantEnum.FlowType.CONTRACT_FLOW, 620, 400, true);

                // The visibility pass runs after the audit status change, so the submit controls
                // are hidden.
                SetControlDisplay();

                MessageInfo.Text = GetMutillanguage("COMMON_Message_Submit_OK");

                ExecuteClientFunction("window.returnValue = true;");
            }
            else
            {
                MessageInfo.Text = GetMutillanguage("COMMON_Message_Submit_Faild");
            }
        }
    }
    /// <summary>
    /// 赢单
    /// </summary>
    protected void btnEndCase_Click(object sender, EventArgs e)
    {
        //--→判定合同状态
        orderBL OrderBll = new orderBL();
        // Stops if the contract was deleted or is already status 2; CheckRecord closes the window
        // itself.
        if (!CheckRecord())
        {
            return;
        }
        // A completed order cannot be closed as won again.
        if (OrderBll.GetOrderComplete(txtorderno.Text.Trim()).ToLower() == "true")
        {
            MessageInfo.Text = GetMutillanguage("SalesBehavior_OrderComplete_warn");
            return;
        }

        //赢单操作
        ContractBL contarctBll = new ContractBL();
        string _ContractNo = txtcontractNo.Text.Trim();
        string _OrderNo = txtorderno.Text.Trim();
        orderData order = OrderBll.GetOrderModel(_OrderNo);
        #region -----对订单收款总额和付款计划的付款总金额做对比
        // The payment plan must be unchanged elsewhere and its amounts must equal the total, as
        // for saving.
        int payItemsCheck = ADD_ContractPayItems(txtcontractNo.Text.Trim());
        if (payItemsCheck == 2)
        {
            MessageInfo.Text = GetMutillanguage("SalesBehavior_ContractPayItemsHasChange");
            return;
        }
        else if (payItemsCheck == 0)
        {
            MessageInfo.Text = GetMutillanguage("SalesBehavior_Order_notequer_Contract");
            return;
        }
        #endregion
        AwokeBL awkbll = new AwokeBL();
        // The order status is read before Contracteffect. An order status of 8 skips the won
        // reminder.
        int salestype = order.SO_ORDER_STATUS;
        contarctBll.Contracteffect(_ContractNo, _OrderNo);//--→已判断状态信息
        if (salestype != 8)
        {
            awkbll.AddRemind(order.SO_SALES_NO, _OrderNo, (int)ConstantEnum.AwokeType._4_WON_CONTRACT);
        }

        //赢单后 修改产品列表的预计售出时间
        ProductListBL Prolistbll = new ProductListBL();
        // Each product's sale date is set to now, using the text of cell 0 of each product row.
        for (int i = 0; i < this.gvorderList.Rows.Count; i++)
        {
            Prolistbll.ChangeProductSaleDate(this.gvorderList.Rows[i].Cells[0].Text.ToString().Trim(), System.DateTime.Now);
        }

        //设置所有控件不可编辑
        UIHelper.ChangeControlsEnable(this, false);
        // The upload button is disabled explicitly as well.
        btnUpload.Enabled = false;

        MessageInfo.Text = GetMutillanguage("COMMON_Message_Won_OK");
        CloseConfirm(this.btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);


        this.txteffectDT.Text = DateTime.Now.ToShortDateString();
        this.txteffectDT.Visible = true;
        this.lbleffectDT.Visible = true;

        base.ExecuteClientFunction("window.returnValue=true");

        topEditDiv.Visible = false;
        // Status 2 is kept in ViewState so the final visibility pass hides the action buttons.
        Status = 2;
        SetControlDisplay();
    }

    /// <summary>
    /// The ViewState copy changes only when the business layer reports success, so the page never
    /// shows a status that was not stored.
    /// </summary>
    private bool SetAuditStatus(string contractKey, int status)
    {
        ContractBL bll = new ContractBL();
        bool success = bll.SetAuditStatus(contractKey, status);
        if (success)
        {
            AuditStatus = status;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same pattern as SetAuditStatus, but for the contract status.
    /// </summary>
    private bool SetStatus(string contractKey, int status)
    {
        ContractBL bll = new ContractBL();
        bool success = bll.SetStatus(contractKey, status);
        if (success)
        {
            Status = status;
            return true;
        }
        return false;
    }



    /// <summary>
    /// 是否可以提交到审核
    /// </summary>
    /// <returns></returns>
    private bool IsSubmitToAuditEnable()
    {
        // Submission is refused only when the linked sales record is invalid. Each call reads
        // ChanceStatus, which may query the database.
        if (ChanceStatus == (int)ConstantEnum.SalesBehavior.ChanceStatus._2_INVALID)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Same rule as IsSubmitToAuditEnable, but for the effect button.
    /// </summary>
    private bool IsEffectEnable()
    {
        if (ChanceStatus == (int)ConstantEnum.SalesBehavior.ChanceStatus._2_INVALID)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Editing needs update permission and a linked sales record that is not invalid.
    /// </summary>
    private bool IsEnableEdit()
    {
        if (!Authorization.Validate(base.UserInfo.USER_ID, ConstantEnum.UserControl._INDEX_ContractInfo, ConstantEnum.Operate._UPDATE))
        {
            return false;
        }
        if (ChanceStatus == (int)ConstantEnum.SalesBehavior.ChanceStatus._2_INVALID)
        {
            return false;
        }
        return true;
    }
    #endregion

    #region  //产品折扣价格低于参考价格标红
    protected void gvorderList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label _lblRealPrice = e.Row.FindControl("lblRealPrice") as Label;
            Label _ProductNo = e.Row.FindControl("lblProductNo") as Label;
            ContractBL _contractBLL = new ContractBL();
            // Runs for every product row. When the price-warning setting is on, each row loads its
            // product.
            if (_contractBLL.LessThanRemind())
            {
                Lorrolio.CRMS.BLL.SystemSetting.ProductListBL PBLL =
                    new Lorrolio.CRMS.BLL.SystemSetting.ProductListBL();
                Lorrolio.CRMS.Entities.ProductListE productModel = new Lorrolio.CRMS.Entities.ProductListE();

                productModel = PBLL.GetModel(_ProductNo.Text);
                if (productModel != null)
                {
                    // The net price turns red when it is below the product's minimum price.
                    if (productModel.PROD_MINI_PRICE > Lorrolio.CRMS.Common.Method.FixToDec(_lblRealPrice.Text))
                    {
                        _lblRealPrice.ForeColor = Color.Red;
                    }
                }
            }
        }
    }
    #endregion
}
