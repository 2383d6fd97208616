/*
 * Creates or edits one customer consultation record. Page_Load picks the mode from the Action
 * query value and keeps it in ViewState, then fills the form: for ADD from an optional CustKey,
 * for EDIT from the record named by CCNNO. ProcessContacts fills the contact list and builds a
 * script table of phone and address per contact; OnPreRender emits it on every request, and the
 * changeOptions script copies values into the read-only boxes. Save and Process both check content
 * length and call SaveNewConsulation, which writes the consultation and a deal record through
 * SaveServiceRequest. When processing with a follow-up it also sends a reminder and an SMS. The
 * picker dialogs hand back their choices through the CUSTOMER and EmployeeExtend session keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common;

using Lorrolio.CRMS.BLL.CustomerServiceCenter;

using Employee = Lorrolio.CRMS.BLL.SystemSetting.Employee;

using Lorrolio.CRMS.Common.Resources;

using System.Text;
using Lorrolio.CRMS.BLL.SMSService;
using System.Drawing;
using Customer = Lorrolio.CRMS.BLL.Customer;
using CustContactman = Lorrolio.CRMS.BLL.CustContactman;

public partial class CustomerServiceCenter_Consultation_NewConsulatin : PageBase
{
    #region ==PageLoad==
    protected void Page_Load(object sender, EventArgs e)
    {
        // Expires of -1 marks the response as already expired, so the browser fetches the form
        // again instead of showing a cached copy with old values.
        Response.Expires = -1;
        if (!this.IsPostBack)
        {
            EditInfo1.Visible = false;
            this.txtServiceNo.Enabled = false;
            // A fresh service number is generated on first load. The box is disabled here, but the
            // ADD branch below turns it on again so the number can be typed over.
            this.txtServiceNo.Text = IDGenerator.GetID("7");
            this.Initialize();
            // The mode is kept in ViewState so postbacks remember it; SaveNewConsulation may later
            // switch it between ADD and EDIT.
            ViewState["Action"] = Request.QueryString["Action"];
            // Only a missing or empty Action becomes ADD. Any other value that is not ADD falls
            // into the else branch and is handled as an edit, which then needs CCNNO.
            if (string.IsNullOrEmpty(Convert.ToString(ViewState["Action"])) && !Convert.ToString(ViewState["Action"]).Equals("EDIT") && !Convert.ToString(ViewState["Action"]).Equals("ADD"))
            {
                ViewState["Action"] = "ADD";
            }

            if (Convert.ToString(ViewState["Action"]).Equals("ADD"))
            {
                // Clear runs before the optional prefill so the blank "-1" contact placeholder and
                // the default drop-down selections are in place first.
                this.Clear();
                this.imgSelect.Visible = true;
                this.txtServiceNo.Enabled = true;
                this.txtCustName.Enabled = false;
                // An optional CustKey in the query string prefills the customer name and its
                // contacts, so the user does not have to pick the customer again.
                if (Request.QueryString["CustKey"] != null)
                {
                    Customer custService = new Customer();
                    CustData custData = custService.SearchCustomerByKey(Request.QueryString["CustKey"].ToString());
                    if (custData != null && custData.Tables[0].Rows.Count > 0)
                    {
                        this.hfCustKey.Value = custData.CustKey;
                        this.txtCustName.Text = custData.CusNmLine;
                        this.ProcessContacts(Request.QueryString["CustKey"].ToString(), custData.CusAddrLine1);
                    }
                }
            }
            else
            {
                this.txtServiceNo.Enabled = false;
                this.imgSelect.Visible = false;
                // Edit mode needs a CCNNO value. Without one the page writes an error text and
                // ends the response, so nothing else renders.
                if (!string.IsNullOrEmpty(Request.QueryString["CCNNO"]))
                {
                    this.EditInfo1.Visible = true;
                    ViewState["CCNNO"] = Request.QueryString["CCNNO"].ToString();
                    this.LoadSavedConsu(Request.QueryString["CCNNO"].ToString());
                    // The mode is forced to EDIT here even when the query string held some other
                    // non-ADD value.
                    ViewState["Action"] = "EDIT";
                    this.DataBindEdit();
                }
                else
                {
                    Response.Write("参数指定有误!");
                    Response.End();
                }
                this.imgSelect.Visible = false;
                this.txtCustName.Enabled = false;
            }
        }
        // The change script is rebuilt on every request, including postbacks, because startup
        // scripts are not kept from one response to the next.
        this.lblMsg.Text = string.Empty;
        this.RegisterSelectChangeEvent();
    }

    /// <summary>
    /// Gives EditInfo1 the table name, the key column and its value, and the create and maintenance
    /// column names of this consultation row.
    /// </summary>
    private void DataBindEdit()
    {
        this.EditInfo1.CreateBy = "CCN_CREATE_BY";
        this.EditInfo1.CreateDate = "CCN_CREATE_DT";
        this.EditInfo1.EditBy = "CCN_LST_MAINT_BY";
        this.EditInfo1.EditDate = "CCN_LST_MAINT_DT";
        this.EditInfo1.TableName = "CUST_CONSULTATION";
        this.EditInfo1.NoField = "CCN_CONS_NO";
        this.EditInfo1.RowType = RowType.Edit;
        this.EditInfo1.NoFieldValue = Request.QueryString["CCNNO"].ToString();
    }

    /// <summary>
    /// The contact table script lives in ViewState and is emitted here, late in the page cycle.
    /// Event handlers that rebuild the contacts run before PreRender, so the newest table is the
    /// one sent, and postbacks that do not rebuild it still resend the stored one.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        if (this.ViewState["ContactInfoArray"] != null)
        {
            this.RegisterContactInfoArray(ViewState["ContactInfoArray"].ToString());
        }
    }

    #endregion

    #region 加载咨询信息
    /// <summary>
    /// 加载咨询数据
    /// </summary>
    /// <param name="ccnKey">咨询键值</param>
    protected void LoadSavedConsu(string ccnKey)
    {
        // An empty key resets the form instead of loading anything.
        if (string.IsNullOrEmpty(ccnKey))
        {
            this.Clear();
            return;
        }
        Employee employeeBll = new Employee();
        string areaName = null;
        string deptNm = null;
        EmployeeData employee = new EmployeeData();
        CustConsultationData consultation;
        CustConsultation custCon = new CustConsultation();

        consultation = custCon.GetModel(ccnKey);
        // When no row comes back the method returns early, so the form keeps what was there,
        // including the service number generated on load.
        if (consultation.Tables["CUST_CONSULTATION"].Rows.Count <= 0)
        {
            return;
        }
        this.txtServiceNo.Text = consultation.CcnConsNo;
        this.hfCustKey.Value = consultation.CcnCustKey.ToString();
        // The contact list is rebuilt for the saved customer before the saved contact is looked up
        // in it.
        this.ddlContact.Items.Clear();
        Lorrolio.CRMS.BLL.Customer customer = new Lorrolio.CRMS.BLL.Customer();
        Lorrolio.CRMS.Entities.CustomerData.CustData dtCust = customer.SearchCustomerByKey(consultation.CcnCustKey);
        if (dtCust.Tables["CUST"].Rows.Count > 0)
        {
            dtCust.Index = 0;
            this.ProcessContacts(consultation.CcnCustKey, dtCust.CusAddrLine1);
        }
        // The saved contact is selected only if it is still among the customer's contacts. The
        // current selection is cleared first, because a DropDownList with two selected items
        // throws when it renders.
        ListItem contactManItem = ddlContact.Items.FindByValue(consultation.CcnCcmKey);
        CustContactmanData dtContact;
        if (contactManItem != null)
        {
            if (ddlContact.SelectedItem != null)
                ddlContact.SelectedItem.Selected = false;

            contactManItem.Selected = true;

            CustContactman ccManDbase = new CustContactman();
            dtContact = ccManDbase.GetModel(consultation.CcnCcmKey);
            // This overwrites the first contact's phone, which ProcessContacts wrote, with the
            // phone of the saved contact.
            if (dtContact.Tables[0].Rows.Count > 0)
                this.txtContactTel.Text = dtContact.CcmTel;
        }
        if (dtCust.Tables["CUST"].Rows.Count > 0)
        {
            this.txtCustName.Text = dtCust.CusNmLine;
            // The address comes from the customer record. It is the same value ProcessContacts put
            // in every contact's script entry.
            this.txtContactAddress.Text = dtCust.CusAddrLine1;
        }

        ListItem questinoTypeItem = this.ddlQuestinoType.Items.FindByValue(consultation.CcnConsTypeCd.ToString());
        if (questinoTypeItem != null)
        {
            // Setting SelectedIndex to -1 clears the selection before the saved item is marked,
            // again so that two items are never selected.
            this.ddlQuestinoType.SelectedIndex = -1;
            questinoTypeItem.Selected = true;
        }
        // The urgency box falls back to its first item when the saved code is not in the list.
        this.ddlUrgencyLevel.SelectedIndex = 0;
        ListItem urgencyLevelItem = this.ddlUrgencyLevel.Items.FindByValue(consultation.CcnEmerCd.ToString());
        if (urgencyLevelItem != null)
        {
            this.ddlUrgencyLevel.SelectedIndex = -1;
            urgencyLevelItem.Selected = true;
        }

        // The content is stored HTML-encoded, as SaveNewConsulation writes it, so it is decoded
        // for editing.
        this.txtContent.Text = Server.HtmlDecode(consultation.CcnConsContent);

        this.radNoRequest.Checked = !consultation.CcnAnswerFg;
        this.radRequest.Checked = consultation.CcnAnswerFg;

        // With a follow-up request the result box stays empty and the assigned employee is shown.
        // Without one, the result is read from the deal record of object type "1", the same type
        // SaveServiceRequest writes.
        if (consultation.CcnAnswerFg)
        {
            this.txtProcessResult.Text = string.Empty;

            employee = employeeBll.GetEmployeeById(consultation.CcnAnswerEmpNo, out areaName, out deptNm);
            this.txtTo.Text = employee.EmpName;
            this.hfToEmployee.Value = consultation.CcnAnswerEmpNo;
        }
        else
        {
            CustDealService custDeal = new CustDealService();
            CustDealServiceData deal = custDeal.GetModel("1", consultation.CcnConsNo);
            if (deal.Tables[0].Rows.Count > 0)
                this.txtProcessResult.Text = Server.HtmlDecode(deal.CdsDealContent);
            this.txtTo.Text = string.Empty;
            this.hfToEmployee.Value = string.Empty;
        }


    }

    #endregion

    #region 控件操作
    protected void Initialize()
    {
        // Without write permission on consultations the page still loads, but Save, Process,
        // Answer and Visit are disabled.
        if (!Lorrolio.CRMS.Common.Authorization.Validate(this.UserInfo.UserID, Function.CustomerConsultation, Lorrolio.CRMS.Common.Operate.Write))
        {
            this.DisplayClientMessage("SYSTEM_PERMISSION_HAVENOT");
            this.btnSave.Enabled = false;
            this.btnProcess.Enabled = false;
            this.btnAnswer.Enabled = false;
            this.btnVisit.Enabled = false;
        }
        else
        {
            this.btnSave.Enabled = true;
            this.btnProcess.Enabled = true;
            this.btnAnswer.Enabled = true;
            this.btnVisit.Enabled = true;
        }
        // These boxes cannot be typed into. They change only through the contact script and the
        // server code.
        this.txtContactAddress.Attributes["readonly"] = "readonly";
        this.txtContactTel.Attributes["readonly"] = "readonly;";
        this.txtCustName.Attributes["readonly"] = "readonly;";

        // Each dialog returns its choice through the session: the customer under CUSTOMER and the
        // employee under EmployeeExtend. The click handlers below read them.
        PageBase.ShowModalDialog(this.imgSelect, "CUST_SERCHE_CUST", "CustomerResource/CustomerManage/CustomerGeneral.aspx?SearchType=search", 800, 600, true);
        PageBase.ShowModalDialog(this.imgSelectEmployee, "选择接受任务员工", "SystemSetting/EmployeeSelect.aspx?Sales=Service", 800, 600, true);

        UIHelper.BindCodesToDdl(this.ddlQuestinoType, "CCN_CONS_TYPE_CD", false);
        UIHelper.BindCodesToDdl(this.ddlUrgencyLevel, "CCN_EMER_CD", false);
    }

    /// <summary>
    /// 注册列表值改变触发事件
    /// </summary>
    private void RegisterSelectChangeEvent()
    {
        StringBuilder strScript = new StringBuilder();
        // changeOptions looks up the selected contact key in contactInfo and writes entry [0] to
        // the phone box and entry [1] to the address box. contactInfo is the object built by
        // ProcessContacts.
        strScript.Append("<script language='JavaScript'> function changeOptions(ctl){if(ctl.selectedIndex < 0)  return false; var theValue = ctl.options[ctl.selectedIndex].value;");
        strScript.AppendFormat("document.getElementById('{0}').value = ", this.txtContactTel.ClientID);
        strScript.Append("contactInfo[theValue][0]; ");
        strScript.AppendFormat("document.getElementById('{0}').value = ", this.txtContactAddress.ClientID);
        strScript.Append("contactInfo[theValue][1]; } </script>");
        this.ddlContact.Attributes["onchange"] = "changeOptions(this)";

        // The registration key stops the script from being added twice within one request.
        if (!Page.ClientScript.IsStartupScriptRegistered("ChangeOptions"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "ChangeOptions", strScript.ToString());
        }
    }
    #endregion

    #region 按钮操作

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The limit applies to the encoded text, because that is what gets stored. For example,
        // 490 characters with three '<' encode to 499 and pass; with four '<' they encode to 502
        // and are rejected.
        if (Server.HtmlEncode(this.txtContent.Text).Length > 500)
        {
            this.DisplayClientMessage("咨询内容过长");
            return;
        }

        if (Server.HtmlEncode(this.txtProcessResult.Text).Length > 500)
        {
            DisplayClientMessage("处理结果内容过长");
            return;
        }
        // A plain save does not process the consultation; the status becomes NeedProcess.
        this.SaveNewConsulation(false);
    }

    protected void SaveNewConsulation(bool isProcess)
    {
        // The mode is read before saving, because the update branch rewrites ViewState["Action"],
        // while the messages below must follow the mode the save started in.
        string actionType = ViewState["Action"].ToString();
        IsChangedAnything = true;
        // Without a follow-up, a process result is required only when processing. With a
        // follow-up, an assigned employee is always required.
        if (this.radNoRequest.Checked)
        {
            if (isProcess && string.IsNullOrEmpty(txtProcessResult.Text.Trim()))
            {
                this.DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_SR_INPUT_RESULT"));
                return;
            }
        }
        else
        {
            if (hfToEmployee.Value.Equals(string.Empty))
            {
                this.DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_SR_INPUT_EMPLOYEE"));
                return;
            }
        }
        // "-1" is the blank placeholder that Clear inserts, so choosing it counts as no contact.
        if (ddlContact.SelectedIndex < 0 || ddlContact.SelectedValue == "-1")
        {
            this.DisplayClientMessage("请选择联系人!");
            return;
        }


        CustConsultationData consultation = new CustConsultationData();
        CustConsultation custCon = new CustConsultation();
        //保存
        string ccnKey = this.txtServiceNo.Text;
        // The duplicate-number check runs only in ADD mode, since an edited record already has its
        // number.
        if (custCon.Exists(ccnKey) && this.ViewState["Action"].Equals("ADD"))
        {
            this.DisplayClientMessage("服务咨询编号已存在,请重新输入.");
            return;
        }
        consultation.NewRow();
        consultation.Index = 0;
        consultation.CcnConsNo = ccnKey;
        consultation.CcnCustKey = this.hfCustKey.Value;
        // The check above already guarantees SelectedIndex is at least 0, so this always takes
        // SelectedValue.
        consultation.CcnCcmKey = this.ddlContact.SelectedIndex >= 0 ? this.ddlContact.SelectedValue : "";
        consultation.CcnConsTypeCd = Convert.ToInt16(this.ddlQuestinoType.SelectedValue);
        consultation.CcnEmerCd = Convert.ToInt16(this.ddlUrgencyLevel.SelectedValue);
        consultation.CcnConsContent = Server.HtmlEncode(this.txtContent.Text);
        consultation.CcnAnswerFg = this.radRequest.Checked ? true : false;
        // Status matrix: process with follow-up gives Process and an assignee, process without
        // follow-up gives Solved with no assignee, and a plain save gives NeedProcess, keeping the
        // assignee only when a follow-up is requested.
        if (isProcess)
        {
            if (consultation.CcnAnswerFg)
            {
                consultation.CcnStatusCd = Convert.ToInt16(ServiceState.Process);
                if (hfToEmployee.Value.Equals(string.Empty))
                {
                    this.DisplayClientMessage(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_CONSU_SERVERICE_USER"));
                    return;
                }
                consultation.CcnAnswerEmpNo = hfToEmployee.Value;

            }
            else
            {
                consultation.CcnAnswerEmpNo = string.Empty;
                consultation.CcnStatusCd = Convert.ToInt16(ServiceState.Solved);
                // The box gets a new number here, but the record keeps ccnKey, which was read
                // earlier.
                txtServiceNo.Text = IDGenerator.GetID("7");
            }
        }
        else
        {
            consultation.CcnStatusCd = Convert.ToInt16(ServiceState.NeedProcess);
            if (consultation.CcnAnswerFg)
            {
                consultation.CcnAnswerEmpNo = hfToEmployee.Value;
            }
            else
                consultation.CcnAnswerEmpNo = string.Empty;
        }

        // A new record gets creation stamps and an update gets maintenance stamps. With no
        // logged-in employee, GetCurrentAgent supplies "1".
        if (this.ViewState["Action"].ToString().Equals("ADD"))
        {
            consultation.CcnCreateBy = GetCurrentAgent();
            consultation.CcnCreateDt = System.DateTime.Now;
        }
        else
        {
            consultation.CcnLstMaintBy = GetCurrentAgent();
            consultation.CcnLstMaintDt = System.DateTime.Now;
        }
        consultation.CcnVisitedFg = false;

        string savedMessage;
        string sendResult;
        try
        {
            // An insert uses the number from the box. An update is keyed by the CCNNO kept in
            // ViewState, not by the box. Both then add a deal record.
            if (this.ViewState["Action"].Equals("ADD"))
            {
                // 添加
                custCon.Add(consultation, this.UserInfo.EmployeeID);
                this.SaveServiceRequest(consultation.CcnConsNo, isProcess);
                lblMsg.ForeColor = Color.Blue;
            }
            else
            {
                // 更新
                custCon.Update(this.ViewState["CCNNO"].ToString(), consultation.CcnCustKey.ToString(), consultation.CcnCcmKey, consultation.CcnStatusCd, consultation.CcnConsTypeCd, consultation.CcnEmerCd,
                    consultation.CcnConsContent, consultation.CcnAnswerFg, consultation.CcnAnswerEmpNo,
                    consultation.CcnLstMaintBy, consultation.CcnLstMaintDt);
                this.SaveServiceRequest(ViewState["CCNNO"].ToString(), isProcess);
                // After processing, the mode becomes ADD so the Clear at the end resets the form
                // for a new entry. A plain save stays in EDIT.
                if (isProcess)
                    this.ViewState["Action"] = "ADD";
                else
                    this.ViewState["Action"] = "EDIT";
            }

            sendResult = "";
            if (isProcess)
            {
                savedMessage = "处理客户咨询成功,";
                if (consultation.CcnAnswerFg)
                {
                    SysRemind remind = new SysRemind();
                    string remindMssage = "服务编号为:" + this.txtServiceNo.Text + " 客户咨询需要你去处理";

                    // The reminder text and link use txtServiceNo before the next line replaces it
                    // with a new number, so this order must be kept.
                    remind.GenerateRemindMessage(RemindMessageType.TextPopUp, System.DateTime.Now.Date, hfToEmployee.Value, this.txtServiceNo.Text.Trim() + "&Type=1", remindMssage, this.hfCustKey.Value);

                    this.txtServiceNo.Text = IDGenerator.GetID("7");


                    SMSServiceBLL bulletion = new SMSServiceBLL();
                    // The SMS result string is appended to the confirmation message shown below.
                    sendResult = bulletion.ConsultationSend(consultation, this.UserInfo.EmployeeID);
                }
            }
            else
            {
                this.txtServiceNo.Text = IDGenerator.GetID("7");
                savedMessage = "保存客户咨询成功,";
            }

            Customer cust = new Customer();
            // The customer's active date is updated after any save that reached this point.
            cust.UpdateCustActiveDate(consultation.CcnCustKey, System.DateTime.Now);

            // In ADD mode the confirm dialog keeps the window open on OK and closes it on Cancel.
            // In edit mode the page instead shows an alert, sets returnValue to 1 and closes.
            StringBuilder sb = new StringBuilder("<script> if(confirm('" + savedMessage + "是否继续?" + sendResult + "')){}else window.close();</script>");
            if (actionType.Equals("ADD"))
            {
                if (!Page.ClientScript.IsStartupScriptRegistered("ConfirmContinueKey"))
                {
                    Page.ClientScript.RegisterStartupScript(typeof(string), "ConfirmContinueKey", sb.ToString());
                }
            }
            else
            {
                if (!Page.ClientScript.IsStartupScriptRegistered("ConfirmContinueKey"))
                {
                    Page.ClientScript.RegisterStartupScript(typeof(string), "ConfirmContinueKey", string.Format("<script>alert('{0},{1}');window.returnValue=1;window.close();</script>", this.GetMessageByKey("COMMON_MESSAGE_UPDATE"), sendResult));
                }
            }

        }
        catch (Exception)
        {
            // Any exception raised inside the try selects a failure message by the starting mode.
            // The return skips Clear, so the user's input stays on the form.
            string messagekey = string.Empty;
            if (actionType.Equals("ADD"))
            {
                messagekey = GetMessageByKey("COMMON_MESSAGE_NEW_FAILED");
            }
            else
            {
                messagekey = GetMessageByKey("COMMON_MESSAGE_UPDATE_FAILED");
            }
            if (!Page.ClientScript.IsStartupScriptRegistered("ErrorMsgKey"))
            {
                Page.ClientScript.RegisterStartupScript(typeof(string), "ErrorMsgKey", "<script>alert('" + messagekey + "');</script>");

            }
            return;
        }
        // Clear runs for new records and for processed edits, because both leave the mode at ADD.
        if (this.ViewState["Action"].Equals("ADD"))
        {
            this.Clear();
        }
        IsChangedAnything = true;
    }

    /// <summary>
    /// 保存后续处理服务请求
    /// </summary>
    /// <param name="serviceNO">service no</param>
    protected void SaveServiceRequest(string serviceNO, bool isProcess)
    {
        CustDealServiceData deal = new CustDealServiceData();
        deal.NewRow();
        deal.Index = 0;
        deal.CdsCustKey = this.hfCustKey.Value;
        // Object type 1 marks the deal as belonging to a consultation. LoadSavedConsu reads it
        // back with "1".
        deal.CdsObjectTypeCd = (short)1;
        deal.CdsObjectNo = serviceNO;
        deal.CdsTitle = "咨询编号：" + serviceNO;
        deal.CdsDealContent = this.radRequest.Checked ? "" : Server.HtmlEncode(this.txtProcessResult.Text);//如果需要后服务，则处理结果由后续处理人添加，未需要则来自处理结果
        deal.CdsDealDt = System.DateTime.Now;
        // With a follow-up the deal belongs to the assignee and is not done. Otherwise it belongs
        // to the current employee and is done, but only when processing: a plain save forces the
        // flag to false.
        if (this.radRequest.Checked)
        {
            deal.CdsDealEmpNo = this.hfToEmployee.Value;
            deal.CdsDealFg = false;
        }
        else
        {
            deal.CdsDealEmpNo = this.UserInfo.EmployeeID;
            deal.CdsDealFg = true;
        }

        if (!isProcess)
        {
            deal.CdsDealFg = false;
        }
        deal.CdsExecuteFg = false;
        if (this.ViewState["Action"].ToString() == "ADD")
        {
            deal.CdsCreateBy = GetCurrentAgent();
            deal.CdsCreateDt = System.DateTime.Now;
        }
        else
        {
            deal.CdsLstMaintBy = GetCurrentAgent();
            deal.CdsLstMaintDt = System.DateTime.Now;
        }
        deal.CdsRemark = "";
        deal.CdsDefault = "";
        CustDealService custDeal = new CustDealService();
        // The deal record is always added, even for an edit, so each save adds one more deal row
        // for the consultation.
        custDeal.Add(deal);
    }

    protected string GetCurrentAgent()
    {
        // "1" is the fallback agent when there is no user or the employee ID is empty.
        if (this.UserInfo == null || string.IsNullOrEmpty(this.UserInfo.EmployeeID))
            return "1";
        else
            return this.UserInfo.EmployeeID;
    }

    protected void ProcessConsulation()
    { }

    /// <summary>
    /// 添加处理后续服务
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnProcess_Click(object sender, EventArgs e)
    {
        if (Server.HtmlEncode(this.txtContent.Text).Length > 500)
        {
            this.DisplayClientMessage("咨询内容过长");
            return;
        }

        if (Server.HtmlEncode(this.txtProcessResult.Text).Length > 500)
        {
            this.DisplayClientMessage("处理结果内容过长");
            return;
        }
        this.SaveNewConsulation(true);
    }
    #endregion

    #region fill contacts
    protected void btnFillContact_Click(object sender, EventArgs e)
    {
        string key = hfCustKey.Value;
        if (!string.IsNullOrEmpty(key))
        {
        }
    }
    #endregion

    #region binding controls

    protected void BindContacts(string custKey)
    {
        CustContactman ccManDbase = new CustContactman();
        DataSet ds = ccManDbase.GetByCustKey(custKey);

        this.ddlContact.DataSource = ds.Tables[0];
        ddlContact.DataTextField = "CCM_NAME";
        ddlContact.DataValueField = "CCM_KEY";
        ddlContact.DataBind();
        if (ds.Tables[0].Rows.Count > 0)
        {
            try
            {
                // 联系电话
                this.txtContactTel.Text = Convert.ToString(ds.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_TEL"]);
            }
            catch
            {
                this.txtContactTel.Text = string.Empty;
            }

            try
            {
                // 联系地址
                this.txtContactAddress.Text = Convert.ToString(ds.Tables["CUST_CONTACTMAN"].Rows[0]["CCM_HOMEPAGE"]);
            }
            catch
            {
                this.txtContactAddress.Text = string.Empty;
            }

        }
        this.ViewState["Contacts"] = ds;
    }

    protected void ddlContact_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    protected void Clear()
    {
        this.hfCustKey.Value = string.Empty;
        // 客户名称
        this.txtCustName.Text = string.Empty;
        // 联系人
        this.ddlContact.Items.Clear();
        // 联系人电话
        this.txtContactTel.Text = string.Empty;
        // 联系人地址
        this.txtContactAddress.Text = string.Empty;
        // 咨询类型
        this.ddlQuestinoType.SelectedIndex = 0;
        // 紧急程度
        this.ddlUrgencyLevel.SelectedIndex = 0;
        // 咨询内容
        this.txtContent.Text = string.Empty;

        this.radNoRequest.Checked = true;
        this.radRequest.Checked = false;
        this.txtProcessResult.Text = string.Empty;

        this.ViewState.Remove("ContactInfoArray");
        this.ddlContact.Items.Clear();
        // The blank "-1" item leaves no real contact selected until the user picks one;
        // SaveNewConsulation rejects it.
        this.ddlContact.Items.Insert(0, new ListItem(string.Empty, "-1"));

        this.txtTo.Text = string.Empty;
        this.hfToEmployee.Value = string.Empty;
    }


    protected void imgSelect_Click(object sender, ImageClickEventArgs e)
    {
        Lorrolio.CRMS.Entities.CustomerData.CustomerDO custDo = null;
        // The customer dialog leaves its choice in Session["CUSTOMER"]. The key is cleared
        // afterwards whether or not a customer was found, so an old choice is not used again.
        if (Session["CUSTOMER"] != null)
        {
            custDo = (Lorrolio.CRMS.Entities.CustomerData.CustomerDO)Session["CUSTOMER"];
        }
        if (custDo != null)
        {
            this.hfCustKey.Value = custDo.Custkey;
            this.txtCustName.Text = custDo.CustName.Equals(string.Empty) ? "" : custDo.CustName;
            this.txtContactAddress.Text = custDo.CustAddress.Equals(string.Empty) ? "" : custDo.CustAddress;

            ProcessContacts(custDo.Custkey, custDo.CustAddress);
        }
        Session["CUSTOMER"] = null;
    }

    /// <summary>
    /// Binds the contact list and builds the contactInfo script object, keyed by contact key,
    /// holding phone and address. The customer address is the same for every entry. For example,
    /// contacts K1 with phone 123 and K2 with phone 456 at address A give
    /// {'K1':['123','A'],'K2':['456','A']}.
    /// </summary>
    protected void ProcessContacts(string custKey, string address)
    {
        CustContactman custController = new CustContactman();
        DataSet dsContactMan = custController.GetTranslateListByCustKey(custKey);
        ddlContact.DataTextField = "CCM_NAME";
        ddlContact.DataValueField = "CCM_KEY";
        ddlContact.DataSource = dsContactMan.Tables[0].DefaultView;
        ddlContact.DataBind();

        /* Contact Key */
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='JavaScript'> var contactInfo ={ ");

        foreach (DataRow dr in dsContactMan.Tables[0].Rows)
        {
            sb.AppendFormat("'{0}':['{1}','{2}'],", EncodeJsString(dr["CCM_KEY"].ToString()), EncodeJsString(dr["CCM_TEL"].ToString()), EncodeJsString(address));
        }

        if (dsContactMan.Tables[0].Rows.Count > 0)
        {
            // Removes the trailing comma after the last entry. With no rows the object stays
            // empty, and the phone box keeps its old value.
            sb.Remove(sb.Length - 1, 1);
            // The first contact is selected after binding, so its phone is shown at once.
            this.txtContactTel.Text = dsContactMan.Tables[0].Rows[0]["CCM_TEL"].ToString();
        }
        sb.Append("};</script>");

        ViewState["ContactInfoArray"] = sb.ToString();
    }

    private static string EncodeJsString(string value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                sb.AppendFormat("\\u{0:x4}", (int)c);
            else
                sb.Append(c);
        }
        return sb.ToString();
    }

    protected void RegisterContactInfoArray(string strArray)
    {
        // The key allows one contact script per response.
        if (!Page.ClientScript.IsStartupScriptRegistered("ContactInfoArray"))
        {
            Page.ClientScript.RegisterStartupScript(typeof(string), "ContactInfoArray", strArray);
        }
    }

    #endregion

    #region ==Property==
    public bool IsChangedAnything
    {
        get
        {
            // The flag lives in ViewState under HasChanged and reads false until it is first set;
            // SaveNewConsulation sets it to true.
            return ViewState["HasChanged"] != null ? Convert.ToBoolean(ViewState["HasChanged"]) : false;
        }
        set
        {
            ViewState["HasChanged"] = value;

        }
    }
    protected void imgSelectEmployee_Click(object sender, ImageClickEventArgs e)
    {
        // When the dialog returns nothing, the previous assignee is kept. A chosen employee is
        // read once and then removed from the session.
        if (this.Session["EmployeeExtend"] != null)
        {
            Lorrolio.CRMS.Common.EmployeeExtend empdata = this.Session["EmployeeExtend"] as Lorrolio.CRMS.Common.EmployeeExtend;
            this.hfToEmployee.Value = empdata.EmployeeId;
            this.txtTo.Text = empdata.Name;
            this.Session.Remove("EmployeeExtend");
        }
    }
    #endregion
}
