/*
 * Drives the create, edit, view and read-only screen for a sales order: its header fields, its
 * product lines, its attachments and the steps that move its status on. The page state lives in
 * ViewState: the permission flags, the order and audit status, the OP mode, the current order
 * number and the saved/committed flags. Product lines are held as a DataTable in
 * Session["OrderProduct"], and each row carries a LOAD_STATUS code. Attachments are a
 * List<ATTACHMENT> in ViewState, and each item carries an AT_STATUS code. Dialog pages hand their
 * picks back through session keys that the click handlers read. DoSave gathers all of this into
 * one orderData for the business layer, and SetControlDisplay redraws the buttons from the
 * resulting state.
 */
using System;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.BLL.SalesBehavior;
using System.Data;
using Lorrolio.CRMS.BLL.SystemSetting;
using System.Web.UI.WebControls;
using System.IO;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.CRMSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Entities.FlowAudit;
using System.Drawing;
using System.Collections.Generic;

public partial class SalesBehavior_NewOrder : PageBase
{
    /// <summary>
    /// The AttachmentBL Object
    /// </summary>
    AttachmentBl attBl = new AttachmentBl();
    /// <summary>
    /// Replaced with a fresh instance inside DoSave before the opportunity-to-order checks. Every
    /// other method in the page uses whichever instance this field holds at the time.
    /// </summary>
    orderBL OBL = new orderBL();
    /// <summary>
    /// Filled by InitControls from the database. ddlOpporBind reads SO_REF_NO from it so that the
    /// order's own opportunity stays in the list. On requests where InitControls has not run, it
    /// holds a freshly constructed orderData.
    /// </summary>
    orderData model = new orderData();
    DiscountBL disbl = new DiscountBL();
    Lorrolio.CRMS.BLL.CustomerResource.CustBLL custBll = new Lorrolio.CRMS.BLL.CustomerResource.CustBLL();
    AuditFlowBLL auditBll = new AuditFlowBLL();
    FlowBLL flowBll = new FlowBLL();

    #region Protected Attributes

    /// <summary>
    /// Kept in ViewState so that the permission checks run only on the first request and are still
    /// known on postbacks. It reads as false when it was never set.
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
        set
        {
            this.ViewState["ExecuteAuth"] = value;
        }
    }

    private bool PrintAuth
    {
        get
        {
            return this.ViewState["PrintAuth"] != null && bool.Parse(this.ViewState["PrintAuth"].ToString());
        }
        set
        {
            this.ViewState["PrintAuth"] = value;
        }
    }

    /// <summary>
    /// Decides whether ShowExportButton may show the Excel export button at all. It is set once on
    /// first load from the EXPORT right.
    /// </summary>
    private bool ExportAuth
    {
        get
        {
            if (this.ViewState["ExportAuth"] == null)
            {
                return false;
            }

            return (bool)this.ViewState["ExportAuth"];
        }
        set
        {
            this.ViewState["ExportAuth"] = value;
        }
    }

    /// <summary>
    /// Gates the invalidate button through ShowInvalidButton. Page_Load copies ExecuteAuth into it,
    /// so it follows the EXECUTE right.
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
        set
        {
            this.ViewState["InvalidAuth"] = value;
        }
    }

    /// <summary>
    /// Physical folder for order attachment files and print output. FlashUpFile and btnPrint_Click
    /// create it on demand.
    /// </summary>
    string upLoadPath
    {
        get
        {
            return base.UploadMapPath + "\\Order\\";
        }
    }

    /// <summary>
    /// Gets whether has audit flow.
    /// </summary>
    /// <value>Returns true when choose any audit flow.</value>
    private bool IsExistFlow
    {
        // True when the user has at least one audit flow, that is, when ddlFlow was bound with any
        // item on first load. SetControlDisplay uses it to choose between a submit-to-audit path
        // and a direct confirm path.
        get
        {
            if (ddlFlow.Items.Count <= 0)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Gets the current audit flow.
    /// </summary>
    /// <value>Return the key of current audit flow.</value>
    private int CurrentAuditFlowKey
    {
        get
        {
            // Key of the flow picked in ddlFlow, converted with Method.FixToInt.
            // btnSubmitToAudit_Click uses it both to submit and to find the first flow phase.
            return Method.FixToInt(ddlFlow.SelectedValue);
        }
    }

    /// <summary>
    /// Audit status of the loaded order, cached in ViewState. It defaults to 0 when nothing was
    /// stored, which is the value SetControlDisplay treats as not yet audited.
    /// </summary>
    private int AuditStatus
    {
        get
        {
            if (this.ViewState["AuditStatus"] != null)
            {
                return Convert.ToInt32(this.ViewState["AuditStatus"]);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            this.ViewState["AuditStatus"] = value;
        }
    }

    /// <summary>
    /// Order status cached in ViewState. It is compared against ConstantEnum.OrderStatus values to
    /// decide which action buttons appear. It defaults to 0 when nothing was stored.
    /// </summary>
    private int Status
    {
        get
        {
            if (this.ViewState["Status"] != null)
            {
                return Convert.ToInt32(this.ViewState["Status"]);
            }
            else
            {
                return 0;
            }
        }
        set
        {
            this.ViewState["Status"] = value;
        }
    }

    /// <summary>
    /// Page mode taken from the op query value on first load and kept across postbacks. The values
    /// checked are "new", "edit", "view" and "readonly", and any other value leaves only the basic
    /// buttons.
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
    /// Order number of the record shown. It is empty for a new order until ADD assigns one, and the
    /// audit history dialogs are opened with this value.
    /// </summary>
    private string CurrentOrderNo
    {
        get
        {
            if (this.ViewState["CurrentOrderNo"] != null)
            {
                return this.ViewState["CurrentOrderNo"].ToString();
            }
            else
            {
                return "";
            }
        }
        set
        {
            this.ViewState["CurrentOrderNo"] = value;
        }
    }

    /// <summary>
    /// The string "1" once DoSave has stored the order in this page's life, otherwise "0". DoSave
    /// refuses a second save while it is "1", and SetControlDisplay shows the saved-state buttons
    /// from it.
    /// </summary>
    private string HasSave
    {
        get
        {
            if (this.ViewState["hasSave"] != null)
            {
                return this.ViewState["hasSave"].ToString();
            }
            else
            {
                return "0";
            }
        }
        set
        {
            this.ViewState["hasSave"] = value;
        }
    }

    /// <summary>
    /// Set to "1" the first time the submit-to-audit button runs, so a repeated click or resubmit
    /// in the same page life returns without submitting the flow twice.
    /// </summary>
    private string HasCommit
    {
        get
        {
            if (this.ViewState["hasCommit"] != null)
            {
                return this.ViewState["hasCommit"].ToString();
            }
            else
            {
                return "0";
            }
        }
        set
        {
            this.ViewState["hasCommit"] = value;
        }
    }

    #endregion
    /// <summary>
    /// On first load this resolves the rights, clears leftover state, wires the client scripts and
    /// dialogs, binds the lookup lists, and sets up the controls for the OP mode. On every request,
    /// postbacks included, it refreshes the opportunity dialog URL, attaches the invalidate handler
    /// and recomputes button visibility. Click handlers run after Page_Load, so those that change
    /// state call SetControlDisplay again themselves.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.ExecuteAuth = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.NewOrder, ConstantEnum.Operate.EXECUTE);
            this.ExportAuth = this.PrintAuth = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.NewOrder, ConstantEnum.Operate.EXPORT);
            // The invalidate right mirrors the execute right, so a user who may execute orders may
            // also void them.
            this.InvalidAuth = this.ExecuteAuth;

            // Drops cached attachments, the product table and the saved flag so that a fresh load
            // always starts from the database rather than from an earlier visit's state.
            this.ViewState.Remove("Attachments");
            this.Session.Remove("OrderProduct");
            this.ViewState.Remove("hasSave");

            string orderno = Request.QueryString["key"];

            #region Register JS

            chkSendMail.Attributes["onclick"] = "checkChange();";
            btnUpload.Attributes["onclick"] = "return ShowInfo('" + lblFileUp.ClientID + "','" + GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";
            btndel.Attributes["onclick"] = "return ShowConfirm('gvorder','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')";

            #endregion

            AuthorizationReview(ConstantEnum.UserControl.NewOrder);

            // Each button opens a dialog page. The matching click handlers later read what the
            // dialog left in session: SearchCust for the customer, QUOTION_KEY for the quotation,
            // and the OrderProduct table for product edits.
            ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT", "CustomerResource/SelectCustomer.aspx?SearchType=single&&isUpdate=y", 863, 660, true);
            ShowModalDialog2(btnNew, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/OrderProduct.aspx?SearchType=single&&isUpdate=y&op=new", 370, 480, true);
            ShowModalDialog2(btnquto, "SalesBehavior_SelectQuotion", "SalesBehavior/QuotationSelect.aspx?SearchType=single&&isUpdate=y", 863, 660, true);

            string _bindAutoComplete = "'CID','txtCustName','ddlOppor','oppKey','ddlSales','txtcontact','txtEmail','txtaddress'";
            AutoCompleteAsyn.SetAttribute(txtCustName, CID.ID.ToString(), reqcust.ID.ToString(), ConstantEnum.UserControl.NewOrder, "GetCustName", "CheckCustData", _bindAutoComplete);



            this.InitMutilLanguage();
            UIHelper.BindCodesToDdl(ddlStatus, "OrderStatus_CD", false);
            UIHelper.BindCodesToDdl(ddlAuditStatus, "Audit_SeriesAuditStatus_CD", false);
            UIHelper.BindCodesToDdl(ddlPaycondition, "PayCondition_CD", false);
            UIHelper.BindCodesToDdl(ddlPayMethod, "PayMethod_CD", false);
            UIHelper.BindCodesToDdl(ddlShipMethod, "SO_SHIP_METHOD_CD", false);
            UIHelper.BindCodesToDdl(drpInvoiceType, "InvoiceType_CD", true);


            // Opened from an order reminder with rmdType 1: both the urge reminder and the common
            // reminder for this order are removed, so the reminder is treated as read once the
            // order is opened.
            if (!string.IsNullOrEmpty(Request["rmdType"]) && Request["rmdType"].Trim() == "1")
            {
                AwokeBL aBL = new AwokeBL();
                aBL.RemoveOrderRemind(orderno, (int)ConstantEnum.SIGN.OrderURGE);
                aBL.RemoveOrderRemind(orderno, (int)ConstantEnum.SIGN.CommonRemind);
            }

            // Opened from an audit reminder: the reminder whose kind matches the rmdType code (32,
            // 33 or 34) is removed for the audit key in "au". The opener is told through
            // returnValue to refresh.
            if (Request["rmdType"] != null && Request["au"] != null)//用户审核
            {
                AwokeBL aBL = new AwokeBL();
                string au_key = Request["au"].ToString();
                string type = Request["rmdType"].ToString();

                if (type == "32")//✔ 订单审核提醒
                {
                    aBL.RemoveRemind("", au_key.ToString(), (int)ConstantEnum.SIGN.OrderReviewFlow);
                }
                else if (type == "33")//✔ 报价审核通过->订单
                {
                    aBL.RemoveRemind("", au_key.ToString(), (int)ConstantEnum.SIGN.ReviewPassQuotationToOrder);
                }
                else if (type == "34")//✔ 自动审核提醒
                {
                    aBL.RemoveRemind("", au_key.ToString(), (int)ConstantEnum.SIGN.OrderAutoReview);
                }

                ExecuteClientFunction("window.returnValue=true");
            }

            // The status passed in the URL is kept in hfStatus. CheckRecord later compares it with
            // the stored status to detect that someone else changed the order in the meantime.
            if (Request["status"] != null)
            {
                this.hfStatus.Value = Request.QueryString["status"];
            }

            #region Order Print
            SysslbBL slb = new SysslbBL();
            #endregion

            // The op query value is required: if it is absent, ToLower is called on null and first
            // load fails.
            this.OP = Request.QueryString["op"].ToLower();

            // Read-only mode disables every control and hides editing, upload and mail options. It
            // shows the salesperson as plain text instead of the dropdown, then loads the order. A
            // false result from InitControls means the order is gone and the window is being
            // closed, so setup stops there.
            if (this.OP == "readonly")
            {
                UIHelper.ChangeControlsEnable(this, false);
                btnSave.Visible = false;
                btnNew.Visible = false;
                btndel.Visible = false;

                txtOrderDate.Enabled = false;
                txtShipDate.Enabled = false;
                btnSearchCust.Enabled = false;
                ibtnOpporNew.Enabled = false;
                btnquto.Enabled = false;

                gvorder.Columns[0].Visible = false;
                gvorder.Columns[1].Visible = false;

                trUpLoad.Visible = false;
                chkSendMail.Visible = false;
                chkSendAtt.Visible = false;
                gvAttachment.Columns[2].Visible = false;
                gvAttachment.Columns[1].HeaderStyle.BorderColor = Color.FromName("#EAEAEA");
                ddlSales.Visible = false;
                txtSaler.Visible = true;

                if (!InitControls(orderno))
                {
                    return;
                }
            }
            // View mode shows a filled, disabled form with a close button. The edit link it builds
            // carries the stored status, so that CheckRecord in edit mode can compare against it.
            if (this.OP == "view")
            {
                CloseConfirm(btnClose, "COMMON_Button_Close");
                UIHelper.ChangeControlsEnable(this, false);
                btnSave.Visible = false;
                btnClose.Enabled = true;
                btnClose.Visible = true;
                btnNew.Visible = false;
                btndel.Visible = false;

                txtOrderDate.Enabled = false;
                txtShipDate.Enabled = false;
                btnSearchCust.Enabled = false;
                ibtnOpporNew.Enabled = false;
                btnquto.Enabled = false;

                gvorder.Columns[0].Visible = false;
                gvorder.Columns[1].Visible = false;
                trUpLoad.Visible = false;
                chkSendMail.Visible = false;
                chkSendAtt.Visible = false;
                gvAttachment.Columns[2].Visible = false;
                gvAttachment.Columns[1].HeaderStyle.BorderColor = Color.FromName("#EAEAEA");
                ddlSales.Visible = false;
                txtSaler.Visible = true;

                if (!InitControls(orderno))
                {
                    return;
                }

                btnEdit.NavigateUrl = "~/SalesBehavior/NewOrder.aspx?op=edit&status=" + model.SO_ORDER_STATUS + "&key=" + Request["key"] + "&rmdType=0";
            }
            else
            {
                ShowExportButton(false);

                // Edit mode loads the existing order and locks the order number. It also turns off
                // KYCustomValidator1 on that field, since the number already exists.
                if (OP == "edit" || OP == "view" || OP == "readonly")
                {
                    txtOrderNO.Attributes["readOnly"] = "readOnly";
                    KYCustomValidator1.Enabled = false;
                    CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

                    if (!InitControls(orderno))
                    {
                        return;
                    }
                }
                else
                {
                    // New mode starts with today's date and the current user as maker. If a
                    // custkey came in the URL, the customer is placed in session and SearchCust
                    // fills the customer fields as if the customer dialog had returned it.
                    lnkRelateActivity.Visible = false;
                    CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

                    txtOrderDate.Text = DateTime.Now.ToShortDateString();
                    txtmaker.Text = this.UserInfo.EMP_NAME;
                    MakerNo.Value = this.UserInfo.EMP_EMP_NO;
                    // Cleared so that no order number from an earlier order lingers in this
                    // session entry while a new order is being entered.
                    this.Session["_SOD_ORDER_NO"] = "";

                    //redirect from contact/contact list
                    if (Request["custkey"] != null && Request["custkey"].ToString() != "")
                    {
                        Lorrolio.CRMS.Entities.CustomerResource.Cust searchCust = custBll.SearchCustByKey(Request["custkey"].ToString());
                        this.Session["SearchCust"] = searchCust;
                        SearchCust();
                    }
                }

                ddlSales.Visible = true;
                txtSaler.Visible = false;
            }

            // Binds only the normal-type flows available to this employee. An empty result makes
            // IsExistFlow false, so orders go straight to confirmation instead of audit.
            this.ddlFlow.DataSource = auditBll.GetMyFlowOfInUserByType(this.UserInfo.EMP_EMP_NO, (int)ConstantEnum.FlowType.Normal_Flow);
            this.ddlFlow.DataBind();

            // InitGrid reads the order number from the key query value or from hfKey. For a new
            // order both are empty, which yields an empty product table that is stored in session.
            this.InitGrid();


            this.BindAttachments();

            this.hfLostWarnMsg.Value = GetMutillanguageForScript("SalesBehavior_InvalidConfirmMsg");

            SetRelateActitiveClick(this.hfKey.Value);

            // Both history controls open the audit record dialog for CurrentOrderNo. For a new
            // order that is still empty here, and btnSubmitToAudit_Click wires them again after a
            // submit.
            ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentOrderNo + "&type=" + (int)ConstantEnum.FlowType.Normal_Flow, 620, 400, true);
            ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentOrderNo + "&type=" + (int)ConstantEnum.FlowType.Normal_Flow, 620, 400, true);


        }

        // Rebuilt on every request so the new-opportunity dialog always receives the current
        // customer key and salesperson, even after either changed on a postback.
        ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + this.CID.Value + "&saleskey=" + this.ddlSales.SelectedValue, 630, 390, true);
        // The invalidate handler is attached in code, so it has to be attached again on every
        // request for the button's postback to raise it.
        btnInvalid.Click += new EventHandler(btnInvalid_Click);
        SetControlDisplay();
    }

    #region Method

    /// <summary>
    /// Sets localized header text on grid columns by position, so these indexes must match the
    /// column order of gvorder and gvAttachment in the markup. Columns 8 and 9 get the same
    /// discount header because InitGrid shows only one of them.
    /// </summary>
    private void InitMutilLanguage()
    {
        this.hfMsg.Value = this.GetMutillanguage("COMMON_Message_IsSureToDelete");

        this.gvorder.Columns[2].HeaderText = this.GetMutillanguage("SalesBehavior_Item");
        this.gvorder.Columns[3].HeaderText = this.GetMutillanguage("SystemSetting_lblProductNumber");
        this.gvorder.Columns[4].HeaderText = this.GetMutillanguage("SystemSetting_lblProductName");
        this.gvorder.Columns[5].HeaderText = this.GetMutillanguage("SystemSetting_ProductSize");
        this.gvorder.Columns[6].HeaderText = this.GetMutillanguage("SalesBehavior_UnitPrice");
        this.gvorder.Columns[7].HeaderText = this.GetMutillanguage("SalesBehavior_Qty");
        this.gvorder.Columns[8].HeaderText = this.GetMutillanguage("SalesBehavior_Discount");
        this.gvorder.Columns[9].HeaderText = this.GetMutillanguage("SalesBehavior_Discount");
        this.gvorder.Columns[10].HeaderText = this.GetMutillanguage("SalesBehavior_NetPrice");
        this.gvorder.Columns[11].HeaderText = this.GetMutillanguage("SalesBehavior_TotalAmount");
        this.gvorder.Columns[12].HeaderText = this.GetMutillanguage("SalesBehavior_Order_SerialNumber");
        this.gvorder.Columns[13].HeaderText = this.GetMutillanguage("SalesBehavior_Remark");

        #region BoundField
        // Applies the configured currency format to the unit price, net price and total columns,
        // and the quantity format to the quantity column.
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Currency(gvorder.Columns[6], gvorder.Columns[10], gvorder.Columns[11]);
        Lorrolio.CRMS.BLL.CRMSetting.FormatManager.SetBoundFieldDataFormatString_Qty(gvorder.Columns[7]);
        #endregion

        this.gvAttachment.Columns[0].HeaderText = this.GetMutillanguage("COMMON_NO.");
        this.gvAttachment.Columns[1].HeaderText = this.GetMutillanguage("SalesBehavior_AttachmentName");
    }

    /// <summary>
    /// 设置当前页面的某些控件的显示或隐藏
    /// </summary>
    private void SetControlDisplay()
    {
        // Reselects the status and audit status dropdowns from the cached values, then hides every
        // action control. The switch below turns back on only what the current mode and status
        // allow, so a control shown on an earlier request does not carry over.
        this.SetStatusVal();

        this.topEditDiv.Visible = false;
        this.btnSubmitToAudit.Visible = false;
        this.btnSubmitToComplete.Visible = false;
        this.btnSave.Visible = false;
        this.ShowInvalidButton(false);
        this.btnPrint.Visible = false;
        this.ShowExportButton(false);
        this.btnClose.Visible = false;
        this.divRecords.Visible = false;
        this.divFlow.Visible = false;

        switch (OP)
        {
            case "view":
                // View mode by audit status. With status 0 the order can be sent to an audit flow
                // or confirmed directly, and it can be invalidated once it is EFFECTIVE. With 3
                // the edit link depends on IsEnableEdit(CurrentOrderNo). With 1 it can be
                // completed or invalidated. With 2 only export, close and the audit history
                // remain.
                switch (this.AuditStatus)
                {
                    case 0://未审核
                        // With a flow available and the order DOING, the flow picker and
                        // submit-to-audit button appear. Without a flow, the submit-to-complete
                        // button appears instead. In both cases the top edit area shows only for
                        // users with the SPEC right.
                        if (IsExistFlow)//存在流程--提交审核
                        {
                            if (Status == (int)ConstantEnum.OrderStatus.DOING)
                            {
                                this.btnSubmitToAudit.Visible = true;
                                this.divFlow.Visible = true;
                                this.ddlFlow.Enabled = true;
                                this.topEditDiv.Visible = IsEnableEdit();

                            }
                            else if (Status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
                            {
                                this.ShowInvalidButton(true);
                            }

                        }
                        else//不存在流程
                        {
                            if (Status == (int)ConstantEnum.OrderStatus.DOING)//进行中-确认
                            {
                                this.btnSubmitToComplete.Visible = true;
                                this.topEditDiv.Visible = IsEnableEdit();
                            }
                            else if (Status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
                            {
                                this.ShowInvalidButton(true);
                            }


                        }

                        this.ShowExportButton(true);
                        this.btnClose.Visible = true;

                        break;

                    case 3:
                        this.topEditDiv.Visible = IsEnableEdit(CurrentOrderNo);
                        this.ShowExportButton(true);

                        this.btnClose.Visible = true;
                        this.divRecords.Visible = true;

                        break;

                    case 1://审核通过
                        if (Status == (int)ConstantEnum.OrderStatus.DOING)
                        {
                            this.btnSubmitToComplete.Visible = true;
                        }
                        else if (Status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
                        {
                            this.ShowInvalidButton(true);

                        }


                        this.ShowExportButton(true);
                        this.btnClose.Visible = true;
                        this.divRecords.Visible = true;

                        break;


                    case 2:
                        this.ShowExportButton(true);
                        this.btnClose.Visible = true;
                        this.divRecords.Visible = true;

                        break;
                }

                break;

            case "new":
                // After a successful save in new mode, the save button stays visible but disabled
                // so it cannot store the same order twice. The status dropdowns become visible to
                // show the stored state. Before saving, save is enabled and the status fields stay
                // hidden, because the order has no status yet.
                if (HasSave == "1")
                {
                    switch (this.AuditStatus)
                    {
                        case 0://未审核
                            if (IsExistFlow)//存在流程--提交审核
                            {
                                if (Status == (int)ConstantEnum.OrderStatus.DOING)
                                {
                                    this.btnSubmitToAudit.Visible = true;
                                    this.divFlow.Visible = true;
                                    this.ddlFlow.Enabled = true;
                                    this.topEditDiv.Visible = IsEnableEdit(CurrentOrderNo);

                                }
                                else if (Status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
                                {
                                    this.ShowInvalidButton(true);
                                }

                            }
                            else//不存在流程
                            {
                                if (Status == (int)ConstantEnum.OrderStatus.DOING)//进行中-确认
                                {
                                    this.btnSubmitToComplete.Visible = true;
                                    this.topEditDiv.Visible = IsEnableEdit(CurrentOrderNo);
                                }
                                else if (Status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
                                {
                                    this.ShowInvalidButton(true);
                                }
                            }

                            this.btnSave.Visible = true;
                            this.btnSave.Enabled = false;

                            this.ShowExportButton(true);
                            this.btnClose.Visible = true;

                            break;

                        case 2:
                            this.btnSave.Visible = true;
                            this.btnSave.Enabled = false;

                            this.ShowExportButton(true);
                            this.btnClose.Visible = true;
                            this.divRecords.Visible = true;
                            break;
                    }

                    this.ddlStatus.Visible = true;
                    this.lblStatus.Visible = true;
                    this.ddlAuditStatus.Visible = true;
                    this.lblAuditStatus.Visible = true;
                }
                else
                {
                    this.btnSave.Visible = true;
                    this.btnSave.Enabled = true;
                    this.btnClose.Visible = true;

                    this.ddlStatus.Visible = false;
                    this.lblStatus.Visible = false;
                    this.ddlAuditStatus.Visible = false;
                    this.lblAuditStatus.Visible = false;
                }

                break;

            case "edit":
                // Edit mode keeps save enabled for an unsaved page with audit status 0 and for
                // status 3. With status 2, with status 1, and after a save, it keeps save disabled
                // while offering the follow-up actions for the current status.
                switch (AuditStatus)
                {
                    case 0:
                        if (HasSave == "1")
                        {
                            if (IsExistFlow) //存在流程--提交审核
                            {
                                if (Status == (int)ConstantEnum.OrderStatus.DOING)
                                {
                                    this.btnSubmitToAudit.Visible = true;
                                    this.divFlow.Visible = true;
                                    this.ddlFlow.Enabled = true;
                                    this.topEditDiv.Visible = IsEnableEdit(CurrentOrderNo);

                                }
                                else if (Status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
                                {
                                    this.ShowInvalidButton(true);

                                }
                            }
                            else//不存在流程
                            {
                                if (Status == (int)ConstantEnum.OrderStatus.DOING)//进行中-确认
                                {
                                    this.btnSubmitToComplete.Visible = true;
                                    this.topEditDiv.Visible = IsEnableEdit(CurrentOrderNo);
                                }
                                else if (Status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
                                {
                                    this.ShowInvalidButton(true);
                                }
                            }

                            this.btnSave.Visible = true;
                            this.btnSave.Enabled = false;
                            this.topEditDiv.Visible = IsEnableEdit(CurrentOrderNo);

                            this.ShowExportButton(true);
                            this.btnClose.Visible = true;
                        }
                        else
                        {
                            this.btnSave.Visible = true;
                            this.btnSave.Enabled = true;
                            this.btnClose.Visible = true;
                        }

                        break;

                    case 3:
                        this.btnSave.Visible = true;
                        this.btnSave.Enabled = true;
                        this.btnClose.Visible = true;
                        this.divRecords.Visible = true;
                        break;

                    case 2:
                        this.btnSave.Visible = true;
                        this.btnSave.Enabled = false;
                        this.ShowExportButton(true);
                        this.btnClose.Visible = true;
                        this.divRecords.Visible = true;
                        break;

                    case 1:
                        if (Status == (int)ConstantEnum.OrderStatus.DOING)
                        {
                            this.btnSubmitToComplete.Visible = true;
                        }
                        else if (Status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
                        {
                            this.ShowInvalidButton(true);

                        }

                        this.btnSave.Visible = true;
                        this.btnSave.Enabled = false;
                        this.ShowExportButton(true);
                        this.btnClose.Visible = true;
                        this.divRecords.Visible = true;
                        break;
                }

                break;

            // Read-only mode shows only a close button. Its confirm text is set here because the
            // earlier reset hid the button.
            case "readonly":
                CloseConfirm(this.btnClose, "COMMON_Button_Close");
                this.btnClose.Visible = true;
                break;

        }
    }

    /// <summary>
    /// 效验该页面是否能编辑-非编辑状态下
    /// </summary>
    private bool IsEnableEdit()
    {
        // The parameterless overload checks only the SPEC right on the order screen. The overload
        // that takes an order key also requires that order's opportunity to be in SERVING state.
        bool hasSpecRight = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.NewOrder, ConstantEnum.Operate.SPEC);

        if (hasSpecRight == false)
        {
            return false;
        }

        return true;
    }

    private void SetStatusVal()
    {
        // Existing selections are cleared first because a DropDownList with more than one selected
        // item throws when it renders. If no item matches the cached value, the list is left with
        // nothing explicitly selected.
        foreach (ListItem li in this.ddlStatus.Items)
        {
            if (li.Selected == true)
            {
                li.Selected = false;
            }
        }

        ListItem item = this.ddlStatus.Items.FindByValue(this.Status.ToString());
        if (item != null)
        {
            item.Selected = true;
        }

        foreach (ListItem li in this.ddlAuditStatus.Items)
        {
            if (li.Selected == true)
            {
                li.Selected = false;
            }
        }

        ListItem ali = this.ddlAuditStatus.Items.FindByValue(this.AuditStatus.ToString());
        if (ali != null)
        {
            ali.Selected = true;
        }

    }

    /// <summary>
    /// Loads the order by number, copies every header field into the controls, and caches its
    /// number, status and audit status in ViewState for SetControlDisplay. It returns false, after
    /// showing a message and closing the window, when the order no longer exists or when the
    /// edit-mode status check fails.
    /// </summary>
    private bool InitControls(string orderno)
    {
        hfKey.Value = orderno;
        OpportunityBL OPbll = new OpportunityBL();
        EmployeeBL EMPbll = new EmployeeBL();
        Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE empModel = new EMPLOYEE();

        model = new orderData();
        model = this.OBL.GetOrderModel(orderno);

        if (model == null)
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }

        // Only an unsaved edit page runs the status check. After DoSave, InitControls is called
        // again with HasSave "1", and the status has legitimately moved on by then.
        if (this.OP == "edit" && this.HasSave == "0" && !CheckRecord(hfKey.Value)) return false;

        this.CurrentOrderNo = model.SO_ORDER_NO;
        this.AuditStatus = model.SO_AUDIT_STATUS;
        this.Status = model.SO_ORDER_STATUS;

        this.Session["_SOD_ORDER_NO"] = orderno;
        // DateTime.MinValue marks an unset date and is shown as an empty box. The ship date below
        // is handled the same way.
        txtOrderDate.Text = model.SO_ORDER_DT != DateTime.MinValue ? model.SO_ORDER_DT.ToShortDateString() : "";
        txtEmail.Text = model.SO_EMAIL;

        txtOrderNO.Text = orderno;
        txtCustName.Text = model.SO_CUST_NAME;

        CID.Value = model.SO_CUST_KEY;
        // Offers only the opportunities of this customer and the order's employee, filtered by
        // ddlOpporBind. The order's own opportunity (SO_REF_NO) is passed so it stays in the list
        // and can be preselected.
        DataTable dtOppor = OPbll.GetOpperBySales(model.SO_CUST_KEY, model.SO_EMP_NO);
        this.ddlOpporBind(dtOppor, model.SO_REF_NO);

        UIHelper.BindSalesToDdl(ddlSales, model.SO_CUST_KEY);
        // Outside view mode, the stored salesperson is selected only if it is among the customer's
        // sales staff, since setting SelectedValue to a value the list lacks throws. View mode
        // shows the stored name as text instead.
        if (this.OP != "view")
        {
            if (ddlSales.Items.FindByValue(model.SO_SALES_NO) != null)
                ddlSales.SelectedValue = model.SO_SALES_NO;
        }
        else
        {
            txtSaler.Text = model.SO_SALES_NAME;
        }

        txtcontact.Text = model.SO_CCM_NAME;
        txtaddress.Text = model.SO_ADDR;

        txtquotation.Text = model.SO_QUOT_NO;
        ddlPayMethod.SelectedValue = model.SO_PAY_METHOD.ToString().Trim();//付款方式
        ddlPaycondition.SelectedValue = model.SO_PAY_TERM.ToString().Trim();//付款条件
        txtShipDate.Text = Method.FixToDateTime(model.SO_SHIP_DT) == DateTime.MinValue ? "" : model.SO_SHIP_DT.ToShortDateString();
        ddlShipMethod.SelectedValue = model.SO_SHIP_METHOD.ToString().Trim();
        txtremark.Text = model.SO_REMARK;

        // The maker name comes from the employee record of SO_CREATE_BY. If that employee is not
        // found, the maker fields keep their earlier values.
        empModel = EMPbll.GetModel(model.SO_CREATE_BY);
        if (empModel != null)
        {
            txtmaker.Text = empModel.EMP_NAME;
            MakerNo.Value = model.SO_CREATE_BY;
        }

        if (model.SO_Invoice_Type != null)
        {
            drpInvoiceType.SelectedValue = model.SO_Invoice_Type.Value.ToString();
        }

        txttotal.Text = FormatManager.FormatCurrency(model.SO_TOTAL);
        txtReceivable.Amount = model.SO_RECEIVABLE;

        // The effective date is shown only for orders in EFFECTIVE status.
        if (model.SO_ORDER_STATUS == (int)ConstantEnum.OrderStatus.EFFECTIVE)
        {
            txteffectDT.Text = Method.FixToDateTime(model.SO_EFFECTDT).ToShortDateString();
            txteffectDT.Visible = true;
            this.lbleffectDT.Visible = true;
        }

        // Freight and commission are optional. When they are null, the amount boxes keep their
        // defaults.
        if (model.SO_FREIGHT != null)
        {
            txtFreight.Amount = Method.FixToDec(model.SO_FREIGHT);
        }

        if (model.SO_COMMISSION != null)
        {
            this.txtCommission.Amount = Method.FixToDec(model.SO_COMMISSION);
        }

        if (this.OP == "edit")
        {
            ShowModalDialog2(this.ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + this.CID.Value + "&saleskey=" + this.ddlSales.SelectedValue, 630, 390, true);
        }


        return true;
    }

    /// <summary>
    /// 初始化Grid内容
    /// </summary>
    private void InitGrid()
    {
        // The key query value takes priority. hfKey is used when the URL has no key, which is the
        // case for a new order after ADD has stored its number in hfKey.
        string orderno = Request["key"] == null ? "" : Request["key"].ToString();

        if (string.IsNullOrEmpty(orderno))
        {
            orderno = this.hfKey.Value;
        }

        DataTable dataSourse = OBL.GetListProduct(orderno);
        // The configured discount type decides which discount column is shown: column 8 for
        // percentage discounts, column 9 otherwise. The other column is hidden.
        int discount = this.disbl.GetDiscountType();
        if (discount == (int)ConstantEnum.DiscountType.Persents)
        {
            this.gvorder.Columns[8].Visible = true;
            this.gvorder.Columns[9].Visible = false;
        }
        else
        {
            this.gvorder.Columns[9].Visible = true;
            this.gvorder.Columns[8].Visible = false;
        }
        gvorder.DataSource = dataSourse;
        gvorder.DataBind();
        // This session copy is the working set for all later grid changes (add, edit, delete,
        // quotation import) until DoSave sends it to the business layer.
        this.Session["OrderProduct"] = dataSourse;
        // Enabled according to UIHelper.CtrlDeleteBtnEnable, which is given the grid and its row
        // checkbox ID KYCheckBox1.
        this.btndel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvorder, "KYCheckBox1");

        if (OP == "view")
        {
            this.btndel.Enabled = false;
        }
    }

    /// <summary>
    /// 绑定附件
    /// </summary>
    private void BindAttachments()
    {
        // The list is read from the database once and then kept in ViewState. Uploads and deletes
        // change that copy, and items whose AT_STATUS is DELETE stay in the list for DoSave but
        // are not shown.
        string orderNo = this.hfKey.Value;

        List<ATTACHMENT> atts = new List<ATTACHMENT>();
        List<ATTACHMENT> attsDataSource = new List<ATTACHMENT>();
        if (this.ViewState["Attachments"] == null)
        {
            atts = attBl.GetModelList(orderNo, (int)ConstantEnum.ATTACHMENT_TYPE.ORDER);
            this.ViewState["Attachments"] = atts;
        }
        else
        {
            atts = this.ViewState["Attachments"] as List<ATTACHMENT>;
        }

        if (atts.Count > 0)
        {
            foreach (ATTACHMENT att in atts)
            {
                if (att.AT_STATUS != (int)ConstantEnum.DalActionCode.DELETE)
                {
                    attsDataSource.Add(att);
                }
            }
        }

        gvAttachment.DataSource = attsDataSource;
        gvAttachment.DataBind();

    }

    /// <summary>
    /// 从session中重新给GridView赋值
    /// </summary>
    private void InitGridFromSession()
    {
        // Rebuilds the grid from the session table, leaving out rows whose LOAD_STATUS is 2. It
        // then recomputes the total and receivable from the Total column of the rows shown. For
        // example, rows with totals 50 and 30 plus a status-2 row of 20 give a total of 80.
        DataTable dt = ((DataTable)this.Session["OrderProduct"]);
        DataRow[] dleterow = dt.Select("LOAD_STATUS<>2");

        // Clone copies only the schema, so the filtered rows can be added to it without touching
        // the session table.
        DataTable GetS = dt.Clone();

        foreach (DataRow dr in dleterow)
        {
            GetS.Rows.Add(dr.ItemArray);
        }

        this.gvorder.DataSource = GetS;
        this.gvorder.DataBind();

        txttotal.Text = FormatManager.FormatCurrency(Method.FixToDec(GetS.Compute("Sum(Total)", "")));
        txtReceivable.Amount = Method.FixToDec(GetS.Compute("Sum(Total)", ""));
        this.btndel.Enabled = UIHelper.CtrlDeleteBtnEnable(gvorder, "KYCheckBox1");
        // In view mode the delete button follows the save button: it stays enabled only when
        // saving is still possible.
        if (this.OP == "view")
        {
            if (btnSave.Visible == false)
            {
                this.btndel.Enabled = false;
            }
            else
            {
                this.btndel.Enabled = true;
            }
        }
    }

    /// <summary>
    /// 绑定 Opportunity 
    /// </summary>
    /// <param name="dataSource"></param>
    private void ddlOpporBind(DataTable dataSource, string value)
    {
        // Keeps an opportunity only if it has no order yet, or if it is the opportunity this order
        // already refers to. Rows are removed in place, so the index advances only when a row is
        // kept and rowLen shrinks on each removal. For example, with rows [X has order, Y free]
        // and no current reference, X is removed, Y moves to index 0 and is then kept.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            int rowLen = dataSource.Rows.Count;
            for (int i = 0; i < rowLen; )
            {
                String srfkey = dataSource.Rows[i]["SRF_KEY"].ToString();
                int istate = int.Parse(dataSource.Rows[i]["SRF_STATUS"].ToString());
                if (OBL.GetRefhasOrder(srfkey, ""))
                {
                    if (this.model == null)
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        rowLen--;
                    }
                    else if (string.IsNullOrEmpty(this.model.SO_REF_NO))
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        rowLen--;
                    }
                    else if (srfkey != this.model.SO_REF_NO)
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        rowLen--;
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }
        }
        // Second pass over what remains: an opportunity that is not in SERVING state is dropped
        // unless it is the order's own reference, with the same in-place removal.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            int rowLen = dataSource.Rows.Count;
            for (int i = 0; i < rowLen; )
            {
                String srfkey = dataSource.Rows[i]["SRF_KEY"].ToString();
                int istate = int.Parse(dataSource.Rows[i]["SRF_STATUS"].ToString());
                if (istate != (int)ConstantEnum.OPPORTUNITY_STATE.SERVING)
                {
                    if (this.model == null)
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        rowLen--;
                    }
                    else if (string.IsNullOrEmpty(this.model.SO_REF_NO))
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        rowLen--;
                    }
                    else if (srfkey != this.model.SO_REF_NO)
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        rowLen--;
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }
        }

        // With nothing left, the dropdown is cleared and hidden and the free-text box shows
        // instead. DoSave then creates a new opportunity from that text.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            this.ddlOppor.DataSource = dataSource;
            this.ddlOppor.DataTextField = "SRF_SUBJECT";
            this.ddlOppor.DataValueField = "SRF_KEY";
            this.ddlOppor.DataBind();
            this.ddlOpporValue(value);
            this.ddlOppor.Visible = true;
            this.txtOppor.Visible = false;
        }
        else
        {
            this.ddlOppor.Items.Clear();
            this.ddlOppor.Visible = false;
            this.txtOppor.Visible = true;
        }
    }

    /// <summary>
    /// Marks the item whose value equals the given key. An empty or unknown key changes nothing.
    /// </summary>
    private void ddlOpporValue(string value)
    {
        foreach (ListItem li in this.ddlOppor.Items)
        {
            if (li.Value == value)
            {
                li.Selected = true;
            }
        }
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    private bool DoSave()
    {
        // Customer, customer name, salesperson and order date are required. When one is missing,
        // the page validators are run to show their messages and nothing is stored.
        if (CID.Value.Trim() == "" || string.IsNullOrEmpty(this.txtCustName.Text.Trim()) || string.IsNullOrEmpty(this.ddlSales.SelectedValue) || string.IsNullOrEmpty(txtOrderDate.Text.Trim()))
        {
            Page.Validate();
            return false;
        }

        // The button is disabled before any work, and the HasSave check stops a second store of an
        // order already saved in this page life. Each failure path below turns the button back on.
        this.btnSave.Enabled = false;
        if (HasSave == "1")
        {
            return false;
        }

        // The customer may have been deleted since it was picked. In that case the window closes
        // rather than storing an order for a missing customer.
        if (custBll.SearchCustByKey(CID.Value.Trim()) == null)
        {
            this.DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
            this.ExecuteClientFunction("CloseWindow()");
            return false;
        }

        // For an existing order, CheckRecord stops the save if the order was deleted or its status
        // differs from the status this page was opened with.
        if (this.OP != "new" && !CheckRecord(hfKey.Value)) return false;
        try
        {
            orderData data = new orderData();
            data.SO_ADDR = this.txtaddress.Text.Trim();
            data.SO_CCM_NAME = this.txtcontact.Text.Trim();
            data.SO_CUST_NAME = this.txtCustName.Text.Trim();
            data.SO_CUST_KEY = this.CID.Value;
            data.SO_CREATE_DT = DateTime.Now;
            data.SO_CREATE_BY = this.UserInfo.EMP_EMP_NO;
            data.SO_EMP_NO = this.ddlSales.SelectedValue.Trim();
            data.SO_LST_MAINT_BY = this.UserInfo.EMP_EMP_NO;
            data.SO_LST_MAINT_DT = DateTime.Now;

            data.SO_ORDER_DT = Method.FixToDateTime(txtOrderDate.Text.Trim());
            data.SO_PAY_METHOD = Method.FixToInt(ddlPayMethod.SelectedValue.Trim());
            data.SO_PAY_TERM = Method.FixToInt(ddlPaycondition.SelectedValue.Trim());
            data.SO_QUOT_NO = txtquotation.Text.Trim();
            data.SO_REF_NO = this.ddlOppor.SelectedValue;
            data.SO_SHIP_DT = Method.FixToDateTime(txtShipDate.Text.Trim());
            data.SO_SHIP_METHOD = Method.FixToInt(ddlShipMethod.SelectedValue.Trim());
            data.SO_TOTAL = Method.FixToDec(txttotal.Text.Trim());
            data.SO_RECEIVABLE = txtReceivable.Amount;
            data.SO_REMARK = txtremark.Text.Trim();
            // A saved order always goes back to DOING, with no effective date and audit status 0,
            // whatever state it was in before.
            data.SO_EFFECTDT = System.DateTime.MinValue;
            data.SO_ORDER_STATUS = (int)ConstantEnum.OrderStatus.DOING;
            data.SO_AUDIT_STATUS = 0;
            if (!string.IsNullOrEmpty(drpInvoiceType.SelectedValue))
            {
                data.SO_Invoice_Type = Method.FixToInt(drpInvoiceType.SelectedValue);
            }
            if (!string.IsNullOrEmpty(this.txtFreight.Text.Trim()))
            {
                data.SO_FREIGHT = Method.FixToDec(this.txtFreight.Text.Trim());
            }
            if (!string.IsNullOrEmpty(this.txtCommission.Text.Trim()))
            {
                data.SO_COMMISSION = Method.FixToDec(this.txtCommission.Text.Trim());
            }

            // Order number to leave out of the serial check. For a new order it is empty, so a
            // serial clashes with any order that is not USELESS.
            string hasSavedOrderNo = hfKey.Value;
            if (this.OP == "new")
            {
                hasSavedOrderNo = "";
                this.btnEdit.NavigateUrl = "~/SalesBehavior/NewOrder.aspx?op=edit&status=" + data.SO_ORDER_STATUS + "&key=" + data.SO_ORDER_NO + "&rmdType=0";
            }

            data.SO_EMAIL = this.txtEmail.Text.Trim();

            // Only attachments whose AT_STATUS is not NORMAL are passed on, so the business layer
            // receives just the new and removed ones. Unchanged attachments are not sent.
            List<ATTACHMENT> attsForDal = new List<ATTACHMENT>();

            List<ATTACHMENT> newOrDeleteAttachments = new List<ATTACHMENT>();
            if (ViewState["Attachments"] != null)
            {
                attsForDal = ViewState["Attachments"] as List<ATTACHMENT>;
            }

            if (attsForDal.Count > 0)
            {
                foreach (ATTACHMENT att in attsForDal)
                {
                    if (att.AT_STATUS != (int)ConstantEnum.DalActionCode.NORMAL)
                    {
                        newOrDeleteAttachments.Add(att);
                    }
                }

                if (newOrDeleteAttachments.Count > 0)
                {
                    data.SO_ATTACHMENTS = newOrDeleteAttachments;
                }
            }

            // The product table must exist and must hold at least one row whose LOAD_STATUS is not
            // 2. Otherwise an error message is shown and the save stops.
            DataTable prods = (DataTable)this.Session["OrderProduct"];

            if (prods != null)
            {
                DataRow[] drs = prods.Select("LOAD_STATUS<>2");
                if (drs.Length <= 0)
                {
                    this.MessageInfo.Text = GetMutillanguage("SalesBehavior_NONE_PRDUCT_MSG");
                    this.btnSave.Enabled = true;
                    return false;
                }
            }
            else
            {
                this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                this.btnSave.Enabled = true;
                return false;
            }

            data.SO_ORDERPRODUCTS = new List<Lorrolio.CRMS.Entities.SalesBehavior.OrderProduct>();
            // Every session row is converted, including those marked for deletion. Each row's
            // LOAD_STATUS goes with it, so the business layer knows per line what to store or
            // remove. Columns are read by position, so this layout must match the one
            // btnquto_Click builds.
            for (int i = 0; i < prods.Rows.Count; i++)
            {
                DataRow dr = prods.Rows[i];
                Lorrolio.CRMS.Entities.SalesBehavior.OrderProduct op = new Lorrolio.CRMS.Entities.SalesBehavior.OrderProduct();
                op.SOD_ORDER_PRICE = Method.FixToDec(dr[1].ToString().Trim());
                op.SOD_ORDER_QTY = Method.FixToDec(dr[2].ToString().Trim());
                op.SOD_PROD_NO = dr[0].ToString().Trim();
                op.SOD_SALEOFF = Method.FixToDec(dr[3].ToString().Trim());
                op.SOD_REAL_PRICE = Method.FixToDec(dr[5].ToString().Trim());
                op.SOD_PROD_UNIT = dr[7].ToString().Trim();
                op.SOD_PROD_NAME = dr[8].ToString().Trim();
                op.SOD_REMARK = dr[10].ToString().Trim();
                op.SOD_PROD_SERIAL = dr[11].ToString().Trim();
                op.SOD_PROD_SD = Method.FixToDateTime(dr[12].ToString().Trim());
                op.SOD_PROD_ED = Method.FixToDateTime(dr[13].ToString().Trim());
                op.SOD_KEY = Method.FixToInt(dr["SOD_KEY"].ToString());
                op.LOAD_STATUS = Method.FixToInt(dr["LOAD_STATUS"].ToString());
                // A serial number must not already be used on a line of another order that is not
                // USELESS. Deleted lines and lines without a serial are not checked.
                if (op.LOAD_STATUS != (int)ConstantEnum.DalActionCode.DELETE && !string.IsNullOrEmpty(op.SOD_PROD_SERIAL))
                {
                    string strWhere = " WHERE  SOD_PROD_SERIAL=N'" + op.SOD_PROD_SERIAL.Replace("'", "''") + "' AND SOD_ORDER_NO<>N'" + hasSavedOrderNo.Replace("'", "''") + "' AND SOD_ORDER_NO NOT IN(SELECT SO_ORDER_NO FROM SALES_ORDER WHERE SO_ORDER_STATUS=" + (int)ConstantEnum.OrderStatus.USELESS + ")";
                    if (OBL.CheckProSerialUnqiue(strWhere) > 0)
                    {
                        MessageInfo.Text = string.Format(GetMutillanguage("SalesBehavior_SrialNumber_IsExistForListNumber"), op.SOD_PROD_SERIAL);
                        btnSave.Enabled = true;
                        return false;
                    }
                }
                data.SO_ORDERPRODUCTS.Add(op);
            }

            // For an existing order, the stored lines (rows other than LOAD_STATUS 1, sorted by
            // SOD_KEY) are compared by position with the lines now in the database. For example,
            // session keys 5,7 against database keys 5,7 pass, while database keys 5,7,9 differ in
            // count and stop the save because someone else changed the products.
            if (OP != "new")
            {
                DataTable ordloads = OBL.GetListProduct(hfKey.Value);

                DataRow[] datrow = prods.Select("LOAD_STATUS<>1", "SOD_KEY");
                bool productsChanged = false;
                if (datrow.Length == ordloads.Rows.Count)
                {
                    int loadIndex = 0;
                    foreach (DataRow loadrow in datrow)
                    {
                        if (loadrow["SOD_KEY"].ToString() != ordloads.Rows[loadIndex]["SOD_KEY"].ToString())
                        {
                            productsChanged = true;
                            break;
                        }
                        loadIndex++;
                    }
                }
                else
                {
                    productsChanged = true;
                }
                if (productsChanged)
                {
                    this.MessageInfo.Text = this.GetMutillanguage("SalesBehavior_OrderProductHasChange");
                    this.btnSave.Enabled = true;
                    return false;
                }
            }

            OpportunityBL opBLL = new OpportunityBL();
            // With no opportunity selected, a new one is created in SERVING state from the
            // free-text subject, and the order is linked to it. AutoCreateREFERRL gets the subject
            // by ref, and the returned value becomes the text of the single new dropdown item.
            if (string.IsNullOrEmpty(this.ddlOppor.SelectedValue))
            {
                string newId = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.Referral);
                string srfSubject = this.txtOppor.Text.Trim();
                opBLL.AutoCreateREFERRL(CID.Value, newId, srfSubject, (int)Lorrolio.CRMS.Entities.ConstantEnum.OPPORTUNITY_STATE.SERVING, ref srfSubject, this.UserInfo.EMP_EMP_NO, this.ddlSales.SelectedValue);
                data.SO_REF_NO = newId;

                base.WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.Opportunity, newId, this.UserInfo.EMP_EMP_NO, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.ADD);


                this.ddlOppor.Items.Clear();
                ListItem li = new ListItem();
                li.Value = newId;
                li.Text = srfSubject;
                this.ddlOppor.Items.Add(li);
                this.ddlOppor.Visible = true;
                this.txtOppor.Visible = false;
            }
            else
            {
                data.SO_REF_NO = this.ddlOppor.SelectedValue;
                OpportunityData opmodel = opBLL.GetModel(this.ddlOppor.SelectedValue);
                // A chosen opportunity that was deleted or left SERVING since the page loaded ends
                // the save and closes the window.
                if (opmodel == null || opmodel.SRF_STATUS != (int)ConstantEnum.OPPORTUNITY_STATE.SERVING)
                {
                    base.DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                    this.ExecuteClientFunction("CloseWindow()");
                    return false;
                }
            }

            OBL = new orderBL();
            // An opportunity may have only one order. A new order fails if any order uses it, and
            // an edit excludes its own order number from that check.
            if (this.OP == "new")
            {
                if (OBL.GetRefhasOrder(data.SO_REF_NO, ""))
                {
                    this.MessageInfo.Text = GetMutillanguage("SalesBehavior_HasOrder");
                    this.btnSave.Enabled = true;
                    return false;
                }
            }
            else
            {
                if (OBL.GetRefhasOrder(data.SO_REF_NO, " and SO_ORDER_NO<>N'" + txtOrderNO.Text.Trim().Replace("'", "''") + "'"))
                {
                    this.MessageInfo.Text = GetMutillanguage("SalesBehavior_HasOrder");
                    this.btnSave.Enabled = true;
                    return false;
                }

            }

            SysslbBL sysslbBll = new SysslbBL();
            AwokeBL aBLL = new AwokeBL();

            this.txteffectDT.Text = System.DateTime.Now.ToShortDateString();

            // New orders go through ADD, which assigns the order number. Edit and view go through
            // UPDATE. On success both set HasSave to "1", disable the form and write a business
            // log entry.
            if (this.OP == "new")
            {
                if (this.ADD(data))
                {
                    this.btnEdit.NavigateUrl = "~/SalesBehavior/NewOrder.aspx?op=edit&status=" + data.SO_ORDER_STATUS + "&key=" + data.SO_ORDER_NO + "&rmdType=0";
                    HasSave = "1";
                    this.Session["_SOD_ORDER_NO"] = this.hfKey.Value;
                    this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    UIHelper.ChangeControlsEnable(this, false);


                    base.WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.Order, data.SO_ORDER_NO, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.ADD);
                }
                else
                {
                    this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    this.btnSave.Enabled = true;
                    return false;
                }
            }
            else if (this.OP == "edit" || this.OP == "view")
            {
                if (this.UPDATE(data))
                {
                    this.btnEdit.NavigateUrl = "~/SalesBehavior/NewOrder.aspx?op=edit&status=" + data.SO_ORDER_STATUS + "&key=" + data.SO_ORDER_NO + "&rmdType=0";
                    HasSave = "1";
                    this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_OK");
                    this.ddlSales.SelectedValue = data.SO_EMP_NO;
                    UIHelper.ChangeControlsEnable(this, false);
                    this.btnClose.Visible = true;

                    base.WriteBusinessLog(Lorrolio.CRMS.Entities.ConstantEnum.LogClass.Order, data.SO_ORDER_NO, Lorrolio.CRMS.Entities.ConstantEnum.LogEditType.MODIFY);
                }
                else
                {
                    this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                    this.btnSave.Enabled = true;
                    return false;
                }
            }

            // After a successful save the product grid and customer, quotation, date and mail
            // options are locked. The form is then reloaded from the database so that it shows
            // what was stored.
            this.gvorder.Columns[0].Visible = false;
            this.gvorder.Columns[1].Visible = false;
            this.btnSearchCust.Enabled = false;
            this.btnquto.Enabled = false;
            this.txtOrderDate.Enabled = false;
            this.txtShipDate.Enabled = false;
            this.chkSendMail.Enabled = false;
            this.chkSendAtt.Enabled = false;
            CloseConfirm(this.btnClose, "COMMON_Button_Close", "COMMON_Cancel_Message", false);

            InitControls(data.SO_ORDER_NO);
            InitGrid();

            ExecuteClientFunction("window.returnValue=true");


            // The cached state is reset to match what was stored, not audited and DOING, so
            // SetControlDisplay offers the follow-up actions for a freshly saved order.
            this.AuditStatus = (int)ConstantEnum.OrderAuditStatus.NOT_AUDIT;
            this.Status = (int)ConstantEnum.OrderStatus.DOING;
            SetControlDisplay();

            return true;
        }
        catch (Exception ex)
        {
            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Save_Faild");
            WriteExceptionLog(ex);
            this.btnSave.Enabled = true;
            return false;
        }
    }

    /// <summary>
    /// 新建订单
    /// </summary>
    private bool ADD(orderData model)
    {
        // With no number typed, IDs are generated until one is found that no stored order uses. A
        // typed number is used as it stands.
        string idode = string.Empty;
        if (this.txtOrderNO.Text.Trim() == "")
        {
            orderBL bll = new orderBL();
            orderData bill = null;
            do
            {
                idode = IDGenerator.GetID(Lorrolio.CRMS.Entities.ConstantEnum.AutoIDType.SO);
                bill = bll.GetModel(idode);
            } while (bill != null);

            model.SO_ORDER_NO = idode;
        }
        else
        {
            model.SO_ORDER_NO = txtOrderNO.Text.Trim();
        }

        if (this.txtOrderNO.Text.Trim() != "")
        {
            model.SO_ORDER_NO = this.txtOrderNO.Text.Trim();
        }

        // Attachments are moved into place only after the order row succeeds. The ViewState list
        // is then reloaded so that every item carries its stored status instead of CREATE or
        // DELETE.
        bool operate = OBL.ADD(model);

        if (operate)
        {
            SaveAttachmentsInfo(model);
            this.txtOrderNO.Text = model.SO_ORDER_NO;
            this.hfKey.Value = model.SO_ORDER_NO;
            this.CurrentOrderNo = model.SO_ORDER_NO;
            this.ViewState["Attachments"] = this.attBl.GetModelList(model.SO_ORDER_NO, (int)ConstantEnum.ATTACHMENT_TYPE.ORDER);
            //附件修改控件显示状态
            trUpLoad.Visible = false;
            gvAttachment.Columns[2].Visible = false;
            gvAttachment.Columns[1].HeaderStyle.BorderColor = Color.FromName("#EAEAEA");

            //Gridview编辑状态
            this.btnNew.Visible = false;
            this.btndel.Visible = false;

            this.ShowExportButton(true);
            this.BindAttachments();
        }

        return operate;
    }

    /// <summary>
    /// 更新订单
    /// </summary>
    private bool UPDATE(orderData model)
    {
        // The number comes from the locked order number box, and the status is forced to DOING on
        // every update.
        model.SO_ORDER_NO = this.txtOrderNO.Text.Trim();
        model.SO_ORDER_STATUS = (int)ConstantEnum.OrderStatus.DOING;

        // As in ADD, on success attachment files are finalized, the list is reloaded from storage,
        // and upload and row editing are hidden.
        bool operate = OBL.UPDATE(model);
        if (operate)
        {
            SaveAttachmentsInfo(model);
            this.ViewState["Attachments"] = this.attBl.GetModelList(model.SO_ORDER_NO, (int)ConstantEnum.ATTACHMENT_TYPE.ORDER);

            //附件修改控件显示状态
            this.trUpLoad.Visible = false;
            this.gvAttachment.Columns[2].Visible = false;
            this.gvAttachment.Columns[1].HeaderStyle.BorderColor = Color.FromName("#EAEAEA");

            //Gridview编辑状态
            this.btnNew.Visible = false;
            this.btndel.Visible = false;

            this.ShowExportButton(true);
            this.BindAttachments();
        }

        return operate;
    }

    /// <summary>
    /// 保存附件信息
    /// </summary>
    private void SaveAttachmentsInfo(orderData model)
    {
        // Applies the file side of attachment changes. A CREATE file is renamed by removing the
        // temp_{employee}_ prefix, so Order/temp_{employee}_{guid}.pdf becomes Order/{guid}.pdf. A
        // DELETE file is removed from disk. A failure on one file is logged and the loop goes on
        // to the next.
        if (model.SO_ATTACHMENTS != null && model.SO_ATTACHMENTS.Count > 0)
        {
            foreach (ATTACHMENT Attachment in model.SO_ATTACHMENTS)
            {
                if (Attachment.AT_STATUS == (int)ConstantEnum.DalActionCode.CREATE)
                {
                    string path = base.UploadMapPath + "/" + Attachment.AT_FILE_URL;
                    string realpath = path.Replace("temp_" + base.UserInfo.EMP_EMP_NO + "_", "");
                    try
                    {
                        File.Move(path, realpath);
                    }
                    catch (Exception ex)
                    {
                        base.WriteExceptionLog(ex);
                    }
                }
                else if (Attachment.AT_STATUS == (int)ConstantEnum.DalActionCode.DELETE)
                {
                    string path = base.UploadMapPath + "/" + Attachment.AT_FILE_URL;
                    try
                    {
                        File.Delete(path);
                    }
                    catch (Exception ex)
                    {
                        base.WriteExceptionLog(ex);
                    }
                }
            }
        }
    }

    private void FlashUpFile()
    {
        // Expects the attachment list to be in ViewState already, which btnUpload_Click ensures
        // before calling this. The name checked and shown is the part after the last backslash of
        // the posted file name.
        List<ATTACHMENT> Attachments = this.ViewState["Attachments"] as List<ATTACHMENT>;
        string fileName = RelatedFile.PostedFile.FileName.Trim();
        try
        {
            if (!Directory.Exists(upLoadPath))
            {
                Directory.CreateDirectory(upLoadPath);
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }
        string path = "";

        string docName = "";
        docName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
        // Names longer than 60 characters are refused before the file is written.
        if (docName.Length > 60)
        {
            DisplayClientMessageByLanKey("COMMON_FileNamelen_60");
            return;
        }
        try
        {
            // Files of 5242880 bytes or more are refused. A name without a dot yields a single
            // part from Split and is ignored with no message.
            if (RelatedFile.PostedFile.ContentLength < 5242880)
            {
                if (fileName != "")
                {
                    //获取文件类型的数组(ex:图片有jpg,bmp,png,gif,jpeg);
                    string[] fileTyps = fileName.Split('.');
                    if (fileTyps.Length == 1)
                    {
                        return;
                    }
                    else
                    {
                        // A file with the same display name as an attachment that is not marked
                        // DELETE is refused, so removing an attachment frees its name for a new
                        // upload.
                        if (Attachments != null && Attachments.Count > 0)
                        {
                            ATTACHMENT attch = Attachments.Find(attach => attach.AT_FILE_NAME == docName &&
                                attach.AT_STATUS != (int)ConstantEnum.DalActionCode.DELETE);
                            if (attch != null)
                            {
                                ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SalesBehavior_FileExiste") + "')");
                                return;
                            }
                        }
                        // The file is stored under a new GUID with the original extension and a
                        // temp_{employee}_ prefix. SaveAttachmentsInfo removes that prefix when
                        // the order is saved.
                        Guid guid = Guid.NewGuid();
                        fileName = guid.ToString() + Path.GetExtension(fileName);
                        path = upLoadPath + "/" + "temp_" + this.UserInfo.EMP_EMP_NO + "_" + fileName;

                        RelatedFile.PostedFile.SaveAs(path);

                        ATTACHMENT Attachment = new ATTACHMENT();
                        // Unsaved attachments get a negative AT_ID taken from the hfItemNo
                        // counter. With hfItemNo at 3, the ID is -3 and the counter becomes 4.
                        // lbtdelete_Click finds attachments by this ID.
                        Attachment.AT_ID = -Method.FixToInt(this.hfItemNo.Value);
                        Attachment.AT_FILE_NAME = docName;
                        Attachment.AT_FILE_URL = "Order" + "/" + "temp_" + this.UserInfo.EMP_EMP_NO + "_" + fileName;
                        Attachment.AT_TYPE = (int)ConstantEnum.ATTACHMENT_TYPE.ORDER;
                        Attachment.AT_UPLOAD_BY = this.UserInfo.EMP_EMP_NO;
                        Attachment.AT_UPLOAD_DT = System.DateTime.Now;
                        Attachment.AT_STATUS = (int)ConstantEnum.DalActionCode.CREATE;
                        Attachment.AT_RELATION_KEY = this.hfKey.Value;
                        Attachments.Add(Attachment);
                        this.ViewState["Attachments"] = Attachments;

                        int ItemNo = Method.FixToInt(this.hfItemNo.Value) + 1;
                        this.hfItemNo.Value = ItemNo.ToString();

                        this.BindAttachments();
                    }
                }
            }
            else//文件大小不能大于5M
            {
                DisplayClientMessageByLanKey("COMMON_Filelen_5M");
                return;
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
            return;
        }
    }

    /// <summary>
    /// 发送邮件
    /// </summary>
    private void sendMail()
    {
        // Mail is sent only when the order has an email address. The attachment checkbox decides
        // whether attachments are included, and otherwise the user is asked for an email.
        if (!string.IsNullOrEmpty(this.txtEmail.Text.Trim()))
        {
            this.OBL.SendMail("", this.hfKey.Value, this.chkSendAtt.Checked, this.UserInfo.EMP_EMP_NO);
        }
        else
        {
            base.DisplayClientMessageByLanKey("SalesBehavior_ReqEmail");
        }
    }

    /// <summary>
    /// Returns true only when the order still exists and its stored status, as text, equals the
    /// status kept in hfStatus. Otherwise it shows a message and closes the window.
    /// </summary>
    private bool CheckRecord(string orderNo)
    {
        orderData ordermodel = new orderData();
        orderBL orderbll = new orderBL();
        ordermodel = orderbll.GetOrderModel(orderNo);
        if (ordermodel != null)
        {
            OpportunityBL srfbll = new OpportunityBL();
            OpportunityData srfModel = srfbll.GetModel(ordermodel.SO_REF_NO);
            if (ordermodel.SO_ORDER_STATUS.ToString() != hfStatus.Value)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return false;
            }
            return true;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }

    private void SearchCust()
    {
        if (this.Session["SearchCust"] != null)
        {
            new OpportunityBL();
            new OpportunityData();

            // Customer chosen in the dialog or passed by custkey: the customer fields and the
            // default contact are filled, and the salesperson list is bound for that customer with
            // the current user preselected if present. The opportunities are then rebound, and the
            // session entry is removed so it is applied only once.
            Lorrolio.CRMS.Entities.CustomerResource.Cust cust = (Lorrolio.CRMS.Entities.CustomerResource.Cust)this.Session["SearchCust"];
            this.CID.Value = cust.CUST_KEY;
            txtCustName.Text = cust.CUS_NM_LINE;
            txtcontact.Text = cust.ContactMan.CCM_NAME;
            txtaddress.Text = cust.CUS_ADDRESS_DETAILS;
            txtEmail.Text = cust.ContactMan.CCM_EMAIL;

            UIHelper.BindSalesToDdl(ddlSales, cust.CUST_KEY);
            ListItem li = ddlSales.Items.FindByValue(this.UserInfo.EMP_EMP_NO);
            if (li != null)
            {
                li.Selected = true;
            }
            ChangeSales();
            ShowModalDialog2(this.ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + this.CID.Value + "&saleskey=" + this.ddlSales.SelectedValue, 630, 390, true);

            this.Session.Remove("SearchCust");
        }
        else if (this.CID.Value != "")
        {
            // Without a session pick, an already chosen customer is looked up again, and the
            // salesperson and opportunity lists are rebuilt if it still exists.
            Lorrolio.CRMS.Entities.CustomerResource.Cust cust = this.custBll.SearchCustByKey(this.CID.Value);
            if (cust != null)
            {
                UIHelper.BindSalesToDdl(ddlSales, this.CID.Value);
                ListItem li = ddlSales.Items.FindByValue(this.UserInfo.EMP_EMP_NO);
                if (li != null)
                {
                    li.Selected = true;
                }
                ChangeSales();
            }
        }
    }

    protected bool IsEnableEdit(string key)
    {
        bool isEdit = false;
        bool isControl = false;
        // Requires both the SPEC right and a first result row from IsEnableEidt, for this order
        // and employee, whose SRF_STATUS equals SERVING. A missing row leaves isControl false, so
        // the result is false.
        bool autual = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.NewOrder, ConstantEnum.Operate.SPEC);
        string strWhere = " AND a.SO_ORDER_NO = N'" + (key ?? "").Replace("'", "''") + "'";
        DataTable dtSrf = OBL.IsEnableEidt(strWhere, this.UserInfo.EMP_EMP_NO);
        if (dtSrf.Rows.Count > 0)
        {
            isControl = dtSrf.Rows[0]["SRF_STATUS"].ToString() == ((int)ConstantEnum.OPPORTUNITY_STATE.SERVING).ToString();
        }
        if (autual)
        {
            if (isControl)
            {
                isEdit = true;
            }
        }
        return isEdit;
    }

    private void SetRelateActitiveClick(string key)
    {
        ShowModalDialog3(this.lnkRelateActivity, "SalesBehavior_RelateActivity", "SalesBehavior/RelateActivityList.aspx?RelateModuleID=" + (int)Lorrolio.CRMS.Entities.ConstantEnum.RelatedModuleEnum.ORDER + "&RelateKey=" + key, 870, 620, true);
    }

    /// <summary>
    /// Rebinds the opportunity list for the current customer and salesperson when both are set. It
    /// passes no preselected value.
    /// </summary>
    private void ChangeSales()
    {
        string customer = this.CID.Value;
        string sales = this.ddlSales.SelectedValue;
        if (!string.IsNullOrEmpty(customer) && !string.IsNullOrEmpty(sales))
        {
            OpportunityBL OPbll = new OpportunityBL();
            DataTable dtOppor = OPbll.GetOpperBySales(customer, sales);
            this.ddlOpporBind(dtOppor, "");
        }
    }

    private void Submit(Lorrolio.CRMS.Entities.SalesBehavior.OrderCheckFlow CF_model)
    {
        Lorrolio.CRMS.BLL.SalesBehavior.OrderCheckFlowBL bll = new Lorrolio.CRMS.BLL.SalesBehavior.OrderCheckFlowBL();
        bll.ADD(CF_model);
        int orderStatus = (int)ConstantEnum.OrderStatus.CHECK_COMPLETE;
        if (CF_model.CF_CHECK_TYPE == (int)ConstantEnum.CheckFlowType.SO)
        {
            orderStatus = (int)ConstantEnum.OrderStatus.REVIEWING;
        }
        
        this.OBL.ChangeOrderStatus(this.txtOrderNO.Text.Trim(), orderStatus);
        
        CompanyInfoBL comBll = new CompanyInfoBL();
        Lorrolio.CRMS.Entities.SystemSetting.COMPANY_INFO comInfo = new Lorrolio.CRMS.Entities.SystemSetting.COMPANY_INFO();
        comInfo = comBll.GetModel();
        try
        {
            string body = "";
            string subject = "";
            SetRemidBL srBLL = new SetRemidBL();
            EmployeeBL EMPbll = new EmployeeBL();
            SetRemidMsg srM = new SetRemidMsg();
            SetRemidMsgBL srMsgBLL = new SetRemidMsgBL();
            SysslbBL sysslbBLL = new SysslbBL();
            Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE EMPModel = new EMPLOYEE();
            Lorrolio.CRMS.Entities.orderData ord_master = this.OBL.GetOrderModel(CF_model.CF_RLATION_KEY);
            EMPModel = EMPbll.GetModel(CF_model.CF_EMP_NO);

            if (CF_model.CF_CHECK_TYPE == (int)ConstantEnum.CheckFlowType.SO)
            {
                srM = srMsgBLL.GetMsgModel(ConstantEnum.MailTemplateLanguage.ORDER_COMPLATE_TO_ALL);
            }
            else
            {
                srM = srMsgBLL.GetMsgModel(ConstantEnum.MailTemplateLanguage.ORDER_UNCHECK_COMPLETE_TO_ALL);
            }

            if (srM != null)
            {
                subject = srM.SS_Mail_SubjectTemplet;
                body = srM.SS_Mail_BodyTemplet;
                body = body.Replace("[Employee Name]", EMPModel.EMP_NAME);
                body = body.Replace("[Order Number]", ord_master.SO_ORDER_NO);
                body = body.Replace("[Order Date]", ord_master.SO_ORDER_DT.ToShortDateString());
                body = body.Replace("[Customer Name]", ord_master.SO_CUST_NAME);
                body = body.Replace("[Salesman]", ord_master.SO_SALES_NAME);
                body = body.Replace("[Send Date]", System.DateTime.Now.ToShortDateString());
                body = body.Replace("[Company Name]", comInfo.CP_NAME);
            }

            if (CF_model.CF_CHECK_TYPE == (int)ConstantEnum.CheckFlowType.SO)
            {
                if (srBLL.GetRemindMail(ConstantEnum.MailRemind.ORDER_AUD_TO_AUDITER) && EMPModel != null)
                {
                    SendMailFunctionBL.SendMail(EMPModel.EMP_EMAIL, subject, body, false);
                }
            }
            else
            {
                if (srBLL.GetRemindMail(ConstantEnum.MailRemind.ORDER_COMPLATE_TO_ALL) && EMPModel != null)
                {
                    SendMailFunctionBL.SendMail(EMPModel.EMP_EMAIL, subject, body, false);
                }
            }

        }
        catch { }
    }

    /// <summary>
    /// The button is shown only when ExportAuth is true and the caller asks for it. With ExportAuth
    /// false it stays hidden whatever is passed.
    /// </summary>
    private void ShowExportButton(bool visibleFg)
    {
        this.btnExportToExcel.Visible = this.ExportAuth;

        if (this.ExportAuth)
        {
            this.btnExportToExcel.Visible = visibleFg;
        }
    }

    /// <summary>
    /// Same rule as ShowExportButton, using InvalidAuth: without the right the button stays hidden.
    /// </summary>
    private void ShowInvalidButton(bool visibleFg)
    {
        this.btnInvalid.Visible = this.InvalidAuth;

        if (this.InvalidAuth)
        {
            this.btnInvalid.Visible = visibleFg;
        }
    }

    #endregion

    #region Action

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The mail goes out only after DoSave returns true and the send-mail box is checked.
        if (DoSave() && chkSendMail.Checked) sendMail();
    }

    protected void btnedit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The product dialog changed the session table, so the grid and totals are rebuilt from
        // it.
        this.InitGridFromSession();
    }

    protected void btnNew_Click(object sender, EventArgs e)
    {
        this.InitGridFromSession();
    }

    protected void btndel_Click(object sender, EventArgs e)
    {
        // Grid rows are processed from the last to the first. This way, removing a session row
        // never shifts the index of a checked row that has not been handled yet.
        DataTable ordloads = ((DataTable)this.Session["OrderProduct"]);

        for (int i = this.gvorder.Rows.Count - 1; i >= 0; i--)
        {
            CheckBox cbd = (CheckBox)this.gvorder.Rows[i].FindControl("KYCheckBox1");
            if (cbd != null && cbd.Checked == true)
            {
                // Maps the grid row index to the session row by stepping past rows marked DELETE,
                // which are not shown. For example, with session rows [A, B deleted, C] and grid
                // row 1 checked: ts 0 passes A, ts 1 raises the index to 2, and ts 2 stops, so row
                // 2 (C) is chosen.
                int tableIndex = i;
                for (int ts = 0; ts < ordloads.Rows.Count; ts++)
                {
                    if (ordloads.Rows[ts]["LOAD_STATUS"].ToString() == ((int)ConstantEnum.DalActionCode.DELETE).ToString())
                    {
                        tableIndex++;
                    }
                    else
                    {
                        if (tableIndex <= ts) break;
                    }
                }
                // A line added in this page (CREATE) is removed outright. A stored line (NORMAL)
                // is only marked DELETE, so DoSave can tell the business layer to remove it.
                if (ordloads.Rows[tableIndex]["LOAD_STATUS"].ToString() == ((int)ConstantEnum.DalActionCode.CREATE).ToString())
                {
                    ordloads.Rows.RemoveAt(tableIndex);
                }
                else if (ordloads.Rows[tableIndex]["LOAD_STATUS"].ToString() == ((int)ConstantEnum.DalActionCode.NORMAL).ToString())
                {
                    ordloads.Rows[tableIndex]["LOAD_STATUS"] = ((int)ConstantEnum.DalActionCode.DELETE).ToString();
                }
            }
        }

        this.Session["OrderProduct"] = ordloads;

        InitGridFromSession();
    }

    protected void gvorder_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibtn = e.Row.FindControl("btnedit") as ImageButton;
            LinkButton lbtn = e.Row.FindControl("btnview") as LinkButton;
            LinkButton lbtnSerial = e.Row.FindControl("btSerial") as LinkButton;

            HiddenField hfSodKey = e.Row.FindControl("hfSodKey") as HiddenField;
            // This is the row's own hidden status field, which shadows the page-level hfStatus of
            // the same name.
            HiddenField hfStatus = e.Row.FindControl("hfStatus") as HiddenField;
            HiddenField hfRealPrice = e.Row.FindControl("hfRealPrice") as HiddenField;
            HiddenField hfProdNo = e.Row.FindControl("hfProductNo") as HiddenField;
            Label lblRealPrice = e.Row.FindControl("lblRealPrice") as Label;
            // When the low-price reminder is on, the net price turns red if it is under the
            // product's minimum price. For example, a minimum of 80 with a net price of 75 shows
            // red.
            if (OBL.LessThanRemind())
            {
                ProductListBL plBLL = new ProductListBL();
                ProductListE pList = plBLL.GetModel(hfProdNo.Value);
                if (pList != null)
                {
                    if (pList.PROD_MINI_PRICE > Method.FixToDec(hfRealPrice.Value))
                    {
                        lblRealPrice.ForeColor = System.Drawing.Color.Red;
                    }
                }
            }

            // The product number in cell 3 and the row index are passed to the product dialog, so
            // the dialog can find and update the matching line.
            string productKey = e.Row.Cells[3].Text.Trim();
            string rowIndex = e.Row.RowIndex.ToString();
            if (ibtn != null)
            {
                ShowModalDialog2(ibtn, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/OrderProduct.aspx?SearchType=single&&isUpdate=y&op=edit&rowindex=" + rowIndex + "&ProductKey=" + productKey, 370, 480, true);
            }
            if (lbtn != null)
            {
                ShowModalDialog2(lbtn, "SMENUFUNC_MENUTEXT_10003_7", "SalesBehavior/OrderProduct.aspx?SearchType=single&&isUpdate=n&op=view&rowindex=" + rowIndex + "&ProductKey=" + productKey, 370, 480, true);
            }

            if (lbtnSerial != null)
            {
                // Serial replacement history opens only for lines whose status equals DOING. For
                // any other status the link is disabled.
                if (hfStatus != null && hfStatus.Value == ((int)ConstantEnum.OrderStatus.DOING).ToString())
                {
                    ShowModalDialog2(lbtnSerial, "SalesBehavior_ReplaceRecord", "SalesBehavior/ShowChangeProduct.aspx?ProdKey=" + hfSodKey.Value + "&OrderNo=" + this.txtOrderNO.Text.ToString(), 520, 402, true);
                }
                else
                {
                    lbtnSerial.Enabled = false;
                }
            }
        }
    }

    protected void ddlSales_onchange(object sender, EventArgs e)
    {
        OpportunityBL OPbll = new OpportunityBL();
        // Changing the salesperson rebinds the opportunities for that salesperson with nothing
        // preselected. It also refreshes the new-opportunity dialog URL so a new opportunity gets
        // the new salesperson.
        DataTable dtOppor = OPbll.GetOpperBySales(this.CID.Value, this.ddlSales.SelectedValue);
        this.ddlOpporBind(dtOppor, "");
        ShowModalDialog2(this.ibtnOpporNew, "SalesBehavior_Opportunity", "SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + this.CID.Value + "&saleskey=" + this.ddlSales.SelectedValue, 630, 390, true);
    }

    protected void btnSubmitToAudit_Click(object sender, EventArgs e)
    {
        if (HasCommit == "1")
        {
            return;
        }

        HasCommit = "1";
        // When the flow is submitted, the order's audit status becomes AUDITING, and the
        // first-phase auditor is reminded. Reminder errors are swallowed so they cannot undo a
        // submission that already succeeded.
        if (this.auditBll.SubmitFlowToAudit(this.CurrentAuditFlowKey, this.UserInfo.EMP_EMP_NO, ConstantEnum.FlowType.Normal_Flow, this.UserInfo.EMP_DEPT_NO, this.hfKey.Value))
        {
            this.SetAuditStatus(hfKey.Value, (int)ConstantEnum.OrderAuditStatus.AUDITING);

            #region Send Mail
            try
            {
                FLOW_PHASE FP_Mdel = this.flowBll.GetFirstPhaseByFlowKey(CurrentAuditFlowKey);

                AUDIT auModel = new AUDIT();
                auModel.AU_REL_KEY = hfKey.Value;
                AuditRemind remindBll = new AuditRemind();
                remindBll.SendOrderAuditReminder(auModel, FP_Mdel.FLOW_AUDITOR, 1);
            }
            catch
            { }
            #endregion

            ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentOrderNo + "&type=" + (int)ConstantEnum.FlowType.Normal_Flow, 620, 400, true);
            ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", "FlowAudit/AuditRecord.aspx?no=" + CurrentOrderNo + "&type=" + (int)ConstantEnum.FlowType.Normal_Flow, 620, 400, true);
            // Called after AuditStatus changed, so the submit button and flow picker are hidden
            // again.
            this.SetControlDisplay();
            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Submit_OK");
            this.ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            this.MessageInfo.Text = GetMutillanguage("COMMON_Message_Submit_Faild");
        }
    }

    protected void btnSubmitToComplete_Click(object sender, EventArgs e)
    {
        // Confirming normally completes the order. When the UserAuth system setting equals
        // AfterOrder, the order becomes EFFECTIVE instead, and its effective date is shown as
        // today.
        int status = (int)ConstantEnum.OrderStatus.COMPLETE;

        SysslbBL sysslbBll = new SysslbBL();
        Sysslb sys = sysslbBll.GetListById(ConstantEnum.CheckContrl.UserAuth);
        if (sys.SY_VALUE == (int)ConstantEnum.UserAuth.AfterOrder)
        {
            status = (int)ConstantEnum.OrderStatus.EFFECTIVE;
        }

        if (this.SetOrderStatus(this.CurrentOrderNo, status))
        {
            SetControlDisplay();

            this.MessageInfo.Text = GetMutillanguage("SalesBehavior_OrderEffectOK");
            if (status == (int)ConstantEnum.OrderStatus.EFFECTIVE)
            {
                this.txteffectDT.Text = DateTime.Today.ToShortDateString();
                this.txteffectDT.Visible = true;
                this.lbleffectDT.Visible = true;
            }
            this.ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            this.MessageInfo.Text = GetMutillanguage("SalesBehavior_OrderEffectNO");
        }
    }

    protected void btnUpload_Click(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(this.RelatedFile.PostedFile.FileName))
        {
            List<ATTACHMENT> Attachments = new List<ATTACHMENT>();

            // Loads the stored attachments into ViewState if none are cached yet, because
            // FlashUpFile adds to that list. The progress label is cleared whether or not a file
            // was posted.
            if (ViewState["Attachments"] == null)
            {
                Attachments = this.attBl.GetModelList(this.hfKey.Value, (int)ConstantEnum.ATTACHMENT_TYPE.ORDER);
                if (Attachments != null)
                {
                    ViewState["Attachments"] = Attachments;
                }
            }
            FlashUpFile();
        }
        this.lblFileUp.Text = "";
    }

    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        List<ATTACHMENT> Attachments = new List<ATTACHMENT>();
        Attachments = ViewState["Attachments"] as List<ATTACHMENT>;
        LinkButton lbtn = (LinkButton)sender;

        if (lbtn != null)
        {
            // The clicked link's grid row gives the attachment ID from its hidden field.
            GridViewRow gvr = (GridViewRow)lbtn.Parent.NamingContainer;
            HiddenField hfAttKey = gvr.Cells[1].FindControl("hfAttKey") as HiddenField;
            if (hfAttKey != null)
            {
                ATTACHMENT attch = Attachments.Find(attach => attach.AT_ID == Method.FixToInt(hfAttKey.Value));
                // A stored attachment is only marked DELETE, and its file is removed at save time.
                // An attachment uploaded in this page has its temp file deleted at once and is
                // dropped from the list.
                if (attch.AT_STATUS == (int)ConstantEnum.DalActionCode.NORMAL)
                {
                    attch.AT_STATUS = (int)ConstantEnum.DalActionCode.DELETE;
                }
                else
                {
                    string path = base.UploadMapPath + "/" + attch.AT_FILE_URL;
                    File.Delete(path);

                    Attachments.Remove(attch);
                }

                ViewState["Attachments"] = Attachments;
            }
            BindAttachments();
        }
    }

    protected void btnExportToExcel_Click(object sender, EventArgs e)
    {
        // Exports the order identified by hfKey through orderBL.Export.
        this.OBL.Export(this.hfKey.Value);
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        string path = "";

        string serverPath = upLoadPath + "/";
        DirectoryInfo dir = new DirectoryInfo(serverPath);
        if (!dir.Exists)
        {
            dir.Create();
        }

        // The generated HTML path is cached in hfExportPath, so repeated prints reuse the same
        // file. The file name is taken from the part starting at "temp_" and combined with the
        // upload folder.
        if (hfExportPath.Value != "")
        {
            path = hfExportPath.Value;
        }
        else
        {
            path = OBL.Convert2Html(this.hfKey.Value, serverPath);
            hfExportPath.Value = path;
        }

        StringBuilder sBuilder = new StringBuilder();
        StreamReader sr = null;

        string fileP = serverPath + path.Substring(path.IndexOf("temp_"));
        // When that combined path does not resolve to a location under the upload folder, the
        // cached value is dropped and the HTML is generated again.
        if (!Path.GetFullPath(fileP).StartsWith(Path.GetFullPath(serverPath), StringComparison.OrdinalIgnoreCase))
        {
            path = OBL.Convert2Html(this.hfKey.Value, serverPath);
            hfExportPath.Value = path;
            fileP = serverPath + path.Substring(path.IndexOf("temp_"));
        }
        using (sr = new StreamReader(fileP))
        {
            string line = null;
            while ((line = sr.ReadLine()) != null)
            {
                sBuilder.Append(line);
            }
            sr.Close();
        }

        // Only the markup between the body tags is kept. For example, if "<body>" starts at index
        // 100, the copy begins at 106. The lines were joined without line breaks, and a print
        // button is appended before the result is handed to Print.aspx through session.
        int from = sBuilder.ToString().IndexOf("<body>") + 6;
        int end = sBuilder.ToString().LastIndexOf("</body>");
        StringBuilder htmlsBuilder = new StringBuilder();
        htmlsBuilder.Append(sBuilder.ToString().Substring(from, end - from));
        htmlsBuilder.Append("<table><tr><td style=\"padding-left:20px;\"><input type=button value='" + MutiLanguageHelper.GetMutillanguage("COMMON_Button_Print") + "' id =print class=\"Noprint\" onclick='FunSet();'/></td></tr></table>");
        this.Session["PrintHtml"] = htmlsBuilder.ToString();
        this.Page.RegisterStartupScript("s", "<script>window.showModalDialog('../Print.aspx?title=SMENUFUNC_MENUTEXT_10003_7',window,'dialogWidth:800px;dialogHeight:600px;');</script>");
    }

    protected void btnquto_Click(object sender, EventArgs e)
    {
        // Runs after the quotation dialog, which leaves its key in QUOTION_KEY. The order's lines
        // are replaced by the quotation's items.
        if (this.Session["QUOTION_KEY"] != null)
        {
            this.txtquotation.Text = this.Session["QUOTION_KEY"].ToString().Trim();
            QuotationBL bll = new QuotationBL();
            DataTable dataItem = bll.GetItems(this.txtquotation.Text.Trim());
            DataTable OrderProducts = (DataTable)this.Session["OrderProduct"];
            if (OrderProducts == null)
            {
                return;
            }

            if (OrderProducts.Rows.Count > 0)
            {
                // Existing lines are cleared from the end backwards. Rows whose LOAD_STATUS is "1"
                // are removed outright, and every other row is set to "2", so they are kept out of
                // the grid and go to DoSave with that status.
                for (int i = OrderProducts.Rows.Count - 1; i >= 0; i--)
                {
                    if (OrderProducts.Rows[i]["LOAD_STATUS"].ToString() == "1")
                    {
                        OrderProducts.Rows.RemoveAt(i);
                    }
                    else
                    {
                        OrderProducts.Rows[i]["LOAD_STATUS"] = "2";
                    }
                }
            }

            if (dataItem != null)
            {
                for (int i = 0; i < dataItem.Rows.Count; i++)
                {
                    // Each quotation item becomes a new row in the same column layout DoSave
                    // reads. The net price equals the quoted price, column 3 is set to "100" and
                    // column 4 to "0", and the total is price times quantity. For example, 12.5
                    // times 4 gives 50. The row is given LOAD_STATUS 1.
                    DataRow datarows = OrderProducts.NewRow();
                    datarows[0] = dataItem.Rows[i]["QUIT_PROD_NO"].ToString().Trim();
                    datarows[1] = dataItem.Rows[i]["QUIT_PRICE"].ToString().Trim();
                    datarows[2] = dataItem.Rows[i]["QUIT_QTY"].ToString().Trim();
                    datarows[3] = "100";
                    datarows[4] = "0";
                    decimal decPrice = Method.FixToDec(dataItem.Rows[i]["QUIT_PRICE"].ToString().Trim());
                    decimal decQty = Method.FixToDec(dataItem.Rows[i]["QUIT_QTY"].ToString().Trim());
                    decimal Total = decPrice * decQty;
                    datarows[5] = dataItem.Rows[i]["QUIT_PRICE"].ToString().Trim();
                    datarows[6] = Total.ToString();
                    datarows[7] = dataItem.Rows[i]["QUIT_UNIT"].ToString().Trim();
                    datarows[8] = dataItem.Rows[i]["QUIT_PROD_NAME"].ToString().Trim();
                    datarows[9] = dataItem.Rows[i]["PROD_SPEC"].ToString().Trim();
                    datarows[10] = dataItem.Rows[i]["QUIT_REMARK"].ToString().Trim();
                    datarows["LOAD_STATUS"] = 1;

                    // One-time products with a positive expiry get a validity range from today:
                    // with PROD_EXPIRY 3 in months, the end is today plus three months. Any other
                    // product, or an unknown unit, gets DateTime.MinValue for both dates.
                    if (Method.FixToInt(dataItem.Rows[i]["PROD_TYP_CD"].ToString().Trim()) == (int)ConstantEnum.ProductType.ONCE &&
                        Method.FixToInt(dataItem.Rows[i]["PROD_EXPIRY"].ToString().Trim()) > 0)
                    {
                        int PROD_EXPIRY_UNIT = Method.FixToInt(dataItem.Rows[i]["PROD_EXPIRY_UNIT"].ToString().Trim());
                        switch (PROD_EXPIRY_UNIT)
                        {
                            case (int)ConstantEnum.ProductWarrrant.Days:
                                datarows[12] = DateTime.Now.ToShortDateString();
                                datarows[13] = DateTime.Now.AddDays(Method.FixToInt(dataItem.Rows[i]["PROD_EXPIRY"].ToString().Trim())).ToShortDateString();
                                break;

                            case (int)ConstantEnum.ProductWarrrant.Months:
                                datarows[12] = DateTime.Now.ToShortDateString();
                                datarows[13] = DateTime.Now.AddMonths(Method.FixToInt(dataItem.Rows[i]["PROD_EXPIRY"].ToString().Trim())).ToShortDateString();
                                break;

                            case (int)ConstantEnum.ProductWarrrant.Years:
                                datarows[12] = DateTime.Now.ToShortDateString();
                                datarows[13] = DateTime.Now.AddYears(Method.FixToInt(dataItem.Rows[i]["PROD_EXPIRY"].ToString().Trim())).ToShortDateString();
                                break;

                            default:
                                datarows[12] = DateTime.MinValue;
                                datarows[13] = DateTime.MinValue;
                                break;
                        }
                    }
                    else
                    {
                        datarows[12] = DateTime.MinValue;
                        datarows[13] = DateTime.MinValue;
                    }

                    OrderProducts.Rows.Add(datarows);
                }
            }

            this.Session["OrderProduct"] = OrderProducts;
            InitGridFromSession();
        }
    }

    protected void btnSearchCust_Click(object sender, EventArgs e)
    {
        this.SearchCust();
    }

    protected void ibtnOpporNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Runs after the new-opportunity dialog, which leaves the new key in TempChanceKey. The
        // key is selected only if it is among this customer's and salesperson's opportunities, and
        // the session entry is removed either way.
        if (this.Session["TempChanceKey"] != null)
        {
            string oppKey = this.Session["TempChanceKey"].ToString();
            OpportunityBL OPbll = new OpportunityBL();
            DataTable dtOppor = OPbll.GetOpperBySales(this.CID.Value, this.ddlSales.SelectedValue);
            if (dtOppor != null && dtOppor.Rows.Count > 0 && dtOppor.Select("SRF_KEY='" + oppKey + "'").Length > 0)
            {
                this.ddlOpporBind(dtOppor, "");
                ListItem li = this.ddlOppor.Items.FindByValue(oppKey);
                if (li != null) li.Selected = true;
            }
            this.Session.Remove("TempChanceKey");
        }
    }

    private void btnInvalid_Click(object sender, EventArgs e)
    {
        // Sets the order to USELESS. If the order has a contract with an audit record, that
        // contract audit is cancelled. The cached status is then updated so the buttons are
        // redrawn for a voided order.
        if (!this.SetOrderStatus(this.CurrentOrderNo, (int)ConstantEnum.OrderStatus.USELESS))
        {
            this.MessageInfo.Text = this.GetMutillanguage("COMMON_Message_Save_Faild");
            return;
        }
        this.MessageInfo.Text = this.GetMutillanguage("SalesBehavior_InvalidSuccessMsg");
        this.CloseConfirm(this.btnClose, "COMMON_Button_Close");
        if (this.OBL.ExistContract(this.CurrentOrderNo))
        {
            string contractKey = this.OBL.GetContractKey(this.CurrentOrderNo);
            if (!string.IsNullOrEmpty(contractKey))
            {
                AUDIT model = new Lorrolio.CRMS.BLL.FlowAudit.AuditBLL().GetAuditByRelKey(contractKey, (int)ConstantEnum.FlowType.Contract);
                if (model != null)
                {
                    this.auditBll.CancelAudit(model.AU_KEY);
                }
            }
        }
        this.Status = (int)ConstantEnum.OrderStatus.USELESS;
        this.SetControlDisplay();
        this.ExecuteClientFunction("window.returnValue=true");
    }

    /// <summary>
    /// 订单确认-变更订单状态
    /// </summary>
    /// <param name="orderKey"></param>
    /// <param name="status"></param>
    private bool SetOrderStatus(string orderKey, int status)
    {
        // The cached Status changes only when the database update succeeds, so the page never
        // shows a status that was not stored.
        orderBL orderBLL = new orderBL();
        if (orderBLL.ChangeOrderStatus(orderKey, status))
        {
            this.Status = status;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 设置订单审核状态
    /// </summary>
    /// <param name="orderKey"></param>
    /// <param name="status"></param>
    private bool SetAuditStatus(string orderKey, int status)
    {
        // Same rule for the audit status: ViewState follows the database only on success.
        orderBL orderBLL = new orderBL();
        if (orderBLL.ChangeAuditStatus(orderKey, status))
        {
            this.AuditStatus = status;
            return true;
        }

        return false;
    }

    #endregion
}
