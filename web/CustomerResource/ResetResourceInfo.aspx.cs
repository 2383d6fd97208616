/*
 * Lets a user reassign the customers in a session-supplied table to one chosen employee, either as
 * an allocation or, when the query string has op=2, as a move. On the first load, Page_Load sets
 * up the labels, permissions and employee picker for the mode, then binds the grid once from
 * Session["SelectCustDT"]. btnOk_Click walks the grid rows and checks that each customer still
 * exists. It then changes the owner through CustBLL.UpdateEscOwer and logs the change. For each
 * row whose owner actually changed, it reminds the new employee and sends template-based mail and
 * SMS to the employee and to the customer's contact. The request ends with a redirect to the move
 * list or the allocation list, chosen by op.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerResource;
using Lorrolio.CRMS.Entities.SystemSetting;

public partial class CustomerResource_ResetResourceInfo : PageBase
{
    private CustBLL custbll = new CustBLL();
    private CustOwnerBL cob = new CustOwnerBL();
    /// <summary>
    /// Holds the chunks built by getSMScontent; because it is an instance field, repeated calls on
    /// the same page instance append to the same list.
    /// </summary>
    private ArrayList arrayVal = new ArrayList();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; postbacks rely on the controls keeping their
        // state.
        if (!IsPostBack)
        {
            // Read-only so the name is filled only by the employee dialog wired below, which
            // writes hdnEmpNo and txtEmployeeName together.
            txtEmployeeName.Attributes["readOnly"] = "readOnly";
            AuthorizationReview(ConstantEnum.UserControl.ResourceAlloc);
            InitMuti();
            // With no query string, the mode handling, the permission check and the grid binding
            // are all skipped, so the grid stays empty.
            if (Request.QueryString.Count == 0)
            {
                return;
            }
            // op "2" selects move mode, where each row's relation comes from its existing owner
            // record, so the relation picker is hidden.
            if (Request["op"] != null && Request["op"] == "2")
            {
                lblRelation.Visible = false;
                ddlRelationType.Visible = false;
            }
            else
            {
                // In allocation mode, column 6 (the manager department header set in InitMuti) is
                // hidden, and column 5's header border is restyled.
                gvResourceAlloc.Columns[6].Visible = false;
                gvResourceAlloc.Columns[5].HeaderStyle.BorderColor = Color.FromName("#EAEAEA");
            }
            // The confirm button appears only for users with Edit rights on resource allocation.
            btnOk.Visible = Authorization.Validate(UserInfo.USER_ID, ConstantEnum.UserControl.ResourceAlloc, ConstantEnum.Operate.Edit);
            // The dialog's return value fills hdnEmpNo, which btnOk_Click reads as the target
            // employee, and txtEmployeeName, which is shown in the grid after an update.
            ShowModalDialogClientReturn(btnAllocTo, "COMMON_LABEL_EMP_SELECT", "SystemSetting/SelectEmployee_sub.aspx?SearchType=SINGLE", 863, 650, "hdnEmpNo|txtEmployeeName");
            BindGridView(1);
            btnclient.Attributes.Add("onclick", "Process()");
            // The processing tip shown here is cleared in btnOk_Click just before its redirect.
            lbl_tips.Text = GetMutillanguage("COMMON_processing");
        }
    }

    /// <summary>
    /// Fills the relation dropdown from the CER_REL_CD code list and localizes the headers of
    /// columns 2 to 6; these indexes must match the column order in the markup.
    /// </summary>
    private void InitMuti()
    {
        UIHelper.BindCodesToDdl(ddlRelationType, "CER_REL_CD", false);
        gvResourceAlloc.Columns[2].HeaderText = GetMutillanguage("CustomerResource_CustName");
        gvResourceAlloc.Columns[3].HeaderText = GetMutillanguage("CustomerResource_Contact");
        gvResourceAlloc.Columns[4].HeaderText = GetMutillanguage("CustomerResource_ContactTel");
        gvResourceAlloc.Columns[5].HeaderText = GetMutillanguage("CustomerResource_RelationMgr");
        gvResourceAlloc.Columns[6].HeaderText = GetMutillanguage("CustomerResource_RelationMgrDept");
    }

    /// <summary>
    /// Binds only what the session holds and then removes the key, so a later first-time load of
    /// the page shows an empty grid; the rows btnOk_Click walks come from this binding.
    /// </summary>
    private void BindGridView(int pageIndex)
    {
        if (Session["SelectCustDT"] != null)
        {
            DataTable selectedCustomers = Session["SelectCustDT"] as DataTable;
            if (selectedCustomers != null)
            {
                gvResourceAlloc.DataSource = selectedCustomers;
                gvResourceAlloc.DataBind();
            }
            Session.Remove("SelectCustDT");
        }
    }

    /// <summary>
    /// Each data row's customer-name link opens a view-only customer dialog keyed by the hidden
    /// lblCustKey text of that row.
    /// </summary>
    protected void gvResourceAlloc_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lbtnCustName = e.Row.FindControl("lbtnCustName") as LinkButton;
            Label lblCustKey = e.Row.FindControl("lblCustKey") as Label;
            ShowModalDialog2(lbtnCustName, "CustomerResource_CustomerInfo", "CustomerResource/EditCustInfo.aspx?op=view&custkey=" + lblCustKey.Text.Trim(), 928, 760, true);
        }
    }

    /// <summary>
    /// Processes the rows in grid order and stops early on a deleted customer or, in allocation
    /// mode, on an existing owner. Rows handled before the stop keep their changes.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        // Defaults to relation 1 when the dropdown is empty; the value is not reset per row, so in
        // move mode a row with no old owner record keeps the previous row's relation.
        int relationType = 1;
        int op = 0;
        string opText = Request.QueryString["op"];
        if (!string.IsNullOrEmpty(opText))
        {
            // A non-numeric op makes Convert.ToInt32 throw.
            op = Convert.ToInt32(opText);
        }
        if (!string.IsNullOrEmpty(ddlRelationType.Text.Trim()))
        {
            relationType = Convert.ToInt32(ddlRelationType.SelectedItem.Value);
        }
        // With no employee picked, nothing is updated and no redirect happens.
        if (!string.IsNullOrEmpty(hdnEmpNo.Value))
        {
            EmployeeBL empBll = new EmployeeBL();
            bool updated = false;
            foreach (GridViewRow row in gvResourceAlloc.Rows)
            {
                updated = false;
                Label lblCustKey = row.FindControl("lblCustKey") as Label;
                Label lblCustName = row.FindControl("lblCustname") as Label;
                // The first missing customer shows a message naming it and sends the browser back
                // to the list; the remaining rows are not processed.
                if (custbll.SearchCustByKey(lblCustKey.Text.Trim()) == null)
                {
                    DisplayClientMessage(string.Format(GetMutillanguageForScript("COMMON_Message_CustHasDelete2"), lblCustName.Text.Trim()));
                    if (op == 2)
                    {
                        ExecuteClientFunction("window.location.href= 'ResourceMoveList.aspx'");
                    }
                    else
                    {
                        ExecuteClientFunction("window.location.href= 'ResourceAllocList.aspx'");
                    }
                    return;
                }
                // lblEmpID holds the row's current owner, which is passed to UpdateEscOwer and
                // used for the same-owner check.
                Label lblEmpId = row.FindControl("lblEmpID") as Label;
                string oldEmpNo = lblEmpId.Text;
                if (op == 2)
                {
                    CustOwner oldOwner = cob.GetCustOwner(lblCustKey.Text.Trim(), oldEmpNo);
                    if (oldOwner != null)
                    {
                        relationType = oldOwner.CER_REL_CD;
                    }
                }
                CustOwner owner = new CustOwner();
                owner.CER_CUST_KEY = lblCustKey.Text;
                owner.CER_EMP_NO = hdnEmpNo.Value.Trim();
                owner.CER_REL_CD = relationType;
                // Compares the untrimmed hidden value with the row's owner; when they are equal,
                // no notifications are sent for that row.
                bool isSameOwner = hdnEmpNo.Value == oldEmpNo;
                if (op != 2)
                {
                    // If the target employee already has this ownership, the loop stops with a
                    // message and no redirect, leaving earlier rows updated.
                    if (cob.CheckExists(owner))
                    {
                        lblMsg.Text = string.Format(GetMutillanguage("CustomerResource_CustOwner_exist"), lblCustName.Text.Trim());
                        return;
                    }
                    if (custbll.UpdateEscOwer(lblCustKey.Text.Trim(), hdnEmpNo.Value.Trim(), UserInfo.EMP_EMP_NO, relationType, oldEmpNo, op))
                    {
                        updated = true;
                        // Prepends the new name to the manager cell and trims a trailing
                        // separator: "Li" becomes "Wang;Li", and an empty cell becomes "Wang;" and
                        // then "Wang".
                        row.Cells[5].Text = string.Concat(txtEmployeeName.Text.Trim(), ";", row.Cells[5].Text.Trim());
                        string cellText = row.Cells[5].Text;
                        char[] separators = new char[] { ';' };
                        row.Cells[5].Text = cellText.TrimEnd(separators);
                        LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ResourceAlloc, lblCustKey.Text.Trim(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Add);
                    }
                }
                else if (cob.CheckExists(lblCustKey.Text, oldEmpNo) && custbll.UpdateEscOwer(lblCustKey.Text.Trim(), hdnEmpNo.Value.Trim(), UserInfo.EMP_EMP_NO, relationType, oldEmpNo, op))
                {
                    updated = true;
                    LogHelper.WriteBusinessLog(ConstantEnum.LogClass.ResourceMove, lblCustKey.Text.Trim(), UserInfo.EMP_EMP_NO, ConstantEnum.LogEditType.Edit);
                }
                // updated is reset for each row, so only a row that changed owner and whose own
                // update succeeded is notified.
                if (!isSameOwner && updated)
                {
                    RemindCust(hdnEmpNo.Value.Trim(), lblCustKey.Text.Trim());
                    string mailBody = "";
                    string mailSubject = "";
                    string smsBody = "";
                    SendSMSBll smsBll = new SendSMSBll();
                    CompanyInfoBL companyBll = new CompanyInfoBL();
                    COMPANY_INFO company = companyBll.GetModel();
                    SetRemidBL remindBll = new SetRemidBL();
                    EMPLOYEE newEmp = empBll.GetModel(hdnEmpNo.Value.Trim());
                    EMPLOYEE oldEmp = empBll.GetModel(oldEmpNo);
                    Cust cust = custbll.SearchCustByKey(lblCustKey.Text.Trim());
                    // An empty catch swallows any failure in the employee notification, such as a
                    // null employee or customer, so the contact notification below is still
                    // attempted.
                    try
                    {
                        if (newEmp.EMP_EMAIL != "" && remindBll.GetRemindMail(ConstantEnum.MailRemind.ResourceAllocToEmployee))
                        {
                            // Type 0 loads the employee template; if no template is found,
                            // mailSubject and mailBody stay unchanged.
                            GetMailInfo(ref mailSubject, ref mailBody, 0);
                            mailBody = mailBody.Replace("[Employee Name]", newEmp.EMP_NAME);
                            mailBody = mailBody.Replace("[Customer Name]", cust.CUS_NM_LINE);
                            mailBody = mailBody.Replace("[Contact Name]", cust.ContactMan.CCM_NAME);
                            mailBody = mailBody.Replace("[Contact Tel]", cust.ContactMan.CCM_TEL);
                            mailBody = mailBody.Replace("[Contact Email]", cust.ContactMan.CCM_EMAIL);
                            mailBody = mailBody.Replace("[Creator]", UserInfo.EMP_NAME);
                            // ToLongDateString formats the date with the server's current culture.
                            mailBody = mailBody.Replace("[Send Date]", DateTime.Now.ToLongDateString());
                            mailBody = mailBody.Replace("[Company Name]", company.CP_NAME);
                            SetRemidMsgBL.SendMail(newEmp.EMP_EMAIL, mailSubject, mailBody, false);
                        }
                        if (newEmp.EMP_MOBILE_PHONE_NO != "" && remindBll.GetRemindSMS(ConstantEnum.MailRemind.ResourceAllocToEmployee))
                        {
                            GetSMSInfo(ref smsBody, 0);
                            smsBody = smsBody.Replace("[Customer Name]", cust.CUS_NM_LINE);
                            smsBody = smsBody.Replace("[Contact Name]", cust.ContactMan.CCM_NAME);
                            smsBody = smsBody.Replace("[Contact Tel]", cust.ContactMan.CCM_TEL);
                            SMSRecord empSms = new SMSRecord();
                            empSms.SMS_TO = newEmp.EMP_MOBILE_PHONE_NO;
                            empSms.SMS_CONTENT = smsBody;
                            empSms.SMS_CCM_KEY = "";
                            empSms.SMS_CUST_KEY = "";
                            empSms.SMS_CREATE_DATE = DateTime.Now;
                            empSms.SMS_SEND_DT = DateTime.Now;
                            empSms.SMS_CREATOR = "";
                            string empSmsResult = null;
                            smsBll.SendSMS(empSms, true, ref empSmsResult);
                        }
                    }
                    catch
                    {
                    }
                    // A separate try block, so a contact-side failure silently skips the rest of
                    // the contact mail and SMS without affecting the employee notification.
                    try
                    {
                        if (cust.ContactMan.CCM_EMAIL != "")
                        {
                            string acceptEmail = cust.ContactMan.CCM_ACCEPT_EMAIL;
                            // The accept flag is the second comma-separated field: "0,1" sends. A
                            // value with no comma throws, and the empty catch below then also
                            // skips the contact SMS.
                            if (acceptEmail.Split(',')[1] == "1" && remindBll.GetRemindMail(ConstantEnum.MailRemind.ResourceAllocToContact))
                            {
                                // 2052, 1033 and 1028 are the Windows locale IDs for Simplified
                                // Chinese, US English and Traditional Chinese, matching the _CN,
                                // _EN and _TW placeholders.
                                string relationCn = UIHelper.GetCodeDescrByID("CER_REL_CD", relationType.ToString(), 2052);
                                // Allocation uses template 1; move uses template 2, which also
                                // fills [Old Name] from the previous owner.
                                if (op != 2)
                                {
                                    // mailSubject and mailBody are reused from the employee mail,
                                    // so if no contact template is found, the employee text would
                                    // be sent to the contact.
                                    GetMailInfo(ref mailSubject, ref mailBody, 1);
                                    mailSubject = mailSubject.Replace("[RelationDescr_CN]", relationCn);
                                    mailBody = mailBody.Replace("[Contact Name]", cust.ContactMan.CCM_NAME);
                                    mailBody = mailBody.Replace("[Employee Name]", newEmp.EMP_NAME);
                                    mailBody = mailBody.Replace("[Employee Tel]", newEmp.EMP_PHONE_NO);
                                    mailBody = mailBody.Replace("[Employee Email]", newEmp.EMP_EMAIL);
                                }
                                else
                                {
                                    GetMailInfo(ref mailSubject, ref mailBody, 2);
                                    mailSubject = mailSubject.Replace("[RelationDescr_CN]", relationCn);
                                    mailBody = mailBody.Replace("[Contact Name]", cust.ContactMan.CCM_NAME);
                                    mailBody = mailBody.Replace("[Employee Name]", newEmp.EMP_NAME);
                                    mailBody = mailBody.Replace("[Employee Tel]", newEmp.EMP_PHONE_NO);
                                    mailBody = mailBody.Replace("[Employee Email]", newEmp.EMP_EMAIL);
                                    mailBody = mailBody.Replace("[Old Name]", oldEmp.EMP_NAME);
                                }
                                mailBody = mailBody.Replace("[RelationDescr_CN]", relationCn);
                                mailBody = mailBody.Replace("[RelationDescr_EN]", UIHelper.GetCodeDescrByID("CER_REL_CD", relationType.ToString(), 1033).ToLower());
                                mailBody = mailBody.Replace("[RelationDescr_TW]", UIHelper.GetCodeDescrByID("CER_REL_CD", relationType.ToString(), 1028));
                                mailBody = mailBody.Replace("[Send Date]", DateTime.Now.ToLongDateString());
                                mailBody = mailBody.Replace("[Company Name]", company.CP_NAME);
                                SetRemidMsgBL.SendMail(cust.ContactMan.CCM_EMAIL, mailSubject, mailBody, false);
                            }
                        }
                        if (cust.ContactMan.CCM_MOBILE_PHONE != "")
                        {
                            string acceptSms = cust.ContactMan.CCM_ACCEPT_SMS;
                            // The SMS acceptance flag follows the same second-field rule as the
                            // email flag.
                            if (acceptSms.Split(',')[1] == "1" && remindBll.GetRemindSMS(ConstantEnum.MailRemind.ResourceAllocToContact))
                            {
                                if (op != 2)
                                {
                                    GetSMSInfo(ref smsBody, 1);
                                    smsBody = smsBody.Replace("[Contact Name]", cust.ContactMan.CCM_NAME);
                                    smsBody = smsBody.Replace("[Employee Name]", newEmp.EMP_NAME);
                                    smsBody = smsBody.Replace("[Employee Tel]", newEmp.EMP_PHONE_NO);
                                    smsBody = smsBody.Replace("[RelationDescr_CN]", UIHelper.GetCodeDescrByID("CER_REL_CD", relationType.ToString(), 2052));
                                    smsBody = smsBody.Replace("[Company Name]", company.CP_NAME);
                                }
                                else
                                {
                                    GetSMSInfo(ref smsBody, 2);
                                    smsBody = smsBody.Replace("[Contact Name]", cust.ContactMan.CCM_NAME);
                                    smsBody = smsBody.Replace("[Employee Name]", newEmp.EMP_NAME);
                                    smsBody = smsBody.Replace("[Employee Tel]", newEmp.EMP_PHONE_NO);
                                    smsBody = smsBody.Replace("[RelationDescr_CN]", UIHelper.GetCodeDescrByID("CER_REL_CD", relationType.ToString(), 2052));
                                    smsBody = smsBody.Replace("[Old Name]", oldEmp.EMP_NAME);
                                    smsBody = smsBody.Replace("[Company Name]", company.CP_NAME);
                                }
                                // Only an SMS send failure is logged; failures in the other
                                // contact steps are swallowed without a log.
                                try
                                {
                                    SMSRecord contactSms = new SMSRecord();
                                    contactSms.SMS_TO = cust.ContactMan.CCM_MOBILE_PHONE;
                                    contactSms.SMS_CONTENT = smsBody;
                                    contactSms.SMS_CCM_KEY = cust.ContactMan.CCM_KEY;
                                    contactSms.SMS_CUST_KEY = cust.CUST_KEY;
                                    contactSms.SMS_CREATE_DATE = DateTime.Now;
                                    contactSms.SMS_SEND_DT = DateTime.Now;
                                    contactSms.SMS_CREATOR = "";
                                    string contactSmsResult = null;
                                    smsBll.SendSMS(contactSms, true, ref contactSmsResult);
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.WriteExceptionLog(ex);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Re-enables the client button and clears the tip before redirecting;
            // Response.Redirect ends the response, so nothing after it runs.
            btnclient.Enabled = true;
            lbl_tips.Text = "";
            if (op == 2)
            {
                Response.Redirect("ResourceMoveList.aspx");
                return;
            }
            Response.Redirect("ResourceAllocList.aspx");
        }
    }

    /// <summary>
    /// When the SMS split switch is "on", it splits recursively into 70-character pieces: 150
    /// characters give 70, 70 and 10. Otherwise the whole text is added as one item.
    /// </summary>
    public ArrayList getSMScontent(string val)
    {
        SMSSettingBL smsSettingBll = new SMSSettingBL();
        if (smsSettingBll.getSwitchSMScontent() == "on")
        {
            if (val.Length <= 70)
            {
                arrayVal.Add(val);
                return arrayVal;
            }
            arrayVal.Add(val.Substring(0, 70));
            string rest = val.Substring(70);
            return getSMScontent(rest);
        }
        arrayVal.Add(val);
        return arrayVal;
    }

    /// <summary>
    /// Maps type 0, 1 and any other value to the employee, contact-allocation and contact-move
    /// templates; when no template is found, subject and body keep the caller's values.
    /// </summary>
    private void GetMailInfo(ref string subject, ref string body, int type)
    {
        SetRemidMsgBL msgBll = new SetRemidMsgBL();
        SetRemidMsg msg;
        if (type == 0)
        {
            msg = msgBll.GetMsgModel(ConstantEnum.MailTemplateLanguage.ResourceAllocToEmployee);
        }
        else if (type == 1)
        {
            msg = msgBll.GetMsgModel(ConstantEnum.MailTemplateLanguage.ResourceAllocToContact);
        }
        else
        {
            msg = msgBll.GetMsgModel(ConstantEnum.MailTemplateLanguage.ResourceMoveToContact);
        }
        if (msg != null)
        {
            subject = msg.SS_Mail_SubjectTemplet;
            body = msg.SS_Mail_BodyTemplet;
        }
    }

    /// <summary>
    /// Uses the same type mapping as GetMailInfo, but takes the SMS template; with no template,
    /// body is left unchanged.
    /// </summary>
    private void GetSMSInfo(ref string body, int type)
    {
        SetRemidMsgBL msgBll = new SetRemidMsgBL();
        SetRemidMsg msg;
        if (type == 0)
        {
            msg = msgBll.GetMsgModel(ConstantEnum.MailTemplateLanguage.ResourceAllocToEmployee);
        }
        else if (type == 1)
        {
            msg = msgBll.GetMsgModel(ConstantEnum.MailTemplateLanguage.ResourceAllocToContact);
        }
        else
        {
            msg = msgBll.GetMsgModel(ConstantEnum.MailTemplateLanguage.ResourceMoveToContact);
        }
        if (msg != null)
        {
            body = msg.SS_SMS_Templet;
        }
    }

    /// <summary>
    /// Hands the new owner and customer key to AwokeBL to create the reminder for that customer
    /// resource.
    /// </summary>
    private void RemindCust(string EMP, string custkey)
    {
        AwokeBL awokeBll = new AwokeBL();
        awokeBll.RemindCustomerResource(EMP, custkey);
    }

    /// <summary>
    /// Returns to the list matching the mode: op 2 goes to the move list, anything else to the
    /// allocation list.
    /// </summary>
    protected void btnReturn_Click(object sender, EventArgs e)
    {
        string opText = Request.QueryString["op"];
        int op = 0;
        if (!string.IsNullOrEmpty(opText))
        {
            op = Convert.ToInt32(opText);
        }
        if (op == 2)
        {
            Response.Redirect("ResourceMoveList.aspx");
            return;
        }
        Response.Redirect("ResourceAllocList.aspx");
    }

    /// <summary>
    /// Clicking a customer name on the server side returns to the same mode-specific list as
    /// btnReturn_Click.
    /// </summary>
    protected void lbtnCustName_Click(object sender, EventArgs e)
    {
        string opText = Request.QueryString["op"];
        int op = 0;
        if (!string.IsNullOrEmpty(opText))
        {
            op = Convert.ToInt32(opText);
        }
        if (op == 2)
        {
            Response.Redirect("ResourceMoveList.aspx");
            return;
        }
        Response.Redirect("ResourceAllocList.aspx");
    }
}
