/*
 * Sends audit reminders by mail and SMS to a list of chosen employees when an order, contract,
 * quotation, fee list, visit or marketing activity reaches an audit step. The six public Send
 * methods all follow the same flow. Each one loads the audited record by the audit's related key
 * and loads company info. It then maps the audit type to a message template and a remind setting,
 * and runs a mail pass and then an SMS pass over the recipients. Each mail goes out on its own new
 * thread through SendMail, packed in a KYMailBody, while each SMS is sent inline. The fields EMP,
 * srmsg_model and company_model are overwritten during each call and keep only the latest values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Net;
using System.Net.Mail;
using System.Data;
using System.Threading;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.SalesBehavior;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SalesBehavior;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Entities.MarketAnalysis;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.BLL.MarketAnalysis;

/// <summary>
/// AuditRemind 的摘要说明
/// </summary>
public class AuditRemind
{
    /// <summary>
    /// Gives the two switches read in each call. GetRemindMail and GetRemindSMS each take a
    /// MailRemind value and decide whether the mail pass or the SMS pass runs at all.
    /// </summary>
    private SetRemidBL sbl = new SetRemidBL();
    /// <summary>
    /// Holds the current recipient. Every mail and SMS loop reassigns it from the employee lookup
    /// before reading it, so the empty instance created here is never read by the shown methods.
    /// </summary>
    private EMPLOYEE EMP = new EMPLOYEE();
    /// <summary>
    /// Resolves recipient keys to EMPLOYEE records in every loop. The fee method also uses it to
    /// look up the employee named on the fee record.
    /// </summary>
    private EmployeeBL EBL = new EmployeeBL();
    /// <summary>
    /// Replaced at the start of each Send method by GetMsgModel. A null result stops both the mail
    /// pass and the SMS pass for that call.
    /// </summary>
    private SetRemidMsg srmsg_model = new SetRemidMsg();
    /// <summary>
    /// Loads message templates by MailTemplateLanguage. Mail server settings are not read through
    /// this field; the mail loops create a fresh SetRemidMsgBL for them.
    /// </summary>
    private SetRemidMsgBL srmsgbll = new SetRemidMsgBL();
    private SysslbBL SBL = new SysslbBL();
    /// <summary>
    /// Company lookup shared by all Send methods. The contract and fee methods declare a local
    /// variable also named cbl, so in those two methods only this.cbl reaches this field.
    /// </summary>
    private CompanyInfoBL cbl = new CompanyInfoBL();
    /// <summary>
    /// Overwritten near the start of each Send method. Its CP_NAME fills the [Company Name]
    /// placeholder in both mail and SMS text.
    /// </summary>
    private COMPANY_INFO company_model = new COMPANY_INFO();
    /// <summary>
    /// All collaborators come from the field initializers, so a new instance needs no further setup
    /// before a Send method is called.
    /// </summary>
    public AuditRemind()
    {
       
    }

    #region 订单审核配置提中发送邮件

    /// <summary>
    /// 订单审核配置提中发送邮件
    /// </summary>
    /// <param name="audit"></param>
    /// <param name="MSes"></param>
    public void SendOrderAuditReminder(AUDIT audit, List<MultiSelect> MSes, int auditType)
    {
        // Lookups, template filling and the inline SMS sends all run inside this one try. The
        // first exception ends the method, is only logged, and does not reach the caller.
        try
        {
            // A null or empty recipient list sends nothing. It also skips the order, company and
            // template lookups entirely.
            if (MSes != null && MSes.Count > 0)
            {
                orderBL obll = new orderBL();
                // The order is found by the audit's related key. Its number, date, customer name
                // and salesman name fill the order placeholders in both passes.
                orderData model = obll.GetOrderModel(audit.AU_REL_KEY);
                company_model = cbl.GetModel();
                // These values chosen before the switch are what any auditType other than 2 or 3
                // uses. For example, auditType 0 or 4 behaves like 1 and picks the creator
                // template and remind setting.
                MailTemplateLanguage mailTemplateLanguage = MailTemplateLanguage.OrderCreatorConfigure;
                MailRemind mailRemind = MailRemind.OrderCreatorConfigure;
                // The template and the remind setting are always switched together, so the mail
                // and SMS flags read below belong to the same audit step as the text that gets
                // sent.
                switch (auditType)
                {
                    case 1:
                        mailTemplateLanguage = MailTemplateLanguage.OrderCreatorConfigure;
                        mailRemind = MailRemind.OrderCreatorConfigure;
                        break;
                    case 2:
                        mailTemplateLanguage = MailTemplateLanguage.OrderMemberAuditConfigure;
                        mailRemind = MailRemind.OrderMemberAuditConfigure;
                        break;
                    case 3:
                        mailTemplateLanguage = MailTemplateLanguage.OrderRejectConfigure;
                        mailRemind = MailRemind.OrderRejectConfigure;
                        break;
                }
                // The template and both flags are read before the null check. If no template is
                // found, neither pass runs, even when both flags are on.
                srmsg_model = srmsgbll.GetMsgModel(mailTemplateLanguage);
                bool isSendMail = sbl.GetRemindMail(mailRemind);
                bool isSendSMS = sbl.GetRemindSMS(mailRemind);
                if (srmsg_model != null)
                {
                    if (isSendMail)
                    {
                        // The subject is sent exactly as stored; only the body gets its
                        // placeholders filled.
                        string SubjectTemplet = srmsg_model.SS_Mail_SubjectTemplet;
                        string BodyTemplet = srmsg_model.SS_Mail_BodyTemplet;
                        foreach (MultiSelect ms in MSes)
                        {
                            // Each list entry costs one employee lookup here and another in the
                            // SMS pass. Entries that resolve to null are skipped without any log
                            // entry.
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                // Each recipient starts again from the unfilled template.
                                // String.Replace swaps every occurrence, leaves the text unchanged
                                // when a placeholder is absent, and removes the placeholder when
                                // the value is null. Example: "[Order Number] for [Customer Name]"
                                // with number 1001 and customer X becomes "1001 for X".
                                string body = BodyTemplet;
                                body = body.Replace("[Employee Name]", EMP.EMP_NAME);
                                body = body.Replace("[Order Number]", model.SO_ORDER_NO);
                                // ToShortDateString follows the current culture of the calling
                                // thread, so the date format depends on that culture.
                                body = body.Replace("[Order Date]", model.SO_ORDER_DT.ToShortDateString());
                                body = body.Replace("[Customer Name]", model.SO_CUST_NAME);
                                body = body.Replace("[Salesman]", model.SO_SALES_NAME);
                                // The send date is read again for each recipient at fill time
                                // rather than once per call.
                                body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                body = body.Replace("[Company Name]", company_model.CP_NAME);
                                // A recipient without an email address gets no mail here but is
                                // still visited in the SMS pass.
                                if (!string.IsNullOrEmpty(EMP.EMP_EMAIL))
                                {
                                    SetRemidMsgBL setRemidMsgBL = new SetRemidMsgBL();
                                    // Mail server settings are reloaded for each recipient who has
                                    // an address, through a new SetRemidMsgBL each time.
                                    MailSetting mailSetting = setRemidMsgBL.GetMaill_Setting();
                                    if (mailSetting == null)
                                    {
                                        // Leaving here ends the mail loop, not just this
                                        // recipient. No later recipients get mail, but the SMS pass
                                        // below still runs. Mail already handed to threads for
                                        // earlier recipients still goes out.
                                        break;
                                    }

                                    // A new KYMailBody for each recipient keeps each thread's data
                                    // separate. The shared EMP field itself is not handed to the
                                    // thread; only its email string is stored.
                                    KYMailBody kyMailBody = new KYMailBody();
                                    kyMailBody.MailSetting = mailSetting;
                                    kyMailBody.MailAddress = EMP.EMP_EMAIL;
                                    kyMailBody.MailSubject = SubjectTemplet;
                                    kyMailBody.MailBody = body;
                                    // Starts one new thread per mail, and the loop does not wait
                                    // for the SMTP send. Failures inside SendMail are caught and
                                    // logged on that thread and never reach this method's catch.
                                    Thread th = new Thread(new ParameterizedThreadStart(SendMail));
                                    th.Start(kyMailBody);

                                }
                            }
                        }

                    }
                    // SMS go out synchronously on the calling thread, one recipient at a time. A
                    // send that throws jumps to the outer catch and skips all remaining
                    // recipients.
                    if (isSendSMS)
                    {
                        // Uses the same placeholders as the mail body; only the template text
                        // differs.
                        string SmsMessage = srmsg_model.SS_SMS_Templet;

                        foreach (MultiSelect ms in MSes)
                        {
                            // The employee is looked up again rather than reused from the mail
                            // pass.
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                string sms = SmsMessage;
                                sms = sms.Replace("[Employee Name]", EMP.EMP_NAME);
                                sms = sms.Replace("[Order Number]", model.SO_ORDER_NO);
                                sms = sms.Replace("[Order Date]", model.SO_ORDER_DT.ToShortDateString());
                                sms = sms.Replace("[Customer Name]", model.SO_CUST_NAME);
                                sms = sms.Replace("[Salesman]", model.SO_SALES_NAME);
                                sms = sms.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                sms = sms.Replace("[Company Name]", company_model.CP_NAME);
                                // Recipients with no mobile number are skipped.
                                if (!string.IsNullOrEmpty(EMP.EMP_MOBILE_PHONE_NO))
                                {
                                    // A new sender and a new record are built for each message.
                                    // The record carries the number and the filled text.
                                    SendSMSBll SendSMSBll = new SendSMSBll();
                                    SMSRecord sms_record = new SMSRecord();
                                    sms_record.SMS_TO = EMP.EMP_MOBILE_PHONE_NO;
                                    sms_record.SMS_CONTENT = sms;
                                    sms_record.SMS_CCM_KEY = "";
                                    sms_record.SMS_CUST_KEY = "";
                                    // The create time and the send time are both stamped with the
                                    // current time for this recipient.
                                    sms_record.SMS_CREATE_DATE = DateTime.Now;
                                    sms_record.SMS_SEND_DT = DateTime.Now;
                                    sms_record.SMS_CREATOR = "";
                                    string errormsg = string.Empty;
                                    SendSMSBll.SendSMS(sms_record, true, ref errormsg);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Logging is the only failure handling here. Mail threads that were already started
            // keep running after this point.
            LogHelper.WriteExceptionLog(ex);
        }

    }

    #endregion

    #region 合同审核配置提中发送邮件

    /// <summary>
    /// 合同审核配置提中发送邮件
    /// </summary>
    /// <param name="audit"></param>
    /// <param name="MSes"></param>
    public void SendContractAuditReminder(AUDIT audit, List<MultiSelect> MSes, int auditType)
    {
        // Same flow as the order method. The differences are the contract lookup, the linked order
        // lookup, and the contract placeholders.
        try
        {
            if (MSes != null && MSes.Count > 0)
            {
                // This local ContractBL hides the field of the same name, which is why the company
                // lookup on the next line has to use this.cbl.
                ContractBL cbl = new ContractBL();
                Contract model = cbl.GetModel(audit.AU_REL_KEY);
                company_model = this.cbl.GetModel();
                orderBL obll = new orderBL();
                // Customer and salesman are not read from the contract. They come from the order
                // whose number the contract stores in SC_ORDER_NO, and this second lookup runs
                // before any template is read.
                orderData omodel = obll.GetOrderModel(model.SC_ORDER_NO);
                // Any auditType other than 2 or 3 keeps these creator defaults. For example,
                // auditType 7 picks ContractCreatorConfigure for both the template and the remind
                // setting.
                MailTemplateLanguage mailTemplateLanguage = MailTemplateLanguage.ContractCreatorConfigure;
                MailRemind mailRemind = MailRemind.ContractCreatorConfigure;
                switch (auditType)
                {
                    case 1:
                        mailTemplateLanguage = MailTemplateLanguage.ContractCreatorConfigure;
                        mailRemind = MailRemind.ContractCreatorConfigure;
                        break;
                    case 2:
                        mailTemplateLanguage = MailTemplateLanguage.ContractMemberAuditConfigure;
                        mailRemind = MailRemind.ContractMemberAuditConfigure;
                        break;
                    case 3:
                        mailTemplateLanguage = MailTemplateLanguage.ContractRejectConfigure;
                        mailRemind = MailRemind.ContractRejectConfigure;
                        break;
                }
                // A missing template stops both passes, whatever the flags say.
                srmsg_model = srmsgbll.GetMsgModel(mailTemplateLanguage);
                bool isSendMail = sbl.GetRemindMail(mailRemind);
                bool isSendSMS = sbl.GetRemindSMS(mailRemind);
                if (srmsg_model != null)
                {
                    if (isSendMail)
                    {
                        // As in the order method, the subject is sent unchanged.
                        string SubjectTemplet = srmsg_model.SS_Mail_SubjectTemplet;
                        string BodyTemplet = srmsg_model.SS_Mail_BodyTemplet;
                        foreach (MultiSelect ms in MSes)
                        {
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                // [Contract Number] and [Contract Date] come from the contract,
                                // the date being its creation date. [Customer Name] and [Salesman]
                                // come from the linked order.
                                string body = BodyTemplet;
                                body = body.Replace("[Employee Name]", EMP.EMP_NAME);
                                body = body.Replace("[Contract Number]", model.SC_NO);
                                body = body.Replace("[Contract Date]", model.SC_CREATE_DT.ToShortDateString());
                                body = body.Replace("[Customer Name]", omodel.SO_CUST_NAME);
                                body = body.Replace("[Salesman]", omodel.SO_SALES_NAME);
                                body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                body = body.Replace("[Company Name]", company_model.CP_NAME);
                                // No email means no mail; the entry is still visited in the SMS
                                // pass.
                                if (!string.IsNullOrEmpty(EMP.EMP_EMAIL))
                                {
                                    SetRemidMsgBL setRemidMsgBL = new SetRemidMsgBL();
                                    // Settings are fetched again for each recipient who has an
                                    // address.
                                    MailSetting mailSetting = setRemidMsgBL.GetMaill_Setting();
                                    if (mailSetting == null)
                                    {
                                        // Leaving here ends the mail loop, so the remaining mail
                                        // recipients are skipped, but the SMS pass below still runs.
                                        break;
                                    }
                                    KYMailBody kyMailBody = new KYMailBody();
                                    kyMailBody.MailSetting = mailSetting;
                                    kyMailBody.MailAddress = EMP.EMP_EMAIL;
                                    kyMailBody.MailSubject = SubjectTemplet;
                                    kyMailBody.MailBody = body;
                                    // One thread per mail, not awaited; its errors are logged
                                    // inside SendMail.
                                    Thread th = new Thread(new ParameterizedThreadStart(SendMail));
                                    th.Start(kyMailBody);
                                }
                            }
                        }

                    }
                    // The synchronous SMS pass. An exception here ends the remaining sends through
                    // the outer catch.
                    if (isSendSMS)
                    {
                        string SmsMessage = srmsg_model.SS_SMS_Templet;

                        foreach (MultiSelect ms in MSes)
                        {
                            // The recipient is looked up a second time for the SMS pass.
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                string sms = SmsMessage;
                                sms = sms.Replace("[Employee Name]", EMP.EMP_NAME);
                                // The SMS text uses the same contract and linked order values as
                                // the mail body.
                                sms = sms.Replace("[Contract Number]", model.SC_NO);
                                sms = sms.Replace("[Contract Date]", model.SC_CREATE_DT.ToShortDateString());
                                sms = sms.Replace("[Customer Name]", omodel.SO_CUST_NAME);
                                sms = sms.Replace("[Salesman]", omodel.SO_SALES_NAME);
                                sms = sms.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                sms = sms.Replace("[Company Name]", company_model.CP_NAME);
                                // Entries without a mobile number get no SMS.
                                if (!string.IsNullOrEmpty(EMP.EMP_MOBILE_PHONE_NO))
                                {
                                    SendSMSBll SendSMSBll = new SendSMSBll();
                                    SMSRecord sms_record = new SMSRecord();
                                    sms_record.SMS_TO = EMP.EMP_MOBILE_PHONE_NO;
                                    sms_record.SMS_CONTENT = sms;
                                    sms_record.SMS_CCM_KEY = "";
                                    sms_record.SMS_CUST_KEY = "";
                                    sms_record.SMS_CREATE_DATE = DateTime.Now;
                                    sms_record.SMS_SEND_DT = DateTime.Now;
                                    sms_record.SMS_CREATOR = "";
                                    string errormsg = string.Empty;
                                    SendSMSBll.SendSMS(sms_record, true, ref errormsg);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are only logged; the caller sees nothing.
            LogHelper.WriteExceptionLog(ex);
        }


    }

    #endregion

    #region 报价单审核配置提中发送邮件

    /// <summary>
    /// 报价单审核配置提中发送邮件
    /// </summary>
    /// <param name="audit"></param>
    /// <param name="MSes"></param>
    public void SendQuotationAuditReminder(AUDIT audit, List<MultiSelect> MSes, int auditType)
    {
        try
        {
            if (MSes != null && MSes.Count > 0)
            {
                // This new QUOTION is replaced by the lookup two lines below.
                QUOTION qmodel = new QUOTION();
                QuotationBL qbll = new QuotationBL();
                qmodel = qbll.GetModel(audit.AU_REL_KEY);
                company_model = cbl.GetModel();
                // The salesman name comes from the opportunity that the quotation points to
                // through QUOT_REF_KEY. Number, date and customer name stay the quotation's own.
                OpportunityBL obll = new OpportunityBL();
                OpportunityData model = obll.GetModel(qmodel.QUOT_REF_KEY);
                // auditType values other than 2 or 3 fall back to the quotation creator template
                // and remind setting set here.
                MailTemplateLanguage mailTemplateLanguage = MailTemplateLanguage.QuotationCreatorConfigure;
                MailRemind mailRemind = MailRemind.QuotationCreatorConfigure;
                switch (auditType)
                {
                    case 1:
                        mailTemplateLanguage = MailTemplateLanguage.QuotationCreatorConfigure;
                        mailRemind = MailRemind.QuotationCreatorConfigure;
                        break;
                    case 2:
                        mailTemplateLanguage = MailTemplateLanguage.QuotationMemberAuditConfigure;
                        mailRemind = MailRemind.QuotationMemberAuditConfigure;
                        break;
                    case 3:
                        mailTemplateLanguage = MailTemplateLanguage.QuotationRejectConfigure;
                        mailRemind = MailRemind.QuotationRejectConfigure;
                        break;
                }
                // A null template stops both passes.
                srmsg_model = srmsgbll.GetMsgModel(mailTemplateLanguage);
                bool isSendMail = sbl.GetRemindMail(mailRemind);
                bool isSendSMS = sbl.GetRemindSMS(mailRemind);
                if (srmsg_model != null)
                {
                    if (isSendMail)
                    {
                        string SubjectTemplet = srmsg_model.SS_Mail_SubjectTemplet;
                        string BodyTemplet = srmsg_model.SS_Mail_BodyTemplet;
                        foreach (MultiSelect ms in MSes)
                        {
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                // Unlike the order and contract methods, [Customer Name] is read
                                // from the quotation itself. [Salesman] is the opportunity's
                                // EMP_NAME.
                                string body = BodyTemplet;
                                body = body.Replace("[Employee Name]", EMP.EMP_NAME);
                                body = body.Replace("[Quotation Number]", qmodel.QUOT_NO);
                                body = body.Replace("[Quotation Date]", qmodel.QUOT_DATE.ToShortDateString());
                                body = body.Replace("[Customer Name]", qmodel.QUOT_CUST_NAME);
                                body = body.Replace("[Salesman]", model.EMP_NAME);
                                body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                body = body.Replace("[Company Name]", company_model.CP_NAME);
                                // Recipients without an email skip the mail but not the SMS.
                                if (!string.IsNullOrEmpty(EMP.EMP_EMAIL))
                                {
                                    SetRemidMsgBL setRemidMsgBL = new SetRemidMsgBL();
                                    // Settings are reloaded for each addressed recipient.
                                    MailSetting mailSetting = setRemidMsgBL.GetMaill_Setting();
                                    if (mailSetting == null)
                                    {
                                        // Leaving here ends the mail loop, so the remaining mail
                                        // recipients are skipped, but the SMS pass below still runs.
                                        break;
                                    }
                                    KYMailBody kyMailBody = new KYMailBody();
                                    kyMailBody.MailSetting = mailSetting;
                                    kyMailBody.MailAddress = EMP.EMP_EMAIL;
                                    kyMailBody.MailSubject = SubjectTemplet;
                                    kyMailBody.MailBody = body;
                                    Thread th = new Thread(new ParameterizedThreadStart(SendMail));
                                    // Each mail is sent on its own thread, and this method does
                                    // not wait for it.
                                    th.Start(kyMailBody);
                                }
                            }
                        }
                           
                    }
                    // SMS are sent inline, in list order. A throwing send skips the rest.
                    if (isSendSMS)
                    {
                        string SmsMessage = srmsg_model.SS_SMS_Templet;

                        foreach (MultiSelect ms in MSes)
                        {
                            // A second lookup of each recipient for the SMS pass.
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                string sms = SmsMessage;
                                sms = sms.Replace("[Employee Name]", EMP.EMP_NAME);
                                sms = sms.Replace("[Quotation Number]", qmodel.QUOT_NO);
                                sms = sms.Replace("[Quotation Date]", qmodel.QUOT_DATE.ToShortDateString());
                                sms = sms.Replace("[Customer Name]", qmodel.QUOT_CUST_NAME);
                                sms = sms.Replace("[Salesman]", model.EMP_NAME);
                                sms = sms.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                sms = sms.Replace("[Company Name]", company_model.CP_NAME);
                                // Entries without a mobile number are skipped.
                                if (!string.IsNullOrEmpty(EMP.EMP_MOBILE_PHONE_NO))
                                {
                                    SendSMSBll SendSMSBll = new SendSMSBll();
                                    SMSRecord sms_record = new SMSRecord();
                                    sms_record.SMS_TO = EMP.EMP_MOBILE_PHONE_NO;
                                    sms_record.SMS_CONTENT = sms;
                                    sms_record.SMS_CCM_KEY = "";
                                    sms_record.SMS_CUST_KEY = "";
                                    sms_record.SMS_CREATE_DATE = DateTime.Now;
                                    sms_record.SMS_SEND_DT = DateTime.Now;
                                    sms_record.SMS_CREATOR = "";
                                    string errormsg = string.Empty;
                                    SendSMSBll.SendSMS(sms_record, true, ref errormsg);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only logged.
            LogHelper.WriteExceptionLog(ex);
        }


    }

    #endregion

    #region 费用清单审核配置提中发送邮件

    /// <summary>
    /// 费用清单审核配置提中发送邮件
    /// </summary>
    /// <param name="audit"></param>
    /// <param name="MSes"></param>
    public void SendFeeAuditReminder(AUDIT audit, List<MultiSelect> MSes, int auditType)
    {
        try
        {
            if (MSes != null && MSes.Count > 0)
            {
                // The company lookup comes first here and uses this.cbl, because the next line
                // declares a local CostBL named cbl that hides the field.
                company_model = this.cbl.GetModel();
                CostBL cbl = new CostBL();
                CostModel model = cbl.GetModel(audit.AU_REL_KEY);
                // This employee is the fee record's own, found by SCS_EMP_NO, and supplies
                // [Salesman]. It is separate from the EMP field, which holds each recipient in
                // turn.
                EMPLOYEE emp = EBL.GetModel(model.SCS_EMP_NO);

                // Defaults for any auditType other than 2 or 3.
                MailTemplateLanguage mailTemplateLanguage = MailTemplateLanguage.FeeCreatorConfigure;
                MailRemind mailRemind = MailRemind.FeeCreatorConfigure;
                switch (auditType)
                {
                    case 1:
                        mailTemplateLanguage = MailTemplateLanguage.FeeCreatorConfigure;
                        mailRemind = MailRemind.FeeCreatorConfigure;
                        break;
                    case 2:
                        mailTemplateLanguage = MailTemplateLanguage.FeeMemberAuditConfigure;
                        mailRemind = MailRemind.FeeMemberAuditConfigure;
                        break;
                    case 3:
                        mailTemplateLanguage = MailTemplateLanguage.FeeRejectConfigure;
                        mailRemind = MailRemind.FeeRejectConfigure;
                        break;
                }
                // No template means no mail and no SMS.
                srmsg_model = srmsgbll.GetMsgModel(mailTemplateLanguage);
                bool isSendMail = sbl.GetRemindMail(mailRemind);
                bool isSendSMS = sbl.GetRemindSMS(mailRemind);
                if (srmsg_model != null)
                {
                    if (isSendMail)
                    {
                        // Subject unchanged; body filled per recipient.
                        string SubjectTemplet = srmsg_model.SS_Mail_SubjectTemplet;
                        string BodyTemplet = srmsg_model.SS_Mail_BodyTemplet;
                        foreach (MultiSelect ms in MSes)
                        {
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                // [Fee Number] is filled with the record key SCS_KEY and [Fee
                                // Date] with its creation date. No [Customer Name] replacement is
                                // made here, so that text stays as written if a template contains
                                // it.
                                string body = BodyTemplet;
                                body = body.Replace("[Employee Name]", EMP.EMP_NAME);
                                body = body.Replace("[Fee Number]", model.SCS_KEY);
                                body = body.Replace("[Fee Date]", model.SCS_CREATE_DT.ToShortDateString());
                                // The same fee employee's name goes into every recipient's text.
                                body = body.Replace("[Salesman]", emp.EMP_NAME);
                                body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                body = body.Replace("[Company Name]", company_model.CP_NAME);
                                // Recipients without an email address go on to the SMS pass only.
                                if (!string.IsNullOrEmpty(EMP.EMP_EMAIL))
                                {
                                    SetRemidMsgBL setRemidMsgBL = new SetRemidMsgBL();
                                    // Settings are fetched again for each addressed recipient.
                                    MailSetting mailSetting = setRemidMsgBL.GetMaill_Setting();
                                    if (mailSetting == null)
                                    {
                                        // Leaving here ends the mail loop, so the remaining mail
                                        // recipients are skipped, but the SMS pass below still runs.
                                        break;
                                    }
                                  
                                    KYMailBody kyMailBody = new KYMailBody();
                                    kyMailBody.MailSetting = mailSetting;
                                    kyMailBody.MailAddress = EMP.EMP_EMAIL;
                                    kyMailBody.MailSubject = SubjectTemplet;
                                    kyMailBody.MailBody = body;
                                    Thread th = new Thread(new ParameterizedThreadStart(SendMail));
                                    // One unawaited thread per mail.
                                    th.Start(kyMailBody);
                                }
                            }
                        }
                        
                    }
                    // The synchronous SMS pass; an exception ends it through the outer catch.
                    if (isSendSMS)
                    {
                        string SmsMessage = srmsg_model.SS_SMS_Templet;

                        foreach (MultiSelect ms in MSes)
                        {
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                string sms = SmsMessage;
                                sms = sms.Replace("[Employee Name]", EMP.EMP_NAME);
                                // Same fee values as the mail body: record key, creation date and
                                // fee employee name.
                                sms = sms.Replace("[Fee Number]", model.SCS_KEY);
                                sms = sms.Replace("[Fee Date]", model.SCS_CREATE_DT.ToShortDateString());
                                sms = sms.Replace("[Salesman]", emp.EMP_NAME);
                                sms = sms.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                sms = sms.Replace("[Company Name]", company_model.CP_NAME);
                                // No mobile number means no SMS for that entry.
                                if (!string.IsNullOrEmpty(EMP.EMP_MOBILE_PHONE_NO))
                                {
                                    SendSMSBll SendSMSBll = new SendSMSBll();
                                    SMSRecord sms_record = new SMSRecord();
                                    sms_record.SMS_TO = EMP.EMP_MOBILE_PHONE_NO;
                                    sms_record.SMS_CONTENT = sms;
                                    sms_record.SMS_CCM_KEY = "";
                                    sms_record.SMS_CUST_KEY = "";
                                    sms_record.SMS_CREATE_DATE = DateTime.Now;
                                    sms_record.SMS_SEND_DT = DateTime.Now;
                                    sms_record.SMS_CREATOR = "";
                                    string errormsg = string.Empty;
                                    SendSMSBll.SendSMS(sms_record, true, ref errormsg);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only logged.
            LogHelper.WriteExceptionLog(ex);
        }


    }

    #endregion

    #region 拜访清单审核配置提中发送邮件

    /// <summary>
    /// 拜访清单审核配置提中发送邮件
    /// </summary>
    /// <param name="audit"></param>
    /// <param name="MSes"></param>
    public void SendVisitedAuditReminder(AUDIT audit, List<MultiSelect> MSes, int auditType)
    {
        try
        {
            if (MSes != null && MSes.Count > 0)
            {
                // Unlike the other methods, this model is built by hand from a DataTable row
                // rather than loaded as an entity.
                TrackContactOut model = new TrackContactOut();
                TrackContactOutBL bll = new TrackContactOutBL();
                DataTable MyDataTable = new DataTable();
                // DtInitValue fills the table through the ref parameter, using the audit's related
                // key.
                bll.DtInitValue(audit.AU_REL_KEY, ref MyDataTable);
                // With no matching row the method returns quietly, with no mail, no SMS and no log
                // entry.
                if (MyDataTable.Rows.Count <= 0)
                {
                    return;
                }
                // Only the first row is read. Concatenating with "" turns a null or DBNull cell
                // into an empty string instead of throwing, so a missing value fills its
                // placeholder with nothing.
                model.SLO_CCM_NAME = MyDataTable.Rows[0]["CUS_NM_LINE"] + "";
                model.SLO_EMP_NAME = MyDataTable.Rows[0]["SLO_EMP_NAME"] + "";
                model.SLO_KEY = MyDataTable.Rows[0]["SLO_KEY"] + "";
                // This date fills [Out Date] in both passes.
                model.SLO_LEAD_DT = Method.FixToDateTime(MyDataTable.Rows[0]["SLO_LEAD_DT"]);
                company_model = cbl.GetModel();
                // Defaults for any auditType other than 2 or 3.
                MailTemplateLanguage mailTemplateLanguage = MailTemplateLanguage.VisitCreatorConfigure;
                MailRemind mailRemind = MailRemind.VisitCreatorConfigure;
                switch (auditType)
                {
                    case 1:
                        mailTemplateLanguage = MailTemplateLanguage.VisitCreatorConfigure;
                        mailRemind = MailRemind.VisitCreatorConfigure;
                        break;
                    case 2:
                        mailTemplateLanguage = MailTemplateLanguage.VisitMemberAuditConfigure;
                        mailRemind = MailRemind.VisitMemberAuditConfigure;
                        break;
                    case 3:
                        mailTemplateLanguage = MailTemplateLanguage.VisitRejectConfigure;
                        mailRemind = MailRemind.VisitRejectConfigure;
                        break;
                }

                // A missing template stops both passes.
                srmsg_model = srmsgbll.GetMsgModel(mailTemplateLanguage);
                bool isSendMail = sbl.GetRemindMail(mailRemind);
                bool isSendSMS = sbl.GetRemindSMS(mailRemind);
                if (srmsg_model != null)
                {
                    if (isSendMail)
                    {
                        string SubjectTemplet = srmsg_model.SS_Mail_SubjectTemplet;
                        string BodyTemplet = srmsg_model.SS_Mail_BodyTemplet;
                        foreach (MultiSelect ms in MSes)
                        {
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                // [Out Number] is the row's SLO_KEY, [Customer Name] comes from
                                // the CUS_NM_LINE column, and [Salesman] from SLO_EMP_NAME.
                                string body = BodyTemplet;
                                body = body.Replace("[Employee Name]", EMP.EMP_NAME);
                                body = body.Replace("[Out Number]", model.SLO_KEY);
                                body = body.Replace("[Out Date]", model.SLO_LEAD_DT.ToShortDateString());
                                body = body.Replace("[Customer Name]", model.SLO_CCM_NAME);
                                body = body.Replace("[Salesman]", model.SLO_EMP_NAME);
                                body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                body = body.Replace("[Company Name]", company_model.CP_NAME);
                                // No email, no mail; the entry is still visited for SMS.
                                if (!string.IsNullOrEmpty(EMP.EMP_EMAIL))
                                {
                                    SetRemidMsgBL setRemidMsgBL = new SetRemidMsgBL();
                                    // Settings are reloaded for each addressed recipient.
                                    MailSetting mailSetting = setRemidMsgBL.GetMaill_Setting();
                                    if (mailSetting == null)
                                    {
                                        // Leaving here ends the mail loop, so the remaining mail
                                        // recipients are skipped, but the SMS pass below still runs.
                                        break;
                                    }

                                    KYMailBody kyMailBody = new KYMailBody();
                                    kyMailBody.MailSetting = mailSetting;
                                    kyMailBody.MailAddress = EMP.EMP_EMAIL;
                                    kyMailBody.MailSubject = SubjectTemplet;
                                    kyMailBody.MailBody = body;
                                    Thread th = new Thread(new ParameterizedThreadStart(SendMail));
                                    // Sent on a separate, unawaited thread.
                                    th.Start(kyMailBody);
                                }
                            }
                        }
                        
                    }
                    // SMS are sent inline, one recipient at a time.
                    if (isSendSMS)
                    {
                        string SmsMessage = srmsg_model.SS_SMS_Templet;

                        foreach (MultiSelect ms in MSes)
                        {
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                string sms = SmsMessage;
                                sms = sms.Replace("[Employee Name]", EMP.EMP_NAME);
                                // Same row values as the mail body.
                                sms = sms.Replace("[Out Number]", model.SLO_KEY);
                                sms = sms.Replace("[Out Date]", model.SLO_LEAD_DT.ToShortDateString());
                                sms = sms.Replace("[Customer Name]", model.SLO_CCM_NAME);
                                sms = sms.Replace("[Salesman]", model.SLO_EMP_NAME);
                                sms = sms.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                sms = sms.Replace("[Company Name]", company_model.CP_NAME);
                                // Entries without a mobile number are skipped.
                                if (!string.IsNullOrEmpty(EMP.EMP_MOBILE_PHONE_NO))
                                {
                                    SendSMSBll SendSMSBll = new SendSMSBll();
                                    SMSRecord sms_record = new SMSRecord();
                                    sms_record.SMS_TO = EMP.EMP_MOBILE_PHONE_NO;
                                    sms_record.SMS_CONTENT = sms;
                                    sms_record.SMS_CCM_KEY = "";
                                    sms_record.SMS_CUST_KEY = "";
                                    sms_record.SMS_CREATE_DATE = DateTime.Now;
                                    sms_record.SMS_SEND_DT = DateTime.Now;
                                    sms_record.SMS_CREATOR = "";
                                    string errormsg = string.Empty;
                                    SendSMSBll.SendSMS(sms_record, true, ref errormsg);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only logged.
            LogHelper.WriteExceptionLog(ex);
        }


    }

    #endregion

    #region 营销活动审核配置提中发送邮件

    /// <summary>
    /// 营销活动审核配置提中发送邮件
    /// </summary>
    /// <param name="audit"></param>
    /// <param name="MSes"></param>
    public void SendMarketActivityAuditReminder(AUDIT audit, List<MultiSelect> MSes, int auditType)
    {
        try
        {
            if (MSes != null && MSes.Count > 0)
            {
                MarketingBL obll = new MarketingBL();
                // The activity is found by the audit's related key; only its key and name are used
                // below.
                Marketing model = obll.GetModel(audit.AU_REL_KEY);
                company_model = cbl.GetModel();
                // Defaults for any auditType other than 2 or 3.
                MailTemplateLanguage mailTemplateLanguage = MailTemplateLanguage.ActiveCreatorConfigure;
                MailRemind mailRemind = MailRemind.ActiveCreatorConfigure;
                switch (auditType)
                {
                    case 1:
                        mailTemplateLanguage = MailTemplateLanguage.ActiveCreatorConfigure;
                        mailRemind = MailRemind.ActiveCreatorConfigure;
                        break;
                    case 2:
                        mailTemplateLanguage = MailTemplateLanguage.ActiveMemberAuditConfigure;
                        mailRemind = MailRemind.ActiveMemberAuditConfigure;
                        break;
                    case 3:
                        mailTemplateLanguage = MailTemplateLanguage.ActiveRejectConfigure;
                        mailRemind = MailRemind.ActiveRejectConfigure;
                        break;
                }

                // A null template stops both passes.
                srmsg_model = srmsgbll.GetMsgModel(mailTemplateLanguage);
                bool isSendMail = sbl.GetRemindMail(mailRemind);
                bool isSendSMS = sbl.GetRemindSMS(mailRemind);
                if (srmsg_model != null)
                {
                    if (isSendMail)
                    {
                        string SubjectTemplet = srmsg_model.SS_Mail_SubjectTemplet;
                        string BodyTemplet = srmsg_model.SS_Mail_BodyTemplet;
                        foreach (MultiSelect ms in MSes)
                        {
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                // Only [Activity Number] and [Activity Subject] are
                                // activity-specific here. No customer, salesman or activity date
                                // is filled, so such placeholders in a template stay as written.
                                string body = BodyTemplet;
                                body = body.Replace("[Employee Name]", EMP.EMP_NAME);
                                body = body.Replace("[Activity Number]", model.MKT_KEY);
                                body = body.Replace("[Activity Subject]", model.MKT_NAME);
                                body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                body = body.Replace("[Company Name]", company_model.CP_NAME);
                                // Recipients without an email skip the mail but not the SMS.
                                if (!string.IsNullOrEmpty(EMP.EMP_EMAIL))
                                {
                                    SetRemidMsgBL setRemidMsgBL = new SetRemidMsgBL();
                                    // Settings are fetched again for each addressed recipient.
                                    MailSetting mailSetting = setRemidMsgBL.GetMaill_Setting();
                                    if (mailSetting == null)
                                    {
                                        // Leaving here ends the mail loop, so the remaining mail
                                        // recipients are skipped, but the SMS pass below still runs.
                                        break;
                                    }

                                    KYMailBody kyMailBody = new KYMailBody();
                                    kyMailBody.MailSetting = mailSetting;
                                    kyMailBody.MailAddress = EMP.EMP_EMAIL;
                                    kyMailBody.MailSubject = SubjectTemplet;
                                    kyMailBody.MailBody = body;
                                    Thread th = new Thread(new ParameterizedThreadStart(SendMail));
                                    // One unawaited thread per mail.
                                    th.Start(kyMailBody);
                                }
                            }
                        }
                        
                    }
                    // A synchronous SMS pass over the same recipient list.
                    if (isSendSMS)
                    {
                        string SmsMessage = srmsg_model.SS_SMS_Templet;
                        foreach (MultiSelect ms in MSes)
                        {
                            EMP = EBL.GetModel(ms.MS_SELECT_KEY);
                            if (EMP != null)
                            {
                                string sms = SmsMessage;
                                sms = sms.Replace("[Employee Name]", EMP.EMP_NAME);
                                // Same activity key and name as in the mail body.
                                sms = sms.Replace("[Activity Number]", model.MKT_KEY);
                                sms = sms.Replace("[Activity Subject]", model.MKT_NAME);
                                sms = sms.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                sms = sms.Replace("[Company Name]", company_model.CP_NAME);
                                // No mobile number means no SMS.
                                if (!string.IsNullOrEmpty(EMP.EMP_MOBILE_PHONE_NO))
                                {
                                    SendSMSBll SendSMSBll = new SendSMSBll();
                                    SMSRecord sms_record = new SMSRecord();
                                    sms_record.SMS_TO = EMP.EMP_MOBILE_PHONE_NO;
                                    sms_record.SMS_CONTENT = sms;
                                    sms_record.SMS_CCM_KEY = "";
                                    sms_record.SMS_CUST_KEY = "";
                                    sms_record.SMS_CREATE_DATE = DateTime.Now;
                                    sms_record.SMS_SEND_DT = DateTime.Now;
                                    sms_record.SMS_CREATOR = "";
                                    string errormsg = string.Empty;
                                    SendSMSBll.SendSMS(sms_record, true, ref errormsg);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only logged.
            LogHelper.WriteExceptionLog(ex);
        }


    }

    #endregion

    /// <summary>
    /// Bundles one message for SendMail. A ParameterizedThreadStart passes a single object, so
    /// settings, address, subject and body travel together, and each thread gets its own instance.
    /// </summary>
    public class KYMailBody
    {
        /// <summary>
        /// Plain backing fields with no checks. A null setting makes SendMail return without
        /// sending.
        /// </summary>
        private MailSetting _mailSetting;
        private string _mailAddress;
        private string _mailSubject;
        private string _mailBody;
        public MailSetting MailSetting
        {
            get { return _mailSetting; }
            set { _mailSetting = value; }
        }

        public string MailAddress
        {
            get { return _mailAddress; }
            set { _mailAddress = value; }
        }

        public string MailSubject
        {
            get { return _mailSubject; }
            set { _mailSubject = value; }
        }

        public string MailBody
        {
            get { return _mailBody; }
            set { _mailBody = value; }
        }
    }
    /// <summary>
    /// Thread entry point for one mail. It unpacks the KYMailBody, builds a plain-text UTF-8
    /// message and sends it synchronously over SMTP with the stored server settings.
    /// </summary>
    private void SendMail(object sender)
    {
        // All failures, such as a malformed address or an unreachable server, are caught and
        // logged on this thread. Nothing is reported back to the Send method that started it.
        try
        {
            KYMailBody kyMailBody = sender as KYMailBody;
            // A wrong object type gives null from the as cast. Either that or missing settings
            // makes the method return without sending or logging.
            if (kyMailBody != null && kyMailBody.MailSetting != null)
            {
                string host = kyMailBody.MailSetting.HOST;
                int port = kyMailBody.MailSetting.PORT;
                string user = kyMailBody.MailSetting.LOGIN;
                string pwd = kyMailBody.MailSetting.PASSOWORD;

                // The sender comes from the settings' reply address and display name, and the
                // MailAddress constructor throws on an empty or malformed address. To.Add parses
                // its string, so a comma-separated list in one employee's email field becomes
                // several recipients.
                MailMessage mail = new MailMessage();
                //originator
                mail.From = new MailAddress(kyMailBody.MailSetting.REPLYADDRESS, kyMailBody.MailSetting.DISPLAYNAME);
                //receiver
                mail.To.Add(kyMailBody.MailAddress);

                // Plain text with UTF-8 encoding, so any markup in the stored template arrives as
                // literal characters.
                mail.IsBodyHtml = false;
                mail.Subject = kyMailBody.MailSubject;
                mail.Body = kyMailBody.MailBody;
                mail.BodyEncoding = System.Text.Encoding.UTF8;
                mail.Priority = System.Net.Mail.MailPriority.Normal;

                // Host, port and credentials come straight from the stored settings; every other
                // SmtpClient option keeps its default.
                SmtpClient sm = new SmtpClient();
                sm.Host = host;//outgoing
                sm.Port = port;
                sm.Credentials = new NetworkCredential(user,pwd);
                // The timeout is in milliseconds. 17000 lets one Send wait up to 17 seconds before
                // throwing, which only delays this mail's own thread.
                sm.Timeout = 17000;
                // A blocking send on this mail's own thread. A failure is logged by the catch
                // below and affects no other recipient.
                sm.Send(mail);
            }
        }
        catch (Exception ex)
        {
            LogHelper.WriteExceptionLog(ex);
        }
    }
}
