/*
 * Creates, views, edits and copies a quotation, and covers its line items, its attachments, its
 * linked sales opportunity and its approval. Line items live in Session["quotList"], which the
 * QuotProduct dialog also edits. Attachments live in ViewState["Attachments"], and their files
 * wait under "temp_<employee no>_" names until they are saved. Page_Load reads "op" once and binds
 * the form, and event handlers change the session and ViewState lists. OnPreRender always ends the
 * request by calling SetControlDisplay, which picks the visible buttons from OP, HasSave,
 * AuditStatus and Status. Saving runs DoSave, then BindMode, then quotBl.Add or Update, then
 * SaveAttachmentsInfo, and finally BindData reloads the saved record in read-only form.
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
using System.Text;
using Lorrolio.CRMS.Entities.SalesBehavior;
using Lorrolio.CRMS.BLL.SalesBehavior;
using System.IO;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CRMSetting;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.BLL.FlowAudit;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;

public partial class SalesBehavior_Quotation : PageBase
{

    /// <summary>
    /// A new page instance is built for every request, so this starts empty each time. BindData or
    /// BindMode fills it, and ddlOpporBind reads its QUOT_REF_KEY.
    /// </summary>
    QUOTION quotation = new QUOTION();
    QuotationBL quotBl = new QuotationBL();
    OpportunityBL refBl = new OpportunityBL();
    AttachmentBl attBl = new AttachmentBl();
    private AuditFlowBLL auditBll = new AuditFlowBLL();

    #region 属性

    /// <summary>
    /// The export permission is checked once on first load and kept in ViewState; it reads as false
    /// until it is set.
    /// </summary>
    private bool ExportAuth
    {
        get
        {
            if (ViewState["ExportAuth"] == null)
            {
                return false;
            }
            return (bool)ViewState["ExportAuth"];
        }
        set
        {
            ViewState["ExportAuth"] = value;
        }
    }

    /// <summary>
    /// 报价单附件上传的绝对路径
    /// </summary>
    private string upLoadPath
    {
        // The absolute folder where quotation attachments and generated export files are kept.
        get
        {
            return UploadMapPath + "\\Quotation\\";
        }
    }

    /// <summary>
    /// True when the user has at least one quotation approval flow bound at first load. The display
    /// logic then offers "submit to audit" instead of making the quotation effective directly.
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
    /// The flow chosen in the dropdown; FixToInt converts its value.
    /// </summary>
    private int CurrentAuditFlowKey
    {
        get
        {
            return Method.FixToInt(this.ddlFlow.SelectedValue);
        }
    }
    #endregion

    #region 窗口加载
    /// <summary>
    /// Setup runs on the first request only. The page needs the "op" query value and, for modes
    /// other than add, "quotNo".
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        // The warning icon is hidden at the start of every request; import handlers that run later
        // show it again when there is something to report.
        imgWarn.Visible = false;
        if (!this.Page.IsPostBack)
        {
            // ShowExportButton(true) shows the export button only when this permission is granted.
            ExportAuth = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Sls_Behavior_Quotation, ConstantEnum.Operate.Export);
            ShowExportButton(true);

            // Clearing the ViewState and session lists makes BindAttachments and BindGrid load
            // fresh data from the database for this quotation, instead of reusing items left over
            // from another quotation opened in the same session.
            this.ViewState.Remove("Attachments");
            imgFormat.Alt = this.GetMutillanguage("SalesBehavior_Format");
            HPFormat.HRef = "~/SystemSetting/DownloadFile.aspx?atId=LFMT&fileName=" + this.GetMutillanguageForScript("SalesBehavior_StandFormat");

            this.AuthorizationReview(ConstantEnum.UserControl.Sls_Behavior_Quotation);
            this.Session.Remove("quotList");
            this.ViewState.Remove("hasSave");
            this.chkSendMail.Attributes["onclick"] = "checkChange();";

            this.btnUpload.Attributes["onclick"] = "return ShowInfo('" + lblFileUp.ClientID + "','" + GetMutillanguageForScript("SalesBehavior_FileUploading") + "');";
            InitMutilLanguage();
            // The flow dropdown lists the current employee's quotation flows; how many items it
            // has decides IsExistFlow.
            this.ddlFlow.DataSource = auditBll.GetMyFlowOfInUserByType(this.UserInfo.EMP_EMP_NO, (int)ConstantEnum.FlowType.Quotation);
            this.ddlFlow.DataBind();

            // Request["op"] must be present, because ToString is called on it directly.
            this.OP = this.Request["op"].ToString();

            if (Request.QueryString.Count != 0)
            {
                // When the page is opened from a reminder, the matching reminder is removed. Each
                // recognised rmdType value has its own code for RemoveRemind, and other values
                // remove nothing but still set the dialog return value.
                if (Request["rmdType"] != null && Request["au"] != null)
                {
                    Lorrolio.CRMS.BLL.SystemSetting.AwokeBL awb = new AwokeBL();
                    string auid = Request["au"].ToString();
                    string rmdid = Request["rmdType"].ToString();
                    if (rmdid == "32")
                    {
                        awb.RemoveRemind("", auid.ToString(), 828);
                    }
                    else if (rmdid == "33")
                    {
                        awb.RemoveRemind("", auid.ToString(), 829);
                    }
                    else if (rmdid == "34")
                    {
                        awb.RemoveRemind("", auid.ToString(), 830);
                    }
                    this.ExecuteClientFunction("window.returnValue=true");

                }
                // The hidden OpType field carries the mode into postbacks; DoSave and BindData
                // decide add or update from it.
                OpType.Value = OP;

                InitControl(OP);
                // Every mode except add loads the existing quotation. If BindData finds no record,
                // it has already closed the window, so the rest of the setup is skipped.
                if (OP != "1")
                {
                    txtQuotationNo.Attributes["readOnly"] = "readOnly";
                    KYCustomValidator1.Enabled = false;
                    if (!BindData(Request.QueryString["quotNo"])) return;

                    BindAttachments();
                    // The edit link reopens this page in mode 2 for the same quotation number.
                    btnEdit.NavigateUrl = "~/SalesBehavior/QuotationInfo.aspx?op=2&quotNo=" + Request["quotNo"];

                }
                else
                {
                    // A new quotation defaults the salesperson to the current user.
                    this.txtSales.Text = this.UserInfo.EMP_NAME;
                    hfSalesNo.Value = this.UserInfo.EMP_EMP_NO;

                    this.lnkRelateActivity.Visible = false;
                }

                // A "custkey" value prefills the customer. It selects the current user as
                // responsible salesperson when that user is listed, and then loads that
                // salesperson's opportunities.
                if (this.Request["custkey"] != null)
                {
                    this.hfcustKey.Value = this.Request.QueryString["custkey"];
                    //客户详细信息
                    CustBLL custQBL = new CustBLL();
                    Cust cust = custQBL.SearchCustByKey(this.Request.QueryString["custkey"]);
                    this.txtCustName.Text = cust.CUS_NM_LINE;
                    this.txtContact.Text = cust.ContactMan.CCM_NAME;
                    this.txtShipTo.Text = cust.CUS_ADDRESS_DETAILS;
                    this.txtEmail.Text = cust.ContactMan.CCM_EMAIL;
                    //客户负责人
                    UIHelper.BindSalesToDdl(this.ddlSales, hfcustKey.Value);
                    // When the current user is not in the list, the dropdown keeps its default
                    // selection, and hfSalesNo follows whatever ends up selected.
                    ListItem userItem = ddlSales.Items.FindByValue(this.UserInfo.EMP_EMP_NO);
                    if (userItem != null)
                    {
                        userItem.Selected = true;
                    }
                    //初始化相关机会
                    ChangeSales();
                    hfSalesNo.Value = ddlSales.SelectedValue;

                }


                // A "RefKey" value starts the quotation from an opportunity. Only an opportunity
                // whose SRF_STATUS is 0 prefills the customer and salesperson and selects that
                // opportunity.
                if (this.Request["RefKey"] != null)
                {
                    string refKey = this.Request.QueryString["RefKey"];
                    OpportunityBL oBL = new OpportunityBL();
                    OpportunityData od = new OpportunityBL().GetModel(refKey);
                    if (od != null)
                    {
                        if (od.SRF_STATUS == 0)
                        {

                            //客户
                            Cust cust = new CustBLL().SearchCustByKey(od.SRF_CUST_KEY);
                            hfcustKey.Value = od.SRF_CUST_KEY;
                            this.txtCustName.Text = cust.CUS_NM_LINE;
                            this.txtContact.Text = cust.ContactMan.CCM_NAME;
                            this.txtShipTo.Text = cust.CUS_ADDRESS_DETAILS;
                            this.txtEmail.Text = cust.ContactMan.CCM_EMAIL;
                            //相关联机会
                            DataTable dt = refBl.GetOpperBySales(od.SRF_CUST_KEY, od.SRF_EMP_NO);
                            // The opportunity's own key is passed as the value to select after
                            // filtering.
                            ddlOpporBind(dt, od.SRF_KEY);
                            //客户负责人
                            UIHelper.BindSalesToDdl(this.ddlSales, hfcustKey.Value);
                            ListItem userItem = ddlSales.Items.FindByValue(od.SRF_EMP_NO);
                            if (userItem != null)
                            {
                                userItem.Selected = true;
                            }
                            hfSalesNo.Value = ddlSales.SelectedValue;

                            //初始化新建机会弹出窗口
                            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", string.Format("SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + od.SRF_CUST_KEY + "&saleskey=" + od.SRF_EMP_NO));
                        }
                    }

                }

                // These are the client-side controls that the customer autocomplete fills when a
                // customer is picked.
                string relativeHf = "'txtCustName','hfcustKey','txtShipTo','txtContact','txtEmail','ddlSales','chanceid'";
                AutoCompleteAsyn.SetAttribute(this.txtCustName, "hfcustKey","Required3", ConstantEnum.UserControl.Sls_Behavior_Quotation, "GetCustName", "CheckCustData", relativeHf);

                //初始化关联活动弹出窗口
                SetRelateActitiveClick(hfQuotNo.Value);
                //产品列表
                ShowModalDialog2(btnNew, "SalesBehavior_Quotation", string.Format("SalesBehavior/QuotProduct.aspx?op=1"), 400, 300, true);
                //初始客户照弹出窗口
                ShowModalDialog2(btnSearchCust, "COMMON_LABEL_CUST_SELECT", string.Format("CustomerResource/SelectCustomer.aspx?SearchType=single&isUpdate=y"), 863, 660);
                this.txtSales.Attributes["readOnly"] = "readOnly";
                // The delete button asks for confirmation against the checked rows of the product
                // grid.
                btnDelete.Attributes.Add("onclick", "return ShowConfirm('gvQuotProduct','" + GetMutillanguageForScript("COMMON_Message_Delete_Confirm") + "','" + GetMutillanguageForScript("COMMON_Message_Delete_Warn") + "')");

                // These audit-history links use hfQuotNo as it stands at load time.
                // btnSubmitToAudit_Click builds them again after submission.
                ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", String.Format("FlowAudit/AuditRecord.aspx?no={0}&type={1}", hfQuotNo.Value, (int)ConstantEnum.FlowType.Quotation));
                ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", String.Format("FlowAudit/AuditRecord.aspx?no={0}&type={1}", hfQuotNo.Value, (int)ConstantEnum.FlowType.Quotation));
            }
        }
    }



    /// <summary>
    /// This runs after every event handler on every request, postbacks included, so the buttons
    /// reflect the state those handlers changed.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        SetControlDisplay();
    }

    /// <summary>
    /// Every action control is hidden first, then enabled for the combination of OP, AuditStatus,
    /// Status, HasSave and IsExistFlow. For example, OP "0" with NoAudit, an existing flow and
    /// NOTEFFECT shows the submit button and flow selector, unless the opportunity has failed or
    /// succeeded.
    /// </summary>
    private void SetControlDisplay()
    {
        //加载状态下拉框
        SetStatusVal();
        //初始化窗体选项卡的内容
        //根据审核流程设置
        btnSubmitToAudit.Visible = false;
        // Resetting first means a later case only needs to turn on what applies.
        btnEffect.Visible = false;
        btnSave.Visible = false;
        topEditDiv.Visible = false;
        btnClose.Visible = false;
        divRecords.Visible = false;
        divFlow.Visible = false;
        ddlFlow.Enabled = true;

        switch (OP)
        {
            // View mode. An unapproved quotation that is not yet effective can be submitted, or
            // made effective when there is no flow. A rejected one can only be edited again, and
            // any other audit status shows just the close button and the audit history.
            case "0":
                switch (AuditStatus)
                {
                    case (int)ConstantEnum.SerialAuditStatus.NoAudit:
                        if (IsExistFlow)
                        {
                            //报价单未生效
                            if (Status.Equals((int)ConstantEnum.QUOT_STATUS.NOTEFFECT))
                            {
                                divFlow.Visible = btnSubmitToAudit.Visible = IsSubmitToAuditEnable();
                                topEditDiv.Visible = IsEnableEdit();


                            }
                        }
                        else
                        {
                            if (Status.Equals((int)ConstantEnum.QUOT_STATUS.NOTEFFECT))
                            {
                                btnEffect.Visible = IsEffectEnable();
                                topEditDiv.Visible = IsEnableEdit();
                            }
                        }
                        btnClose.Visible = true;
                        break;
                    // A rejected quotation can be reopened for editing, and its audit history is
                    // shown.
                    case (int)ConstantEnum.SerialAuditStatus.Reject:
                        topEditDiv.Visible = IsEnableEdit();
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    default:
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                }
                break;
            // Add mode. Before the first save only Save and Close appear and the status dropdowns
            // are hidden. After a save the form behaves like view mode, and audit statuses other
            // than the two handled here leave every action button hidden.
            case "1":
                if (HasSave == "1")
                {
                    switch (AuditStatus)
                    {
                        case (int)ConstantEnum.SerialAuditStatus.Auditing:
                            btnClose.Visible = true;
                            divRecords.Visible = true;
                            break;
                        case (int)ConstantEnum.SerialAuditStatus.NoAudit:
                            if (IsExistFlow)
                            {
                                btnSubmitToAudit.Visible = divFlow.Visible = IsSubmitToAuditEnable();
                                topEditDiv.Visible = IsEnableEdit();
                            }
                            else
                            {
                                if (Status.Equals((int)ConstantEnum.QUOT_STATUS.NOTEFFECT))
                                {
                                    btnEffect.Visible = IsEffectEnable();
                                    topEditDiv.Visible = IsEnableEdit();
                                }
                            }
                            btnClose.Visible = true;
                            break;

                    }
                    ddlStatus.Visible = true;
                    lblStatus.Visible = true;
                    ddlAuditStatus.Visible = true;
                    lblAuditStatus.Visible = true;
                }
                else
                {
                    btnSave.Visible = true;
                    btnClose.Visible = true;

                    ddlStatus.Visible = false;
                    lblStatus.Visible = false;
                    ddlAuditStatus.Visible = false;
                    lblAuditStatus.Visible = false;
                }
                break;
            // Edit mode. A rejected quotation gets an enabled Save button. Approved or in-progress
            // quotations can only be closed.
            case "2":
                switch (AuditStatus)
                {
                    case (int)ConstantEnum.SerialAuditStatus.NoAudit:
                        // Once saved in this request flow, the quotation is offered for submission
                        // or made effective as in view mode; before that, only Save and Close
                        // appear.
                        if (HasSave == "1")
                        {
                            if (IsExistFlow)
                            {
                                btnSubmitToAudit.Visible = divFlow.Visible = IsSubmitToAuditEnable();
                                topEditDiv.Visible = IsEnableEdit();
                            }
                            else
                            {
                                if (Status.Equals((int)ConstantEnum.QUOT_STATUS.NOTEFFECT))
                                {
                                    btnEffect.Visible = IsEffectEnable();
                                    topEditDiv.Visible = IsEnableEdit();
                                }
                            }
                            btnClose.Visible = true;
                        }
                        else
                        {
                            btnSave.Visible = true;
                            btnClose.Visible = true;
                        }
                        divRecords.Visible = false;


                        break;
                    case (int)ConstantEnum.SerialAuditStatus.Reject:
                        btnSave.Visible = true;
                        btnSave.Enabled = true;
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    case (int)ConstantEnum.SerialAuditStatus.Audited:
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                    case (int)ConstantEnum.SerialAuditStatus.Auditing:
                        btnClose.Visible = true;
                        divRecords.Visible = true;
                        break;
                }

                break;
            // Read-only mode disables every control and hides all editing, copy and export
            // actions.
            case "3":
                UIHelper.ChangeControlsEnable(this, false);
                btnSearchCust.Enabled = false;
                ibtnOpporNew.Enabled = false;
                btnNew.Visible = false;
                btnDelete.Enabled = false;
                txtQuotationDate.Enabled = false;
                gvQuotProduct.Columns[0].Visible = false;
                gvQuotProduct.Columns[1].Visible = false;
                gvAttachment.Columns[2].Visible = false;
                gvAttachment.Columns[1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
                trUpLoad.Visible = false;
                myFile.Enabled = false;
                btnImport.Enabled = false;
                btnDelete.Visible = false;
                btnSave.Visible = false;
                ddlSales.Visible = false;
                this.txtSales.Visible = true;
                chkSendMail.Visible = false;
                this.chkSendAtt.Visible = false;
                btnCopy.Visible = false;
                btnExportToExcel.Visible = false;
                lnkRelateActivity.Visible = false;
                btnClose.Visible = true;
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                break;
        }
    }
    #endregion

    /// <summary>
    /// DropDownList throws when more than one item is selected at render time, so earlier
    /// selections are cleared before the current status is selected. A status with no matching item
    /// leaves nothing selected.
    /// </summary>
    private void SetStatusVal()
    {
        //单据状态
        foreach (ListItem li in this.ddlStatus.Items)
        {
            if (li.Selected)
            {
                li.Selected = false;
            }
        }
        ListItem itemStatus = ddlStatus.Items.FindByValue(Status.ToString());
        if (itemStatus != null)
        {
            itemStatus.Selected = true;
        }
        //审核状态
        foreach (ListItem li in this.ddlAuditStatus.Items)
        {
            if (li.Selected)
            {
                li.Selected = false;
            }
        }
        // The audit-status dropdown is synced in the same way from the AuditStatus ViewState
        // value.
        ListItem itemAuditStatus = ddlAuditStatus.Items.FindByValue(AuditStatus.ToString());
        if (itemAuditStatus != null)
        {
            itemAuditStatus.Selected = true;
        }
    }


    #region gridview事件
    /// <summary>
    /// Each data row gets its edit dialog link. When the price check applies, the quoted price is
    /// shown in red if it is below the product's minimum price.
    /// </summary>
    protected void gvQuotProduct_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow )
        {
            HiddenField hfItemKey = (e.Row.FindControl("hfKey") as HiddenField);
            Label lblview = (e.Row.FindControl("lblSeq") as Label);
            Label lblQuotPrice = (e.Row.FindControl("lblQuotPrice") as Label);
            ImageButton lbtnView = e.Row.FindControl("ibtnEdit") as ImageButton;
            HiddenField hfProductNo = (e.Row.FindControl("hfProductNo") as HiddenField);
            HiddenField hfProductQuotPrice = (e.Row.FindControl("hfProductQuotPrice") as HiddenField);
            // The minimum-price check loads the product once for every row bound.
            if (quotBl.LessThanRemind())
            {
                Lorrolio.CRMS.BLL.SystemSetting.ProductListBL prodBll=new Lorrolio.CRMS.BLL.SystemSetting.ProductListBL();
                Lorrolio.CRMS.Entities.ProductListE prod = prodBll.GetModel(hfProductNo.Value);
                if (prod != null && prod.PROD_MINI_PRICE > Method.FixToDec(hfProductQuotPrice.Value))
                {
                    lblQuotPrice.ForeColor = System.Drawing.Color.Red;
                }
            }
            // The edit dialog opens in mode 2 with the row's item key; QuotProduct uses that key
            // to find the item in the session list.
            string URLstring = "SalesBehavior/QuotProduct.aspx?op=2"  + "&quitKey=" + hfItemKey.Value ;
            ShowModalDialog2(lbtnView, "SalesBehavior_Quotation", URLstring, 400, 300);
        }
        
            

    }

    #endregion


    #region 事件

    /// <summary>
    /// Checked rows are matched to session items by key. Items with status 1 are removed from the
    /// list outright, while other items are marked with status 3 and stay in the list. The grid is
    /// rebound only when at least one item changed.
    /// </summary>
    protected void btnDelete_Click(Object sender, EventArgs e)
    {
        List<QUOT_ITEM> qList = new List<QUOT_ITEM>();
        qList = this.Session["quotList"] as List<QUOT_ITEM>;
        // The flag prevents a rebind when no checked row matched any session item.
        bool hasChanged = false;
        //循环GRIDVIEW
        foreach (GridViewRow rowTemp2 in this.gvQuotProduct.Rows)
        {
            CheckBox ckbox = (CheckBox)rowTemp2.FindControl("chkSelect");
            // A row without the checkbox control ends the handler without rebinding.
            if (ckbox == null)
            {
                return;
            }
            else
            {
                if (ckbox.Checked)
                {
                    HiddenField itemKeyHF = rowTemp2.FindControl("hfKey") as HiddenField;
                    // The loop runs backwards so that RemoveAt does not shift positions that have
                    // not been visited yet, and it stops at the first matching key.
                    for (int i = qList.Count - 1; i >= 0; i--)
                    {
                        if (qList[i].QUIT_KEY.ToString() == itemKeyHF.Value)
                        {
                            if (qList[i].QUIT_STATUS == 1)
                            {
                                qList.RemoveAt(i);
                            }
                            else
                            {
                                qList[i].QUIT_STATUS = 3;
                            }
                            hasChanged = true;
                            break;
                        }
                    }
                }
            }
            
        }
        if (hasChanged)
        {
            BindGrid();
        }
    }
    /// <summary>
    /// The product dialog has already written to Session["quotList"], so rebinding shows the added
    /// item and the new total.
    /// </summary>
    protected void btnNew_Click(Object sender, EventArgs e)
    {

        BindGrid();
    }

    /// <summary>
    /// Same as btnNew_Click, after the edit dialog has changed an item.
    /// </summary>
    protected void ibtnEdit_Click(object sender, ImageClickEventArgs e)
    {
        BindGrid();
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        DoSave();

    }

    /// <summary>
    /// Turns the quotation on screen into a new, unsaved one in add mode. It reloads the items and
    /// gives each status 1 so that all of them are inserted again. It copies the attachment files
    /// under temporary names and resets the number, status, audit status and opportunity. OP
    /// becomes "1", so later requests behave as add.
    /// </summary>
    protected void btnCopy_Click(object sender, EventArgs e)
    {
        OpType.Value = "1";
        lblMsg.Text = "";
        //清空ViewState状态
        this.ViewState.Remove("hasSave");
        //复制订单时初始化
        this.txtSales.Visible = false;
        // Status and audit-status widgets are handled later by SetControlDisplay, since OP and
        // HasSave change below.
        ddlSales.Visible = true;
        //gridview中操作列显示
        this.gvQuotProduct.Columns[0].Visible = true;
        this.gvQuotProduct.Columns[1].Visible = true;
        this.gvAttachment.Columns[2].Visible = true;
        this.gvAttachment.Columns[2].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
        trUpLoad.Visible = true;
        UIHelper.ChangeControlsEnable(this, true);

        //发送邮件
        this.chkSendMail.Visible = true;
        this.chkSendAtt.Visible = true;
        chkSendMail.Checked = false;
        chkSendAtt.Checked = false;

        hfExportPath.Value = "";
        hfExportPath.Value = "";

        //明细数据
        List<Lorrolio.CRMS.Entities.SalesBehavior.QUOT_ITEM> qList = new List<QUOT_ITEM>();
        // The items come from the database by the displayed quotation number, not from the
        // session.
        qList = quotBl.GetQuotList(txtQuotationNo.Text);
        if (qList.Count > 0)
        {
            for (int i = 0; i < qList.Count; i++)
            {
                qList[i].QUIT_STATUS = 1;
            }
        }
        // The session is filled before BindData, so the BindGrid call inside it shows these copied
        // items rather than reloading.
        this.Session["quotList"] = qList;
        //附件的拷贝
        CopyAttachments();
        //初始化窗体
        if (!BindData(txtQuotationNo.Text))
        {
            // If the source quotation has been deleted, BindData has already closed the window.
            return;
        }
        //设置关闭按钮
        UIHelper.ChangeControlsEnable(this.txtQuotationNo, false);
        // While it is unsaved, closing asks for confirmation.
        CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);

        btnNew.Visible = true;
        btnDelete.Visible = true;
        btnSave.Visible = true;
        btnSave.Enabled = true;
        this.txtCustName.ReadOnly = false;
        //复制后客户负责人
        CustBLL custbll = new CustBLL();
        Lorrolio.CRMS.Entities.CustomerResource.Cust cust = new Lorrolio.CRMS.Entities.CustomerResource.Cust();
        // The customer is read again so that its current contact, address and salespeople are used
        // instead of the values stored on the old quotation.
        cust = custbll.SearchCustByKey(hfcustKey.Value);
        if (cust != null)
        {
            this.txtCustName.Text = cust.CUS_NM_LINE;
            this.txtContact.Text = cust.ContactMan.CCM_NAME;
            this.txtShipTo.Text = cust.CUS_ADDRESS_DETAILS;
            this.txtEmail.Text = cust.ContactMan.CCM_EMAIL;
            //客户负责人
            UIHelper.BindSalesToDdl(this.ddlSales, cust.CUST_KEY);
            // The original salesperson is kept when still responsible for the customer; otherwise
            // the current user is selected if listed.
            ListItem userItem = ddlSales.Items.FindByValue(hfSalesNo.Value);
            if (userItem != null)
            {
                userItem.Selected = true;
            }
            else
            {
                userItem = ddlSales.Items.FindByValue(this.UserInfo.EMP_EMP_NO);
                if (userItem != null)
                {
                    userItem.Selected = true;
                }
            }
            ChangeSales();
        }
        // Clearing the reference makes ddlOpporBind below drop every opportunity that is not
        // NOTSTART, including the one the source quotation was linked to.
        quotation.QUOT_REF_KEY = "";
        
        // When no salesperson is stored, opportunities are looked up for the current user.
        DataTable dt = refBl.GetOpperBySales(hfcustKey.Value, string.IsNullOrEmpty(hfSalesNo.Value) ? UserInfo.EMP_EMP_NO : hfSalesNo.Value);
        ddlOpporBind(dt, "");
        btnSearchCust.Enabled = true;
        uploadPnl.Visible = true;
        this.btnImport.Enabled = true;
       
        myFile.Enabled = true;
        txtQuotationDate.Enabled = true;
        txtreport.ReadOnly = true;
        this.txtQuotationDate.Enabled = true;

        btnCopy.Visible = false;
        ShowExportButton(false);
        btnImport.Visible = true;
        RelatedFile.Visible = true;
        RelatedFile.Enabled = true;
        this.btnUpload.Visible = true;
        this.filelen.Visible = true;

        topEditDiv.Visible = false;
        //单据状态
        Status = (int)ConstantEnum.QUOT_STATUS.NOTEFFECT;
        //审核状态
        AuditStatus = (int)ConstantEnum.SerialAuditStatus.NoAudit;
        // OP is kept in ViewState, so later postbacks and SetControlDisplay treat the page as add
        // mode.
        OP = "1";
        // An empty number makes DoSave generate a new one unless the user types one.
        this.txtQuotationNo.Text = "";
        this.txtQuotationNo.Attributes.Remove("readOnly");
        UIHelper.ChangeControlsEnable(this.txtQuotationNo, true);
        KYCustomValidator1.Enabled = true;

        // The new-opportunity dialog is pointed at the current customer key from quotation and the
        // chosen salesperson.
        ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", String.Format("SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey={0}&saleskey={1}", quotation.QUOT_CUST_KEY, hfSalesNo.Value));
        ibtnOpporNew.Enabled = true;

    }

    /// <summary>
    /// Runs after the new-opportunity dialog closes. The dialog leaves the new key in
    /// Session["TempChanceKey"], and the dropdown is rebound and that opportunity selected only if
    /// it belongs to the current customer and salesperson.
    /// </summary>
    protected void ibtnOpporNew_Click(object sender, ImageClickEventArgs e)
    {

        if (this.Session["TempChanceKey"] != null)
        {
            string retKey = this.Session["TempChanceKey"].ToString();
            OpportunityBL opporBLL = new OpportunityBL();
            DataTable dt = opporBLL.GetOpperBySales(hfcustKey.Value, ddlSales.SelectedValue);
            if (dt != null && dt.Rows.Count > 0)
            {
                // The key is placed inside quotes in the DataTable filter expression.
                DataRow[] dr = dt.Select("SRF_KEY='" + retKey + "'");
                if (dr.Length > 0)
                {
                    ddlOpporBind(dt, "");
                    ListItem li = ddlOppor.Items.FindByValue(retKey);
                    if (li != null)
                    {
                        li.Selected = true;
                    }
                }
            }
            // The key is removed even when the opportunity did not match, so it cannot affect a
            // later request.
            this.Session.Remove("TempChanceKey");
        }
    }

    /// <summary>
    /// The customer picker dialog leaves the chosen customer in Session["SearchCust"]. Without one,
    /// the key that the autocomplete put in hfcustKey is used to reload the customer.
    /// </summary>
    protected void btnSearchCust_Click(object sender, EventArgs e)
    {
        if (this.Session["SearchCust"] != null)
        {
            Cust seledCust = this.Session["SearchCust"] as Cust;
            txtCustName.Text = seledCust.CUS_NM_LINE;
            txtContact.Text = seledCust.ContactMan.CCM_NAME;
            this.txtShipTo.Text = seledCust.CUS_ADDRESS_DETAILS;
            this.txtEmail.Text = seledCust.ContactMan.CCM_EMAIL;
            this.hfcustKey.Value = seledCust.CUST_KEY;
            //客户负责人
            UIHelper.BindSalesToDdl(this.ddlSales, seledCust.CUST_KEY);
            ListItem userItem = ddlSales.Items.FindByValue(this.UserInfo.EMP_EMP_NO);
            if (userItem != null)
            {
                userItem.Selected = true;
            }
            ChangeSales();
            this.Session.Remove("SearchCust");

        }
        else
        {
            // An empty key leaves the form as it is. A key for a customer that no longer exists
            // also changes nothing.
            if (hfcustKey.Value != "")
            {
                //客户详细信息
                CustBLL custQBL = new CustBLL();
                Cust cust = custQBL.SearchCustByKey(hfcustKey.Value);
                if (cust != null)
                {
                    //客户负责人
                    UIHelper.BindSalesToDdl(this.ddlSales, hfcustKey.Value);
                    this.txtCustName.Text = cust.CUS_NM_LINE;
                    this.txtContact.Text = cust.ContactMan.CCM_NAME;
                    this.txtShipTo.Text = cust.CUS_ADDRESS_DETAILS;
                    this.txtEmail.Text = cust.ContactMan.CCM_EMAIL;
                    this.hfcustKey.Value = cust.CUST_KEY;
                    ListItem userItem = ddlSales.Items.FindByValue(this.UserInfo.EMP_EMP_NO);
                    if (userItem != null)
                    {
                        userItem.Selected = true;
                    }
                    ChangeSales();

                }
            }


        }

    }
    /// <summary>
    /// filechk is set on the client. "1" means an importable file, "0" means do nothing, "3" shows
    /// the "file required" tip and any other value shows the "wrong file" tip.
    /// </summary>
    protected void btnImport_Click(object sender, EventArgs e)
    {
        if (filechk.Value == "1")
        {
            imgWarn.Visible = false;
            ImportData();
        }
        else if (filechk.Value != "0")
        {
            //非Excel文件   图片
            imgWarn.Visible = true;
            if (filechk.Value == "3")
            {
                imgWarn.ToolTip = this.GetMutillanguage("SalesBehavior_FileReq");
            }
            else
            {
                imgWarn.ToolTip = this.GetMutillanguage("SalesBehavior_FileErr");
            }
        }
    }

    //保存数据
    private void DoSave()
    {
        // Saves the quotation and then switches the page to read-only. HasSave blocks a second
        // save on the same page. A missing or deleted customer stops the save, and a deleted
        // customer also closes the window.
        lblMsg.Text = "";
        if (HasSave == "1")
        {
            return;
        }
        //验证客户编号

        if (string.IsNullOrEmpty(hfcustKey.Value))
        {
            // Without a customer key nothing happens and no message is shown.
            return;
        }
        else
            if (new CustBLL().SearchCustByKey(hfcustKey.Value) == null)
            {
                DisplayClientMessageByLanKey("COMMON_Message_CustHasDelete");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
        //保存到QUOTION表
        if (OpType.Value == "1")
        {
            // A new quotation takes the typed number, or else generated ids until one is not
            // already in use.
            string auId = string.Empty;
            Lorrolio.CRMS.Entities.SalesBehavior.QUOTION auModel = null;
            if (string.IsNullOrEmpty(txtQuotationNo.Text.Trim()))
            {
                do
                {
                    auId = IDGenerator.GetID(ConstantEnum.AutoIDType.QUOTATION);

                    auModel = quotBl.GetModel(auId);
                } while (auModel != null);
                hfQuotNo.Value = auId;
                CurrentQuotationNo = auId;
            }
            else
            {
                hfQuotNo.Value = txtQuotationNo.Text.Trim();
                CurrentQuotationNo = txtQuotationNo.Text.Trim();
            }
            // The edit link and activity dialog are pointed at the new number before the record
            // exists; they are used once the save succeeds.
            btnEdit.NavigateUrl = "~/SalesBehavior/QuotationInfo.aspx?op=2&quotNo=" + hfQuotNo.Value;
            topEditDiv.Visible = true;
            //初始化关联活动弹出窗口
            SetRelateActitiveClick(hfQuotNo.Value);
        }


        // With no opportunity chosen, one is created from the subject typed in txtOppor. It
        // becomes the only dropdown item, so BindMode links the quotation to it.
        if (string.IsNullOrEmpty(ddlOppor.SelectedValue))
        {
            //创建机会信息
            string refKey = IDGenerator.GetID(ConstantEnum.AutoIDType.OPPORTUNITY);
            string refSu = txtOppor.Text.Trim();
            // refSu is passed both as a value and by ref, so the subject shown below can be the
            // one returned.
            refBl.AutoCreateREFERRL(hfcustKey.Value, refKey, refSu, 1, ref refSu, this.UserInfo.EMP_EMP_NO, ddlSales.SelectedValue);
            this.WriteBusinessLog(ConstantEnum.LogClass.ChanceInfo, refKey, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.New);
            //初始化业机会绑定
            ddlOppor.Items.Clear();
            ListItem li = new ListItem();
            li.Value = refKey;
            li.Text = refSu;
            ddlOppor.Items.Add(li);
            ddlOppor.Visible = true;
            txtOppor.Visible = false;

        }
        else
        {
            // An existing opportunity must still exist and have SRF_STATUS 0; otherwise the save
            // is abandoned and the window closes.
            OpportunityData od = refBl.GetModel(ddlOppor.SelectedValue);
            if (od == null || od.SRF_STATUS != 0)
            {
                DisplayClientMessageByLanKey("COMMON_Message_StateHasChanged");
                ExecuteClientFunction("CloseWindow()");
                return;
            }
        }

        // BindMode copies the form, the session items and the ViewState attachments into quotation
        // before the add or update.
        BindMode();
        ////增加
        ////状态未生效
        /////审核状态未审核
        if (OpType.Value == "1")
        {

            // A new quotation always starts as unapproved and not yet effective.
            quotation.QUOT_AUDIT_STATUS = (int)ConstantEnum.SerialAuditStatus.NoAudit;
            quotation.QUOT_STATUS = (int)ConstantEnum.QUOT_STATUS.NOTEFFECT;
            if (quotBl.Add(quotation))
            {
                //附件保存
                SaveAttachmentsInfo(quotation);
                // Setting returnValue tells the opener that data changed.
                this.ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                txtQuotationNo.Text = quotation.QUOT_NO;
                // HasSave switches SetControlDisplay from the "unsaved" layout to the saved one
                // and blocks a repeat save.
                HasSave = "1";
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.QuotationInfo, quotation.QUOT_NO, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.New);
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                // The page is made read-only, and the session items are dropped so that BindData's
                // grid reloads what was actually stored.
                InitControl("0");
                this.Session.Remove("quotList");

                // BindData reloads the saved record; if it has vanished, the window is closed.
                if (!BindData(txtQuotationNo.Text))
                {
                    return;
                }
                btnSave.Visible = true;
                btnSave.Enabled = false;
                btnCopy.Enabled = true;
                ShowExportButton(true);
                if (chkSendMail.Checked)
                {
                    // Mail is sent only after the save, and only when the box is checked.
                    sendMail();
                }
                chkSendMail.Visible = true;
                chkSendAtt.Visible = true;
                //绑定关联activity
                hfQuotNo.Value = quotation.QUOT_NO;
                // The number is taken from the saved model, as set by the save.
                CurrentQuotationNo = quotation.QUOT_NO;
                SetRelateActitiveClick(hfQuotNo.Value);
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                return;
            }
        }
        //编辑 和拷贝操作
        if (OpType.Value == "2" || OpType.Value == "0")
        {
            // Updates require the linked opportunity to still be NOTSTART. Otherwise CheckRecord
            // closes the window and nothing is written.
            if (!CheckRecord()) return;

            // Saving an edit always resets the quotation to unapproved and not yet effective, so a
            // rejected quotation must be submitted again.
            quotation.QUOT_AUDIT_STATUS = (int)ConstantEnum.SerialAuditStatus.NoAudit;
            quotation.QUOT_STATUS = (int)ConstantEnum.QUOT_STATUS.NOTEFFECT;
            if (quotBl.Update(quotation))
            {
                //附件保存
                SaveAttachmentsInfo(quotation);
                this.ExecuteClientFunction("window.returnValue = true;");
                CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
                HasSave = "1";
                LogHelper.WriteBusinessLog(ConstantEnum.LogClass.QuotationInfo, quotation.QUOT_NO, this.UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Modify);
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_OK");
                // As for an add, the session items are cleared so the grid shows stored data, and
                // the form turns read-only.
                this.Session.Remove("quotList");

                this.InitControl("0");
                if (!BindData(txtQuotationNo.Text))
                {
                    return;
                }
                btnSave.Visible = true;
                btnSave.Enabled = false;
                btnCopy.Enabled = true;
                ShowExportButton(true);
                ////附件
                gvAttachment.Columns[2].Visible = false;
                this.gvAttachment.Columns[1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
                trUpLoad.Visible = false;
                //变成编辑状态
                if (chkSendMail.Checked)
                {
                    sendMail();
                }
                chkSendMail.Visible = true;
                chkSendAtt.Visible = true;
                btnClose.Visible = true;
                UIHelper.ChangeControlsEnable(this, false);
                // Edit stays available only with edit permission and an open opportunity.
                topEditDiv.Visible = IsEnableEdit();
                //绑定关联activity
                SetRelateActitiveClick(hfQuotNo.Value);
            }
            else
            {
                lblMsg.Text = GetMutillanguage("COMMON_Message_Save_Faild");
                return;
            }
        }

        //审核状态
        AuditStatus = (int)ConstantEnum.SerialAuditStatus.NoAudit;
        //单据状态未生效
        Status = (int)ConstantEnum.QUOT_STATUS.NOTEFFECT;
        //机会状态激活
        refBl.ChangeStatus(ddlOppor.SelectedValue);
        #region 客户活跃度

        // After a successful add or update, the ViewState statuses are reset, the opportunity
        // status is changed and the customer's activity date is set to now. Both failure branches
        // return earlier, so none of this runs after a failed save.
        CustBLL custQBL = new CustBLL();
        custQBL.UpdateActiveDT(DateTime.Now, hfcustKey.Value.Trim());

        #endregion
    }

    /// <summary>
    /// Builds quotation from the form. Create and maintenance fields both get the current user and
    /// time on every call, and the total comes from hfTotal, which BindGrid keeps in step with the
    /// grid.
    /// </summary>
    private void BindMode()
    {
        quotation.QUOT_NO = hfQuotNo.Value;
        quotation.QUOT_DATE = Method.FixToDateTime(txtQuotationDate.Text.Trim());
        quotation.QUOT_CUST_KEY = hfcustKey.Value;
        quotation.QUOT_SALES_NO = hfSalesNo.Value;
        quotation.QUOT_CONTACT_MAN = txtContact.Text.Trim();
        quotation.QUOT_ADDR = txtShipTo.Text.Trim();
        quotation.QUOT_CCM_EMAIL = txtEmail.Text.Trim();
        quotation.QUOT_REF_KEY = ddlOppor.SelectedValue;
        quotation.QUOT_CREATE_BY = this.UserInfo.EMP_EMP_NO;
        quotation.QUOT_CREATE_DT = DateTime.Now;
        quotation.QUOT_LST_MAINT_BY = this.UserInfo.EMP_EMP_NO;
        quotation.QUOT_LST_MAINT_DT = DateTime.Now;
        // The record status is always set to valid.
        quotation.QUOT_STATUS_CD = (int)ConstantEnum.OrderStatus.VALID;
        quotation.QUOT_REMARK = txtremark.Text.Trim();
        // Marks whether the items came from an Excel import.
        quotation.QUOT_IMPORT_FG = (hfImportFg.Value == "1" ? true : false);
        quotation.QUOT_TOTAL_AMT = Method.FixToDec(hfTotal.Value);
        // The invoice type stays unset when no type is selected.
        if (!string.IsNullOrEmpty(drpInvoiceType.SelectedValue))
        {
            quotation.Quot_Invoice_Type = Method.FixToInt(drpInvoiceType.SelectedValue);
        }
        //产品明细
        List<QUOT_ITEM> qList = new List<QUOT_ITEM>();
        // With no session list, the empty list above is used and QUOT_LIST is left unset.
        if (this.Session["quotList"] != null)
        {
            qList = this.Session["quotList"] as List<QUOT_ITEM>;
        };
        List<QUOT_ITEM> qListForSave = new List<QUOT_ITEM>();
        if (qList.Count > 0)
        {
            foreach (QUOT_ITEM quit in qList)
            {
                // Items with status 0 are not sent to the save; items with every other status,
                // including deleted ones, are.
                if (quit.QUIT_STATUS != 0)
                {
                    qListForSave.Add(quit);
                }
            }
            // QUOT_LIST is only set when the session list has items.
            quotation.QUOT_LIST = qListForSave;
        }
        //附件
        List<ATTACHMENT> attachList = new List<ATTACHMENT>();
        if (ViewState["Attachments"] != null)
        {
            attachList = ViewState["Attachments"] as List<ATTACHMENT>;
        }
        if (attachList.Count > 0)
        {
            List<ATTACHMENT> attachForSave = new List<ATTACHMENT>();
            foreach (ATTACHMENT attch in attachList)
            {
                // Attachments with status 0 are likewise left out, and QUOT_ATTACHMENTS is set
                // only when something remains.
                if (attch.AT_STATUS != 0)
                {
                    attachForSave.Add(attch);
                }
            }
            if (attachForSave.Count > 0)
            {
                quotation.QUOT_ATTACHMENTS = attachForSave;
            }
        }
    }


    /// <summary>
    /// Saves the uploaded spreadsheet to a temporary file and parses it into items, which replace
    /// the whole session list. The temporary file is deleted in the finally block whether parsing
    /// succeeds or fails.
    /// </summary>
    private void ImportData()
    {
        //获得文件路径
        string filePath = myFile.PostedFile.FileName;
        // A GUID name keeps uploads from different users from overwriting each other; only the
        // extension of the client file name is kept.
        string newFileName = Guid.NewGuid().ToString() + Path.GetExtension(filePath);
        string tempFilePath = HttpContext.Current.Server.MapPath("~/UploadFiles/Temp/");
        try
        {
            // If the temporary folder cannot be created, the error is logged and nothing is
            // imported.
            if (!Directory.Exists(tempFilePath))
            {
                Directory.CreateDirectory(tempFilePath);
            }
        }
        catch (Exception ex)
        {

            LogHelper.WriteExceptionLog(ex);
            return;

        }
        string fileSavePath = tempFilePath + newFileName;
        try
        {
            //路径上传数据到服务器
            myFile.SaveAs(fileSavePath);

            List<QUOT_ITEM> quotList = new List<QUOT_ITEM>();
            //成功则读取将数据并添加到list里
            List<QUOT_ITEM> qtList1 = new List<QUOT_ITEM>();
            StringBuilder sbErrInfo = new StringBuilder();
            StringBuilder sbStopProdInfo = new StringBuilder();
            // ImportExcel fills two builders: general errors, and products that are no longer in
            // use.
            quotList = quotBl.ImportExcel(fileSavePath, ref sbErrInfo, ref sbStopProdInfo);
            //存储在SESSION里
            if (quotList != null)
            {
                // A null list means the import failed. An empty list still clears the grid and
                // marks the quotation as imported.
                if (quotList.Count > 0)
                {
                    this.Session["quotList"] = quotList;
                    // hfImportFg makes BindMode set QUOT_IMPORT_FG on save.
                    hfImportFg.Value = "1";
                    //提示停用产品
                    if (sbStopProdInfo.Length == 0)
                    {
                        // With no stopped products, the grid is bound at once and any row errors
                        // appear in the warning icon's tooltip.
                        BindGrid();
                        if (sbErrInfo.Length > 0)
                        {
                            imgWarn.Visible = true;
                            imgWarn.ToolTip = sbErrInfo.ToString();
                        }
                    }
                    else
                    {
                        // With stopped products, the messages wait in ViewState and the user is
                        // asked whether to keep them; btnImport2_Click later reads these keys.
                        ViewState["ErrInfo"] = sbErrInfo.ToString();
                        ViewState["StopProdInfo"] = sbStopProdInfo.ToString();
                        ExecuteClientFunction("importStopProdConfirm('" + GetMutillanguageForScript("SalesBehavior_ImportStopProdConfirm") + "')");
                    }
                }
                else
                {
                    this.Session["quotList"] = quotList;
                    hfImportFg.Value = "1";
                    BindGrid();
                    if (sbErrInfo.Length > 0)
                    {
                        imgWarn.Visible = true;
                        imgWarn.ToolTip = sbErrInfo.ToString();
                    }
                }

            }
            else
            {
                //提示导入失败
                imgWarn.Visible = true;
                imgWarn.ToolTip = GetMutillanguage("SalesBehavior_ImportFail");
            }
        }
        catch (Exception ex)
        {
            // Parse errors are logged without a message to the user.
            this.WriteExceptionLog(ex);
        }
        finally
        {
            //删除文件
            File.Delete(fileSavePath);
        }
    }

    /// <summary>
    /// 控制画面上的元素
    /// </summary>
    private void InitControl(string op)
    {
        // Sets editability for a mode. "0" makes the form read-only with a plain close button.
        // Other modes ask before closing and show the salesperson dropdown; "1" fills the defaults
        // for a new quotation, and "2" shows a disabled copy button to users allowed to add.
        if (op == "0")
        {
            UIHelper.ChangeControlsEnable(this, false);
            btnSearchCust.Enabled = false;
            ibtnOpporNew.Enabled = false;
            btnNew.Visible = false;
            btnDelete.Enabled = false;
            txtQuotationDate.Enabled = false;
            gvQuotProduct.Columns[0].Visible = false;
            gvQuotProduct.Columns[1].Visible = false;
            gvAttachment.Columns[2].Visible = false;
            this.gvAttachment.Columns[1].HeaderStyle.BorderColor = System.Drawing.Color.FromName("#EAEAEA");
            trUpLoad.Visible = false;
            myFile.Enabled = false;
            btnImport.Enabled = false;
            btnDelete.Visible = false;
            btnSave.Visible = false;
            btnClose.Enabled = true;
            ddlSales.Visible = false;
            this.txtSales.Visible = true;
            chkSendMail.Visible = false;
            this.chkSendAtt.Visible = false;
            CloseConfirm(btnClose, "COMMON_Button_Close", "", false);
        }
        else
        {
            CloseConfirm(btnClose, "COMMON_Button_Cancel", "COMMON_Cancel_Message", true);
            if (op == "1")
            {

                // A new quotation's opportunity dialog has no customer or salesperson yet;
                // ChangeSales points it at them later.
                ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", String.Format("SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=&saleskey="));
                btnCopy.Visible = false;
                txtreport.Text = this.UserInfo.EMP_NAME;
                hfSalesNo.Value = this.UserInfo.EMP_EMP_NO;


                // The date defaults to today in the server's short date format.
                txtQuotationDate.Text = DateTime.Now.ToShortDateString();
            }
            else if (op == "2")
            {
                btnCopy.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Sls_Behavior_Quotation, ConstantEnum.Operate.Add);
                btnCopy.Enabled = false;
            }
            chkSendMail.Visible = true;
            chkSendAtt.Visible = true;
            ShowExportButton(false);
            ddlSales.Visible = true;
            this.txtSales.Visible = false;
        }
    }
    //查询一条记录
    private bool BindData(string quotNo)
    {
        // Loads the quotation by number into the form, the opportunity list and the grid, and
        // returns true. When no record exists, it shows a "deleted" message, closes the window and
        // returns false, so callers stop.
        quotation = quotBl.GetModel(quotNo);
        if (quotation != null)
        {
            // A DateTime.MinValue date is shown as an empty box.
            if (quotation.QUOT_DATE == DateTime.MinValue)
            {
                txtQuotationDate.Text = string.Empty;
            }
            else
            {
                txtQuotationDate.Text = quotation.QUOT_DATE.ToShortDateString();
            }
            txtQuotationNo.Text = quotation.QUOT_NO;
            // Both the hidden number and CurrentQuotationNo are set, because BindGrid, attachments
            // and ChanceStatus read them.
            hfQuotNo.Value = quotNo;
            CurrentQuotationNo = quotNo;

            hfSalesNo.Value = quotation.QUOT_SALES_NO;
            hfcustKey.Value = quotation.QUOT_CUST_KEY;
            txtCustName.Text = quotation.QUOT_CUST_NAME;
            txtContact.Text = quotation.QUOT_CONTACT_MAN;
            txtEmail.Text = quotation.QUOT_CCM_EMAIL;
            this.txtShipTo.Text = quotation.QUOT_ADDR;
            txtreport.Text = quotation.QUOT_CREATE_BY_NM;
            this.txtremark.Text = quotation.QUOT_REMARK;

            DataTable dt = refBl.GetOpperBySales(quotation.QUOT_CUST_KEY, quotation.QUOT_SALES_NO);
            // quotation is already set, so ddlOpporBind keeps this quotation's own opportunity
            // even if it is no longer NOTSTART.
            ddlOpporBind(dt, quotation.QUOT_REF_KEY);
            this.txttotal.Text = FormatManager.FormatCurrency(quotation.QUOT_TOTAL_AMT);
            hfTotal.Value = quotation.QUOT_TOTAL_AMT.ToString();

            // Status and AuditStatus in ViewState feed SetControlDisplay and SetStatusVal.
            Status = quotation.QUOT_STATUS;
            AuditStatus = quotation.QUOT_AUDIT_STATUS;
            if (quotation.Quot_Invoice_Type != null)
                drpInvoiceType.SelectedValue = quotation.Quot_Invoice_Type.Value.ToString();
            //客户负责人
            UIHelper.BindSalesToDdl(this.ddlSales, quotation.QUOT_CUST_KEY);
            // The salesperson shown follows the linked opportunity's employee. It is selected in
            // the dropdown only when that person is still responsible for the customer.
            Lorrolio.CRMS.Entities.OpportunityData od = refBl.GetModel(quotation.QUOT_REF_KEY);
            if (od != null)
            {
                if (ddlSales.Items.FindByValue(od.SRF_EMP_NO) != null)
                    ddlSales.SelectedValue = od.SRF_EMP_NO;
                txtSales.Text = od.EMP_NAME;
            }
            // Only view mode decides on the edit link and copy button here.
            if (OpType.Value == "0")
            {
                topEditDiv.Visible = IsEnableEdit();
                btnCopy.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.Sls_Behavior_Quotation, ConstantEnum.Operate.Add);
            }
            ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", String.Format("SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + quotation.QUOT_CUST_KEY + "&saleskey=" + (od != null ? od.SRF_EMP_NO : "")));
            // BindGrid reads the session list when it exists; otherwise it loads the items for
            // hfQuotNo, which is set above.
            BindGrid();
            return true;
        }
        else
        {
            DisplayClientMessageByLanKey("COMMON_Message_HasDelete");
            ExecuteClientFunction("CloseWindow()");
            return false;
        }
    }


    /// <summary>
    /// Shows the session items that are not deleted and totals their amounts into hfTotal and
    /// txttotal. For example, amounts 100, 50 (deleted) and 25 give a total of 125.
    /// </summary>
    private void BindGrid()
    {
        List<QUOT_ITEM> qList = new List<QUOT_ITEM>();
        List<QUOT_ITEM> qtList = new List<QUOT_ITEM>();
        decimal amt = 0;
        // With no session list, items are loaded by hfQuotNo and cached in the session for later
        // postbacks and for the QuotProduct dialog.
        if (this.Session["quotList"] == null)
        {
            qList = quotBl.GetQuotList(hfQuotNo.Value);
            this.Session["quotList"] = qList;
        }
        else
        {
            qList = this.Session["quotList"] as List<QUOT_ITEM>;
        }
        if (qList.Count > 0)
        {
            for (int i = 0; i < qList.Count; i++)
            {
                QUOT_ITEM qt = qList[i];
                // Deleted items stay in the list so the save can remove them, but they are neither
                // shown nor counted.
                if (qt.QUIT_STATUS != (int)ConstantEnum.CommonRecordStatus.DELETED)
                {
                    qtList.Add(qt);
                    amt += qt.QUIT_AMT;
                }
            }
        }
        this.gvQuotProduct.DataSource = qtList;
        this.gvQuotProduct.DataBind();
        hfTotal.Value = amt.ToString();
        this.txttotal.Text = FormatManager.FormatCurrency(amt);
        // gvFlag tells the client whether the grid has rows, and Delete is enabled only when it
        // does.
        if (this.gvQuotProduct.Rows.Count > 0)
        {
            this.gvFlag.Value = "1";
            this.btnDelete.Enabled = true;
        }
        else
        {
            this.gvFlag.Value = "0";
            this.btnDelete.Enabled = false;
        }
    }

    /// <summary>
    /// Binds the attachment grid from ViewState. It loads from the database only when ViewState has
    /// no list, and it hides attachments marked for deletion.
    /// </summary>
    private void BindAttachments()
    {
        string recNo = hfQuotNo.Value;
        List<ATTACHMENT> attachmentList = new List<ATTACHMENT>();
        List<ATTACHMENT> gvAttList = new List<ATTACHMENT>();
        if (ViewState["Attachments"] == null)
        {
            attachmentList = attBl.GetModelList(recNo, (int)ConstantEnum.attType.QUATTACH);
            ViewState["Attachments"] = attachmentList;
        }
        else
        {
            attachmentList = ViewState["Attachments"] as List<ATTACHMENT>;
        }


        //添加对文档附件的标识控件
        if (attachmentList.Count > 0)
        {
            foreach (ATTACHMENT attch in attachmentList)
            {
                ATTACHMENT attchTemp = attch;
                // Marked attachments stay in the list so SaveAttachmentsInfo can delete them
                // later.
                if (attchTemp.AT_STATUS != (int)ConstantEnum.R_AT_STATUS.DELETE_M)
                {
                    gvAttList.Add(attchTemp);
                }
            }
        }
        this.gvAttachment.DataSource = gvAttList;
        this.gvAttachment.DataBind();
    }

    /// <summary>
    /// Used when copying. Each attachment not marked for deletion gets its file copied under a new
    /// "temp_&lt;employee no&gt;_" name and is marked ADD_N, so the next save inserts it for the
    /// new quotation.
    /// </summary>
    private void CopyAttachments()
    {
        if (ViewState["Attachments"] != null)
        {
            List<ATTACHMENT> atThList = ViewState["Attachments"] as List<ATTACHMENT>;
            foreach (ATTACHMENT atTemp in atThList)
            {
                string currentFilePath = base.UploadMapPath + "/" + atTemp.AT_FILE_URL;
                if (atTemp.AT_STATUS != (int)ConstantEnum.R_AT_STATUS.DELETE_M)
                {
                    string tempFileName = Guid.NewGuid() + Path.GetExtension(currentFilePath);


                    string newFilePath = this.upLoadPath + "/temp_" + this.UserInfo.EMP_EMP_NO + "_" + tempFileName;//新文件的绝对路径
                    try
                    {


                        // If the copy fails, the error is logged and that attachment keeps its old
                        // path and status.
                        File.Copy(currentFilePath, newFilePath);
                        atTemp.AT_FILE_URL = "Quotation/temp_" + this.UserInfo.EMP_EMP_NO + "_" + tempFileName;//存入数据库 相对路径
                        atTemp.AT_STATUS = (int)ConstantEnum.R_AT_STATUS.ADD_N;

                    }
                    catch (IOException ex)
                    {
                        LogHelper.WriteExceptionLog(ex);
                    }
                }


            }
            // The changed list goes back into ViewState, and the grid is bound directly from it.
            ViewState["Attachments"] = atThList;
            this.gvAttachment.DataSource = atThList;
            this.gvAttachment.DataBind();

        }
    }


    /// <summary>
    /// Applies the pending attachment changes after the quotation is stored. Each attachment is
    /// linked to the quotation number. ADD_N files lose their temp prefix and get a record,
    /// DELETE_M ones lose both their record and their file, and ViewState is then reloaded from the
    /// database.
    /// </summary>
    private void SaveAttachmentsInfo(Lorrolio.CRMS.Entities.SalesBehavior.QUOTION model)
    {
        if (model.QUOT_ATTACHMENTS != null && model.QUOT_ATTACHMENTS.Count > 0)
        {
            foreach (ATTACHMENT attch in model.QUOT_ATTACHMENTS)
            {
                attch.AT_RELATION_KEY = model.QUOT_NO;
                if (attch.AT_STATUS == (int)ConstantEnum.R_AT_STATUS.ADD_N)
                {
                    // For example, "Quotation/temp_<employee no>_<guid>.pdf" becomes
                    // "Quotation/<guid>.pdf" both on disk and in the stored URL.
                    string filePath = base.UploadMapPath + "/" + attch.AT_FILE_URL;
                    string movePath = filePath.Replace("temp_" + this.UserInfo.EMP_EMP_NO + "_", "");
                    attch.AT_FILE_URL = attch.AT_FILE_URL.Replace("temp_" + this.UserInfo.EMP_EMP_NO + "_", "");
                    try
                    {
                        // The record is added before the file is moved. A failure in either is
                        // logged per attachment, so the remaining attachments are still processed.
                        attBl.Add(attch);//保存附件信息
                        File.Move(filePath, movePath);
                    }
                    catch (Exception ex)
                    {
                        this.WriteExceptionLog(ex);
                    }
                }
                else if (attch.AT_STATUS == (int)ConstantEnum.R_AT_STATUS.DELETE_M)
                {
                    string filePath = base.UploadMapPath + "/" + attch.AT_FILE_URL;
                    try
                    {
                        attBl.Delete(attch.AT_ID);//删除附件信息
                        File.Delete(filePath);
                    }
                    catch (Exception ex)
                    {
                        this.WriteExceptionLog(ex);
                    }
                }
            }

        }
        // Dropping the ViewState list makes BindAttachments read the stored state again.
        this.ViewState.Remove("Attachments");
        BindAttachments();
    }


    //初始化多语言
    private void InitMutilLanguage()
    {
        // Column positions refer to the grid markup, so columns 2–10 of the product grid and 0–1
        // of the attachment grid must stay in this order.
        hfMsg.Value = GetMutillanguage("COMMON_Message_IsSureToDelete");
        //GridView--列表
        this.gvQuotProduct.Columns[2].HeaderText = GetMutillanguage("SalesBehavior_QuotSN");
        // Headers are set once on the first load; the grid keeps them across postbacks.
        this.gvQuotProduct.Columns[3].HeaderText = GetMutillanguage("SalesBehavior_PartNumber");
        this.gvQuotProduct.Columns[4].HeaderText = GetMutillanguage("SalesBehavior_ProductName");
        this.gvQuotProduct.Columns[5].HeaderText = GetMutillanguage("SystemSetting_ProductSize");
        this.gvQuotProduct.Columns[6].HeaderText = GetMutillanguage("SalesBehavior_UnitPrice");
        this.gvQuotProduct.Columns[7].HeaderText = GetMutillanguage("SalesBehavior_Unit");
        this.gvQuotProduct.Columns[8].HeaderText = GetMutillanguage("SalesBehavior_Qty");
        this.gvQuotProduct.Columns[9].HeaderText = GetMutillanguage("SalesBehavior_TotalAmount");
        this.gvQuotProduct.Columns[10].HeaderText = GetMutillanguage("SalesBehavior_Instruction");

        //附件列表
        this.gvAttachment.Columns[0].HeaderText = GetMutillanguage("COMMON_NO.");
        this.gvAttachment.Columns[1].HeaderText = GetMutillanguage("SalesBehavior_AttachmentName");


        // Price and amount columns use the currency format, and the quantity column uses the
        // configured quantity format.
        FormatManager.SetBoundFieldDataFormatString_Currency(gvQuotProduct.Columns[6], gvQuotProduct.Columns[9]);
        FormatManager.SetBoundFieldDataFormatString_Qty(gvQuotProduct.Columns[8]);
        // Invoice type, quotation status and audit status dropdowns are filled from code tables.
        UIHelper.BindCodesToDdl(drpInvoiceType, "InvoiceType_CD", true);
        UIHelper.BindCodesToDdl(ddlStatus, "QUOT_STATUS", true);
        UIHelper.BindCodesToDdl(ddlAuditStatus, "Audit_SeriesAuditStatus_CD", true);
    }
    #endregion

    #region 附件删除事件
    /// <summary>
    /// Removes an attachment from the grid. An attachment already saved (status NONE) is only
    /// marked DELETE_M and removed on save. One uploaded in this session has its temporary file
    /// deleted at once and is dropped from the list.
    /// </summary>
    protected void lbtdelete_Click(object sender, EventArgs e)
    {
        List<ATTACHMENT> attachments = new List<ATTACHMENT>();
        attachments = ViewState["Attachments"] as List<ATTACHMENT>;
        LinkButton lnk = (LinkButton)sender;
        if (lnk != null)
        {
            GridViewRow row = (GridViewRow)lnk.Parent.NamingContainer;
            // The attachment id is read from a hidden field in the row's second cell and matched
            // against AT_ID, which is negative for unsaved uploads.
            HiddenField hfID = row.Cells[1].FindControl("hfAttKey") as HiddenField;
            if (hfID != null)
            {
                ATTACHMENT attch = attachments.Find(attchTemp => attchTemp.AT_ID == Method.FixToInt(hfID.Value));
                if (attch.AT_STATUS == (int)ConstantEnum.R_AT_STATUS.NONE)
                {
                    attch.AT_STATUS = (int)ConstantEnum.R_AT_STATUS.DELETE_M;
                }
                else
                {
                    string filePath = UploadMapPath + "/" + attch.AT_FILE_URL;
                    File.Delete(filePath);
                    attachments.Remove(attch);
                }
                ViewState["Attachments"] = attachments;
            }

            this.BindAttachments();
        }
    }
    #endregion


    #region 附件上传**************
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // Nothing happens when no file was posted, apart from clearing the upload message.
        if (!string.IsNullOrEmpty(RelatedFile.PostedFile.FileName))
        {
            List<ATTACHMENT> attachments = new List<ATTACHMENT>();
            if (ViewState["Attachments"] == null)
            {
                // The list is loaded by hfKey.Value only when ViewState has no list yet.
                attachments = attBl.GetModelList(hfKey.Value, (int)ConstantEnum.attType.QUATTACH);
                if (attachments != null)
                {
                    ViewState["Attachments"] = attachments;
                }
            }

            this.FlashUpFile();
        }
        lblFileUp.Text = "";
    }


    /// <summary>
    /// Checks one uploaded file and stores it under a temporary name. It then adds an ADD_N
    /// attachment to the ViewState list, which stays unsaved until DoSave calls
    /// SaveAttachmentsInfo.
    /// </summary>
    private void FlashUpFile()
    {
        List<ATTACHMENT> attachments = ViewState["Attachments"] as List<ATTACHMENT>;
        string strFileName = RelatedFile.PostedFile.FileName;
        string strFilePath = RelatedFile.PostedFile.FileName.Trim();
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
        string serverPath = "";


        string docName = "";
        // Only the part after the last backslash is kept, so a full client path such as
        // "C:\docs\offer.pdf" becomes "offer.pdf".
        docName = strFilePath.Substring(strFilePath.LastIndexOf("\\") + 1);
        // Names longer than 60 characters are rejected with a message.
        if (docName.Length > 60)
        {
            DisplayClientMessageByLanKey("COMMON_FileNamelen_60");
            return;
        }

        try
        {
            // ContentLength is in bytes; files of 5242880 bytes or more are rejected.
            if (RelatedFile.PostedFile.ContentLength < 5242880)
            {
                if (strFilePath != "")
                {
                    string[] fileArray = strFilePath.Split('.');
                    // A name without a dot is ignored without any message.
                    if (fileArray.Length == 1)
                    {
                        return;
                    }
                    if (attachments != null && attachments.Count > 0)
                    {
                        // A file with the same name as an existing attachment is refused, unless
                        // that attachment is marked for deletion.
                        ATTACHMENT attBo = attachments.Find(attch => attch.AT_FILE_NAME == docName);
                        if (attBo != null)
                        {
                            if (attBo.AT_STATUS != (int)ConstantEnum.R_AT_STATUS.DELETE_M)
                            {
                                ExecuteClientFunction("ShowMessage('" + GetMutillanguageForScript("SalesBehavior_FileExiste") + "')");
                                return;
                            }
                        }
                    }

                    string newFileName = Guid.NewGuid() + Path.GetExtension(strFilePath);
                    // The "temp_<employee no>_" prefix marks the file as unsaved;
                    // SaveAttachmentsInfo removes it when the quotation is saved.
                    serverPath = this.upLoadPath + "/temp_" + this.UserInfo.EMP_EMP_NO + "_" + newFileName;
                    RelatedFile.PostedFile.SaveAs(serverPath);

                    ATTACHMENT attBo1 = new ATTACHMENT();
                    // Each unsaved upload gets a negative id from the hfItemNo counter, which is
                    // then increased. With hfItemNo "3", AT_ID is -3 and the counter becomes "4".
                    attBo1.AT_ID = -Method.FixToInt(hfItemNo.Value);
                    attBo1.AT_FILE_NAME = docName;
                    attBo1.AT_FILE_URL = "Quotation/temp_" + this.UserInfo.EMP_EMP_NO + "_" + newFileName;
                    attBo1.AT_TYPE = (int)ConstantEnum.attType.QUATTACH;
                    attBo1.AT_UPLOAD_BY = this.UserInfo.EMP_EMP_NO;
                    attBo1.AT_UPLOAD_DT = DateTime.Now;
                    attBo1.AT_STATUS = (int)ConstantEnum.R_AT_STATUS.ADD_N;
                    attBo1.AT_RELATION_KEY = hfKey.Value;
                    attachments.Add(attBo1);

                    ViewState["Attachments"] = attachments;

                    int itemKey = Method.FixToInt(hfItemNo.Value) + 1;
                    hfItemNo.Value = itemKey.ToString();

                    BindAttachments();

                }
            }
            else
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
    #endregion


    #region 导出处理

    /// <summary>
    /// Builds the print view. It takes the quotation's HTML export, keeps only the body, adds a
    /// print button, passes the result to Print.aspx through Session["PrintHtml"] and opens that
    /// page as a modal dialog.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs argument)
    {
        string path = "";
        // The generated file's path is cached in hfExportPath, so repeated prints reuse it;
        // btnCopy_Click clears it.
        if (hfExportPath.Value != "")
        {
            path = hfExportPath.Value;
        }
        else
        {
            path = quotBl.Convert2Html(hfQuotNo.Value);
            hfExportPath.Value = path;
        }


        StringBuilder sb = new StringBuilder();
        // Only the part of the path from "temp_" on is joined to the upload folder and resolved to
        // a full path.
        string serverPath = Path.GetFullPath(upLoadPath + "/" + path.Substring(path.IndexOf("temp_")));
        // A resolved path outside the upload folder is not read; the HTML is generated again and
        // that new path is used.
        if (!IsInUploadPath(serverPath))
        {
            path = quotBl.Convert2Html(hfQuotNo.Value);
            hfExportPath.Value = path;
            serverPath = Path.GetFullPath(upLoadPath + "/" + path.Substring(path.IndexOf("temp_")));
        }
        using (StreamReader sr = new StreamReader(serverPath))
        {
            string info;
            // ReadLine drops the line breaks, so the lines are joined without them.
            while ((info = sr.ReadLine()) != null)
            {
                sb.Append(info);
            }
            sr.Close();
        }

        // The text between the first "<body>" and the last "</body>" is kept.
        int startIndex = sb.ToString().IndexOf("<body>") + "<body>".Length;
        int lastIndex = sb.ToString().LastIndexOf("</body>");
        StringBuilder htmlBodyCode = new StringBuilder();
        htmlBodyCode.Append(sb.ToString().Substring(startIndex, lastIndex - startIndex));
        htmlBodyCode.Append("<table><tr><td style=\"padding-left:20px;\"><input type=button value='" + MutiLanguageHelper.GetMutillanguage("COMMON_Button_Print") + "' id =print class=\"Noprint\" onclick='FunSet();'/></td></tr></table>");
        Session["PrintHtml"] = htmlBodyCode.ToString();

        // The dialog size is fixed in the script.
        Page.RegisterStartupScript("s", "<script>window.showModalDialog('../Print.aspx?title=SalesBehavior_Quotation',window,'dialogWidth:800px;dialogHeight:650px;');</script>");
    }
    /// <summary>
    /// Checks that a full path lies inside the upload folder, ignoring case. A separator is
    /// appended first, so a sibling folder such as "...\Quotation2\x" does not match
    /// "...\Quotation\".
    /// </summary>
    private bool IsInUploadPath(string fullPath)
    {
        string basePath = Path.GetFullPath(upLoadPath);
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }
        return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// The export is left to quotBl for the current quotation number.
    /// </summary>
    protected void btnExportToExcel_Click(Object argument, EventArgs e)
    {
        quotBl.Export(hfQuotNo.Value);
    }
    /// <summary>
    /// Sends the quotation by mail only when an e-mail address is filled in; otherwise the user is
    /// asked for one. chkSendAtt decides whether the attachments go with it.
    /// </summary>
    private void sendMail()
    {
        if (!string.IsNullOrEmpty(txtEmail.Text.Trim()))
        {
            quotBl.SendMail("", hfQuotNo.Value, chkSendAtt.Checked, this.UserInfo.EMP_EMP_NO);
        }
        else
        {
            DisplayClientMessageByLanKey("SalesBehavior_ReqEmail");
            return;
        }
    }
    #endregion

    /// <summary>
    /// Before an update, the stored quotation must still exist and its opportunity must still be
    /// NOTSTART. Otherwise a message is shown, the window closes and false is returned.
    /// </summary>
    private bool CheckRecord()
    {
        Lorrolio.CRMS.Entities.SalesBehavior.QUOTION model = quotBl.GetModel(hfQuotNo.Value);
        if (model != null)
        {
            int status = model.QUOT_REF_STATUS;
            if (status != (int)ConstantEnum.SRF_STATUS.NOTSTART)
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
    /// <summary>
    /// 改变业务员的相关信息
    /// </summary>
    private void ChangeSales()
    {
        // Syncs hfSalesNo with the dropdown and reloads that salesperson's opportunities for the
        // customer. It always points the new-opportunity dialog at the current customer and
        // salesperson, even when one of them is empty.
        string custKey = hfcustKey.Value;
        string salesKey = ddlSales.SelectedValue;
        hfSalesNo.Value = ddlSales.SelectedValue;
        // When the customer or salesperson is missing, the opportunity dropdown keeps its current
        // items.
        if (!string.IsNullOrEmpty(custKey) && !string.IsNullOrEmpty(salesKey))
        {
            DataTable dt = refBl.GetOpperBySales(custKey, salesKey);
            ddlOpporBind(dt, "");
            //绑定相关机会
        }
        ShowModalDialog2(ibtnOpporNew, "SalesBehavior_Opportunity", String.Format("SalesBehavior/OpportunityInfo.aspx?op=new&&key=&custkey=" + custKey + "&saleskey=" + salesKey));
    }
    /// <summary>
    /// ChangeSales runs when the salesperson dropdown posts back.
    /// </summary>
    protected void ddlSales_TextChanged(object sender, EventArgs e)
    {
        //如果客户key和业务员key不为空，则取出能绑定的机会；
        ChangeSales();

    }
    /// <summary>
    /// Follows the stopped-product question asked by ImportData, whose answer arrives in ImportFG.
    /// It reads the ViewState messages that ImportData stored, so it must run after an import that
    /// found stopped products.
    /// </summary>
    protected void btnImport2_Click(object sender, EventArgs e)
    {
        List<QUOT_ITEM> qList = new List<QUOT_ITEM>();
        List<QUOT_ITEM> qtList = new List<QUOT_ITEM>();
        qList = Session["quotList"] as List<QUOT_ITEM>;
        String errInfo = ViewState["ErrInfo"].ToString();
        String stopProdInfo = ViewState["StopProdInfo"].ToString();
        // "1" keeps the stopped products by changing their status from 4 to 1. Any other answer
        // drops the items with status 4 and adds the stopped-product text to the warning.
        if (ImportFG.Value == "1")
        {
            foreach (QUOT_ITEM quit in qList)
            {
                if (quit.QUIT_STATUS == 4)
                {
                    quit.QUIT_STATUS = 1;
                }
            }
            qtList = qList;
        }
        else
        {
            errInfo += stopProdInfo;
            foreach (QUOT_ITEM quit in qList)
            {

                if (quit.QUIT_STATUS != 4)
                {

                    qtList.Add(quit);
                }
            }
        }
        // The answer is reset so that a later import asks again.
        ImportFG.Value = "0";
        Session["quotList"] = qtList;
        BindGrid();
        //备注内容可能包含停用产品文字。判断执行
        if (errInfo.Length > 0)
        {
            imgWarn.Visible = true;
            imgWarn.ToolTip = errInfo.ToString();
        }
        //删除多余交互变量
        ViewState.Remove("ErrInfo");
        // The stored messages are removed once they have been used.
        ViewState.Remove("StopProdInfo");
    }

    #region 相关活动
    /// <summary>
    /// 绑定关联活动弹出窗口
    /// </summary>
    /// <param name="key"></param>
    private void SetRelateActitiveClick(string key)
    {
        // Points the related-activity dialog at this quotation by module type and key.
        ShowModalDialog3(lnkRelateActivity, "SalesBehavior_RelateActivity", String.Format("SalesBehavior/RelateActivityList.aspx?RelateModuleID=" + (int)ConstantEnum.RelateModuleType.Quotation + "&RelateKey=" + key), 870, 620);
    }
    #endregion
    /// <summary>
    /// 使用自定义流程模块审核报价单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmitToAudit_Click(object sender, EventArgs e)
    {
        // HasCommit lives in ViewState, so a second click on the same page cannot submit twice.
        if (this.HasCommit == "1")
        {
            return;
        }
        this.HasCommit = "1";
        string quotationKey = this.txtQuotationNo.Text;
        // On success, the audit status becomes Auditing and the first approver of the chosen flow
        // is reminded.
        if (auditBll.SubmitFlowToAudit(this.CurrentAuditFlowKey, this.UserInfo.EMP_EMP_NO, ConstantEnum.FlowType.Quotation, this.UserInfo.EMP_DEPT_NO, quotationKey))
        {
            this.SetAuditStatus(quotationKey, (int)ConstantEnum.SerialAuditStatus.Auditing);
            // Any exception from the reminder is ignored, so the submission still reports success.
            try
            {
                FlowBLL flowBll = new FlowBLL();
                FLOW_PHASE phase = flowBll.GetFirstPhaseByFlowKey(this.CurrentAuditFlowKey);
                AUDIT audit = new AUDIT();
                audit.AU_REL_KEY = quotationKey;
                AuditRemind remind = new AuditRemind();
                remind.SendQuotationAuditReminder(audit, phase.FLOW_AUDITOR, 1);
            }
            catch 
            {
            }
            // The audit-history links are built again with the current number.
            ShowModalDialog2(imgHistory, "FlowAudit_AuditRecord", String.Format("FlowAudit/AuditRecord.aspx?no={0}&type={1}", hfQuotNo.Value, (int)ConstantEnum.FlowType.Quotation));
            ShowModalDialog2(lblHistory, "FlowAudit_AuditRecord", String.Format("FlowAudit/AuditRecord.aspx?no={0}&type={1}", hfQuotNo.Value, (int)ConstantEnum.FlowType.Quotation));
            // Buttons are recalculated at once; OnPreRender recalculates them again before
            // rendering.
            SetControlDisplay();
            this.lblMsg.Text = GetMutillanguage("COMMON_Message_Submit_OK");
            this.ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            this.lblMsg.Text = GetMutillanguage("COMMON_Message_Submit_Faild");
        }
    }
    /// <summary>
    /// Makes the quotation effective directly, as used when no approval flow exists; the ViewState
    /// status changes only when the update succeeds.
    /// </summary>
    protected void btnEffect_Click(object sender, EventArgs e)
    {
        if (this.SetStatus(txtQuotationNo.Text, (int)ConstantEnum.QUOT_STATUS.EFFECTTING))
        {
            SetControlDisplay();
            this.lblMsg.Text = GetMutillanguage("SalesBehavior_QuotationEffectSuccessful");
            this.ExecuteClientFunction("window.returnValue = true;");
        }
        else
        {
            this.lblMsg.Text = GetMutillanguage("SalesBehavior_QuotationEffectFail");
        }
    }
    /// <summary>
    /// Writes the audit status and mirrors it into ViewState only when the write succeeds, so the
    /// display logic never shows a status that was not stored.
    /// </summary>
    private bool SetAuditStatus(string quotationKey, int status)
    {
        if (this.quotBl.SetAuditStatus(quotationKey, status))
        {
            this.AuditStatus = status;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same pattern as SetAuditStatus, for the quotation status.
    /// </summary>
    private bool SetStatus(string quotationKey, int status)
    {
        if (this.quotBl.SetStatus(quotationKey, status))
        {
            this.Status = status;
            return true;
        }
        return false;
    }


    #region 安全控制
    /// <summary>
    /// Editing needs the edit permission and a linked opportunity whose status equals
    /// CommonStatus.OPEN.
    /// </summary>
    private bool IsEnableEdit()
    {
        bool hasPowerToEdit = Authorization.Validate(this.UserInfo.USER_ID, ConstantEnum.UserControl.Sls_Behavior_Quotation, ConstantEnum.Operate.Edit);
        if (!hasPowerToEdit)
        {
            return false;
        }
        else if (this.ChanceStatus != (int)ConstantEnum.CommonStatus.OPEN)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Submission is blocked once the linked opportunity has failed or succeeded.
    /// </summary>
    private bool IsSubmitToAuditEnable()
    {
        if (ChanceStatus == (int)ConstantEnum.SRF_STATUS.FAILED || ChanceStatus == (int)ConstantEnum.SRF_STATUS.SUCCESS)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// The same rule decides whether the quotation can be made effective directly.
    /// </summary>
    private bool IsEffectEnable()
    {
        if (ChanceStatus == (int)ConstantEnum.SRF_STATUS.FAILED || ChanceStatus == (int)ConstantEnum.SRF_STATUS.SUCCESS)
        {
            return false;
        }
        return true;
    }
    #endregion

    /// <summary>
    /// The quotation status kept across postbacks; 0 when not yet set.
    /// </summary>
    private int Status
    {
        set
        {
            ViewState["Status"] = value;
        }
        get
        {
            if (ViewState["Status"] != null)
            {
                return Convert.ToInt32(ViewState["Status"]);
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// The audit status kept across postbacks; 0 when not yet set.
    /// </summary>
    private int AuditStatus
    {
        set
        {
            ViewState["AuditStatus"] = value;
        }
        get
        {
            if (ViewState["AuditStatus"] != null)
            {
                return Method.FixToInt(ViewState["AuditStatus"]);
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Binds the opportunity dropdown, first removing rows that are not NOTSTART unless they are
    /// the quotation's own linked opportunity. The passed table is changed in place. If no rows
    /// remain, the dropdown is hidden and txtOppor is shown instead, so a subject can be typed and
    /// DoSave creates the opportunity.
    /// </summary>
    private void ddlOpporBind(DataTable dataSource, string value)
    {
        #region 判断传入值跟机会的状态
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            int count = dataSource.Rows.Count;
            // The index moves on only when a row is kept, because removing a row shifts the next
            // one into position i. For rows A (NOTSTART), B (other) and C (other, linked to the
            // quotation), A and C remain.
            for (int i = 0; i < count;)
            {
                string key = dataSource.Rows[i]["SRF_KEY"].ToString();
                int state = int.Parse(dataSource.Rows[i]["SRF_STATUS"].ToString());
                if (state != (int)(ConstantEnum.SRF_STATUS.NOTSTART))
                {
                    if (quotation == null || string.IsNullOrEmpty(quotation.QUOT_REF_KEY))
                    {
                        dataSource.Rows.Remove(dataSource.Rows[i]);
                        count--;
                    }
                    else
                    {
                        if (key != quotation.QUOT_REF_KEY)
                        {
                            dataSource.Rows.Remove(dataSource.Rows[i]);
                            count--;
                        }
                        else
                        {
                            i++;
                            continue;
                        }
                    }

                }
                else
                {
                    i++;
                }
            }

        }
        #endregion

        // Only the rows left after filtering are bound; the value is then selected if it is among
        // them.
        if (dataSource != null && dataSource.Rows.Count > 0)
        {
            ddlOppor.DataSource = dataSource;
            ddlOppor.DataTextField = "SRF_SUBJECT";
            ddlOppor.DataValueField = "SRF_KEY";
            ddlOppor.DataBind();
            ddlOpporValue(value);
            ddlOppor.Visible = true;
            txtOppor.Visible = false;

        }
        else
        {
            ddlOppor.Items.Clear();
            ddlOppor.Visible = false;
            txtOppor.Visible = true;

        }
    }

    /// <summary>
    /// The status of the quotation's opportunity. ViewState is used when it holds a value;
    /// otherwise each read queries the list by CurrentQuotationNo, and the result is 0 when no row
    /// is found.
    /// </summary>
    private int ChanceStatus
    {
        get
        {
            int status = 0;
            if (ViewState["ChanceStatus"] != null)
            {
                status = Method.FixToInt(ViewState["ChanceStatus"]);
            }
            else
            {
                int count = 0;
                // Single quotes in the number are doubled so it stays inside the N'…' literal of
                // the where clause.
                string where = " AND Q.QUOT_NO=N'" + CurrentQuotationNo.Replace("'", "''") + "' ";
                DataTable dt = quotBl.GetList(1, where, "", ref count, UserInfo.EMP_EMP_NO);
                if (dt.Rows.Count != 0)
                {
                    status = Method.FixToInt(dt.Rows[0]["SRF_STATUS"].ToString());
                }
            }
            return status;
        }
        set
        {
            ViewState["ChanceStatus"] = value;
        }
    }
    /// <summary>
    /// "1" after a successful save on this page and "0" before; it guards DoSave and selects the
    /// saved layout in SetControlDisplay.
    /// </summary>
    private string HasSave
    {
        set
        {
            ViewState["hasSave"] = value;
        }
        get
        {
            if (ViewState["hasSave"] != null)
            {
                return ViewState["hasSave"].ToString();
            }
            return "0";
        }
    }
    /// <summary>
    /// "1" once the quotation has been submitted for approval from this page.
    /// </summary>
    private string HasCommit
    {
        set
        {
            ViewState["hasCommit"] = value;
        }
        get
        {
            if (ViewState["hasCommit"] != null)
            {
                return ViewState["hasCommit"].ToString();
            }
            return "0";
        }
    }

    /// <summary>
    /// The export button shows only when the user has export permission and the caller asks for it.
    /// </summary>
    private void ShowExportButton(bool visibleFg)
    {
        btnExportToExcel.Visible = this.ExportAuth;
        if (this.ExportAuth)
        {
            btnExportToExcel.Visible = visibleFg;


        }
    }

    /// <summary>
    /// The quotation number used by ChanceStatus's query, kept in ViewState; empty until a
    /// quotation is loaded or saved.
    /// </summary>
    private string CurrentQuotationNo
    {
        get
        {
            if (this.ViewState["CurrentQuotationNo"] != null)
            {
                return this.ViewState["CurrentQuotationNo"].ToString();
            }
            return "";
        }
        set
        {
            this.ViewState["CurrentQuotationNo"] = value;
        }
    }
    /// <summary>
    /// Selects the item with the given value. When nothing matches, the dropdown keeps its default
    /// selection.
    /// </summary>
    private void ddlOpporValue(string value)
    {
        foreach (ListItem li in ddlOppor.Items)
        {
            if (li.Value == value)
            {
                li.Selected = true;
            }
        }
    }

    /// <summary>
    /// 操作类型：0，查看；1，添加；2，编辑；3，只读
    /// </summary>
    private string OP
    {
        // Mode: 0 view, 1 add, 2 edit, 3 read-only. ViewState wins once it is set, as
        // btnCopy_Click does; otherwise the "op" query value is used.
        get { if (ViewState["OP"] != null) { return ViewState["OP"].ToString(); } else { return Request["op"].ToString(); } }
        set { ViewState["OP"] = value; }
    }
}
