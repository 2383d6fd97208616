/*
 * Windows service that polls one or more CRM databases on a timer, sends templated reminder
 * e-mails and SMS, and delivers a queue of stored mails one recipient at a time. Each
 * EmailSendSwitch tick picks the connection strings and runs mailFunc, then SMSFunc, for each one.
 * mailFunc also loads at most one stored mail into specialMailTable, with one row per recipient,
 * and arms SpecialEmailSendTimer. Each tick of that timer sends the row at specialMailSendIndex.
 * After the last row it marks the stored mail done, clears both fields and stops itself.
 * specialMailTable and specialMailSendIndex are the only state the two timer handlers share.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.ServiceProcess;
using System.Timers;
using CRMService;
using SP=CRMService.Stored_Procedure;
using CRMService_CustomerFollowUp;
using CRMService_MailSetting;
using SendMail_Crm;
namespace SendMail_Crm
{
    /// <summary>
    /// InitializeComponent enables all three timers when the instance is constructed, so polling
    /// does not wait for OnStart. EmailSendSwitch fires every SendInterVal minutes, read from app
    /// settings: "5" gives 5 * 1000 * 60 = 300000 ms. A missing or non-numeric value falls back to
    /// 600000 ms, ten minutes. SpecialEmailSendTimer starts at 30000 ms and is retuned whenever a
    /// batch is queued.
    /// </summary>
    public class RemaidMail : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Main polling timer. Its Elapsed handler runs mailFunc and SMSFunc and keeps the timer
        /// disabled while a pass runs.
        /// </summary>
        private System.Timers.Timer EmailSendSwitch;
        /// <summary>
        /// Timer set to a fixed 600000 ms interval in InitializeComponent.
        /// </summary>
        private System.Timers.Timer ServicePWDChange;
        private ArrayList arrayVal = new ArrayList();
        /// <summary>
        /// Queue for the stored mail being delivered, one untyped string row per recipient. Null
        /// means no batch is pending, and mailFunc loads a new stored mail only while it is null.
        /// </summary>
        DataTable specialMailTable = null;
        /// <summary>
        /// Index of the next queue row to send. -1 means the send timer has not been armed for the
        /// current batch, and it goes back to -1 after the last row is sent.
        /// </summary>
        int specialMailSendIndex = -1;
        /// <summary>
        /// Sends one queued row per tick. mailFunc sets its interval from the mail setting and
        /// restarts it; the handler stops it after the final row.
        /// </summary>
        private System.Timers.Timer SpecialEmailSendTimer;
        /// <summary>
        /// Building the instance configures and enables the timers, so ticks can arrive as soon as
        /// the service object exists.
        /// </summary>
        public RemaidMail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Managed resources are released only on an explicit dispose (disposing true). The base
        /// class cleanup runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.EmailSendSwitch = new System.Timers.Timer();
            this.ServicePWDChange = new System.Timers.Timer();
            this.SpecialEmailSendTimer = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.EmailSendSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ServicePWDChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpecialEmailSendTimer)).BeginInit();
            // 
            // EmailSendSwitch
            // 
            this.EmailSendSwitch.Enabled = true;
            try
            {
                double minute = System.Convert.ToDouble(System.Configuration.ConfigurationManager.AppSettings["SendInterVal"].Trim());
                this.EmailSendSwitch.Interval = minute * 1000 * 60;
            }
            catch
            {
                this.EmailSendSwitch.Interval = 600000;
            }
            this.EmailSendSwitch.Elapsed += new System.Timers.ElapsedEventHandler(this.EmailSendSwitch_Elapsed);
            SpecialEmailSendTimer.Elapsed += new ElapsedEventHandler(SpecialEmailSendTimer_Elapsed);

            this.ServicePWDChange.Enabled = true;
            this.ServicePWDChange.Interval = 600000;
            SpecialEmailSendTimer.Enabled = true;
            SpecialEmailSendTimer.Interval = 30000;
            // 
            // services
            // 
            this.ServiceName = "RemaidMail";
            ((System.ComponentModel.ISupportInitialize)(this.EmailSendSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ServicePWDChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpecialEmailSendTimer)).EndInit();
        }

        /// <summary>
        /// 设置具体的执行动作
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // A throwaway SendMail instance is used only to write the start marker and time to the
            // log. The timers are already running from construction.
            SendMail service = new SendMail();
            service.log("==============start======================");
            service.log("service start at " + System.DateTime.Now.ToString());
        }
        protected override void OnStop()
        {
            // Writes the stop marker and time through a fresh SendMail instance, in the same way
            // as OnStart.
            SendMail service = new SendMail();
            service.log("==============stop======================");
            service.log("service stop at " + System.DateTime.Now.ToString());
        }
        //联系人客户生日关怀
        //客户收款通知
        //雇员收到款项通知
        //客户约会当天通知
        //定时器处理函数
        private void EmailSendSwitch_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Disabling the timer first stops a second Elapsed from starting while this pass
                // is still working. System.Timers.Timer raises Elapsed on thread-pool threads, and
                // a pass can outlast the interval. The finally block turns the timer back on
                // whatever happens.
                EmailSendSwitch.Enabled = false;
                // This instance is used only to read the product type; each database gets its own
                // SendMail inside mailFunc and SMSFunc.
                SendMail service = new SendMail();
                // The product type picks the connection source. The online type processes every
                // row returned by GetAllConnectionStr; any other type uses the single ConnectStr
                // app setting.
                if (service.ProdTyp == Enums.ProdType.CRMOnline)
                {
                    // Only the first column of the first table is read, and each value is taken as
                    // a full connection string.
                    DataSet allConnection = service.GetAllConnectionStr();
                    // A null dataset, a dataset with no tables, or an empty first table means no
                    // database is processed on this pass.
                    if (allConnection != null && allConnection.Tables.Count > 0 && allConnection.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in allConnection.Tables[0].Rows)
                        {
                            // Mail and SMS run in separate try blocks, so a failure in one is
                            // logged without skipping the other or the databases that follow.
                            try
                            {
                                // specialMailTable holds one batch at a time. On a pass, only a
                                // database whose stored mail is found while the queue is empty
                                // gets queued; the others' stored mails wait for later passes.
                                mailFunc(dr[0].ToString());
                            }
                            catch(Exception ex)
                            {
                                SendMail.WriteLog(ex.Message);
                            }
                            try
                            {
                                SMSFunc(dr[0].ToString());
                            }
                            catch(Exception ex)
                            {
                                SendMail.WriteLog(ex.Message);
                            }
                        }
                    }
                }
                else
                {
                    // With a single database, exceptions from mailFunc are caught and discarded
                    // here, while SMSFunc exceptions below are written to the log.
                    try
                    {
                        // If ConnectStr is absent, AppSettings returns null and ToString throws.
                        // The surrounding try catches it.
                        mailFunc(ConfigurationManager.AppSettings["ConnectStr"].ToString().Trim());
                    }
                    catch { }
                    try
                    {
                        this.SMSFunc(ConfigurationManager.AppSettings["ConnectStr"].ToString().Trim());
                    }
                    catch (Exception ex)
                    {
                        SendMail.WriteLog(ex.Message);
                    }
                }
                EmailSendSwitch.Enabled = true;
            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the per-database try blocks, such as a failure
                // in GetAllConnectionStr, and logs only the message.
                SendMail.WriteLog(ex.Message);
            }
            finally
            {
                // Runs even after an exception, so polling resumes on the next interval.
                EmailSendSwitch.Enabled = true;
            }
        }
        /// <summary>
        /// For one database: runs housekeeping, queues a stored mail if no batch is in progress,
        /// then sends each reminder e-mail category. Each category follows the same chain.
        /// GetMailInfo with a numeric selector returns candidate rows, GetMsgModel supplies the
        /// template, and GetRemindMail must return true. Then, per row, bracketed placeholders are
        /// replaced, Send is called, and AfterSend receives the remind type, the row key and
        /// today's short date. AfterSend runs only if Send returned without throwing.
        /// </summary>
        private void mailFunc(string connectionStr)
        {
            // A fresh SendMail carries this database's connection string. Nothing from it outlives
            // the call except the connection string copied into queued rows.
            SendMail service = new SendMail();
            service.ConnectionString = connectionStr;
            // The four housekeeping calls share one try. If an earlier call throws, the later ones
            // are skipped on this pass, but the mail processing below still runs.
            try
            {
                service.UpdateServiceTime();
                service.DelOldData();
                service.CheckCustFollowupCycle();
                service.CheckRecordingForClean();
            }
            catch (Exception e)
            {
                SendMail.WriteLog(e.Message);
            }
            //首先处理特殊邮件和一般邮件   o.初始化待发送邮件列表到定时器，定时发送
            if (specialMailTable == null)
            {
                // Only the first row returned by GetStoreMail is used. Any other stored mails are
                // picked up on later passes, once this one is marked done and the queue is null
                // again.
                DataTable table = service.GetStoreMail();
                if (table != null && table.Rows.Count > 0)
                {
                    // Email_BodyFormat must be an integer; a non-numeric value throws here, before
                    // the queue table is created, and no batch is queued.
                    int MessageBodyFormat = int.Parse(table.Rows[0]["Email_BodyFormat"].ToString());
                    // The queue is a standalone DataTable whose columns hold strings, so
                    // BodyFormat is stored as text and later compared with "0".
                    specialMailTable = new DataTable();
                    DataColumn column = null;
                    column = new DataColumn("Key");
                    specialMailTable.Columns.Add(column);
                    column = new DataColumn("Body");
                    specialMailTable.Columns.Add(column);
                    column = new DataColumn("Subject");
                    specialMailTable.Columns.Add(column);
                    column = new DataColumn("To");
                    specialMailTable.Columns.Add(column);
                    column = new DataColumn("From");
                    specialMailTable.Columns.Add(column);
                    column = new DataColumn("Attachments");
                    specialMailTable.Columns.Add(column);
                    column = new DataColumn("BodyFormat");
                    specialMailTable.Columns.Add(column);
                    column = new DataColumn("DBString");
                    specialMailTable.Columns.Add(column);
                    column = new DataColumn("EmpNo");
                    specialMailTable.Columns.Add(column);
                    // Key, subject, recipients, sender and employee number come from the
                    // stored-mail row. The body and attachments are fetched separately by key.
                    string mailKey = table.Rows[0]["Email_Key"].ToString();
                    string mailSubject = table.Rows[0]["Email_Subject"].ToString();
                    string storeMailBody = service.GetStoreMailContent(mailKey);
                    string toEmails = table.Rows[0]["ToEmails"].ToString();
                    string fromEmail = table.Rows[0]["Email_from"].ToString();
                    string attachment = service.GetStoreMailAttachments(mailKey);
                    string empNo = table.Rows[0]["Email_EmpNo"].ToString();
                    string[] tos = toEmails.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string oneEmail in tos)
                    {
                        // Every row repeats the same key, body, subject, sender, attachments and
                        // format; only To differs.
                        DataRow row = specialMailTable.NewRow();
                        row["Key"] = mailKey;
                        row["Body"] = storeMailBody;
                        row["Subject"] = mailSubject;
                        row["To"] = oneEmail;
                        row["From"] = fromEmail;
                        row["Attachments"] = attachment;
                        row["BodyFormat"] = MessageBodyFormat.ToString();
                        // DBString keeps this database's connection string. The send timer has no
                        // connection of its own and needs it to load the mail setting and to mark
                        // the stored mail done.
                        row["DBString"] = service.ConnectionString;
                        // The send handler uses EmpNo to look up a per-employee mail setting
                        // before falling back to the default.
                        row["EmpNo"] = empNo;
                        specialMailTable.Rows.Add(row);
                    }
                    // A stored mail with no recipients has nothing to send; it is marked done and
                    // the queue table is cleared so later stored mails can be queued.
                    if (specialMailTable.Rows.Count == 0)
                    {
                        service.UpdateStoreMailStatus(1, int.Parse(mailKey));
                        specialMailTable = null;
                    }
                }
                // The send timer is armed only when a freshly built batch has rows and no batch is
                // running. While the queue is non-null, the outer null check skips this whole
                // section.
                if (specialMailSendIndex == -1 && specialMailTable != null && specialMailTable.Rows.Count > 0)
                {
                    specialMailSendIndex = 0;
                    // The default gap between recipients is 30 seconds. A non-zero Interval in the
                    // mail setting is read as seconds, so 5 gives 5 * 1000 = 5000 ms.
                    double tmpInterval = 30000;
                    CRMService_MailSetting.MailSetting maillModel=service.GetMaill_Setting();
                    if (maillModel !=null && maillModel.Interval != 0)
                    {
                        tmpInterval = System.Convert.ToDouble(maillModel.Interval) * 1000;
                    }
                    SpecialEmailSendTimer.Interval = tmpInterval;
                    // Stop then Start restarts the countdown, so the first recipient goes out one
                    // full interval after queuing.
                    SpecialEmailSendTimer.Stop();
                    SpecialEmailSendTimer.Start();
                    
                }
            }
            
            // Without a default mail setting, no reminder e-mail of any category is sent for this
            // database. The stored-mail queue above does not depend on this setting.
            MailSetting ms = service.GetMaill_Setting();
            if (ms != null)
            {
                string Subject = "";
                string body = "";
                string ToMails = "";
                // dataTable and MailModel are reused by every category below; each assignment
                // replaces the previous value.
                DataTable dataTable = new DataTable();
                MailTemplate MailModel = new MailTemplate();

                //联系人客户生日关怀
                dataTable = service.GetMailInfo(0);
                // The category is skipped when it has no rows, no template, or its reminder switch
                // is off. The company name is fetched once per category, not once per row.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.CustBirthday);
                    if (MailModel != null)
                    {
                        if (service.GetRemindMail(Enums.MailTemplateLanguage.CustBirthday))
                        {
                            string CompanyName = service.GetCompanyName();
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                // The template text is reloaded on every row because Replace
                                // returns a new string. Reusing the previous row's result would
                                // leave no placeholders to fill.
                                body = MailModel.SS_Mail_BodyTemplet;
                                Subject = MailModel.SS_Mail_SubjectTemplet;
                                try
                                {
                                    ToMails = dataTable.Rows[i]["CCM_EMAIL"].ToString();
                                    // CCM_ACCEPT_EMAIL is a comma list whose second item gates
                                    // sending: "1,1" gives "1". A value with no comma has no item
                                    // at index 1. The IndexOutOfRangeException is logged and that
                                    // row is skipped.
                                    string[] cs = dataTable.Rows[i]["CCM_ACCEPT_EMAIL"].ToString().Split(new char[] { ',' });

                                    string sSendYear = cs[1];
                                    // The subject fills only [Contact Name]; the body also takes
                                    // the company name and today's date.
                                    Subject = Subject.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                    body = body.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                    body = body.Replace("[Company Name]", CompanyName);
                                    body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());
                                    // This category sends only when the address is non-empty and
                                    // the second acceptance item is exactly "1". "1,0" or "1,"
                                    // sends nothing.
                                    if (ToMails.Length > 0 && sSendYear == "1")
                                    {   
                                        service.Send(body, Subject, ToMails, ms);
                                        // CCM_KEY, the contact key, is recorded with the birthday
                                        // remind type.
                                        service.AfterSend((int)Enums.RemindType.CustBirthday, dataTable.Rows[i]["CCM_KEY"].ToString(), DateTime.Now.ToShortDateString());
                                    }
                                }
                                catch (System.Exception e)
                                {
                                    SendMail.WriteLog(e.Message);
                                }
                            }
                        }
                    }
                }

                //客户约会当天通知
                dataTable = service.GetMailInfo(4);
                // Appointment notices go to the employee address in EMP_EMAIL. A continue inside
                // the try still moves on to the next row.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.CustAppointment);
                    if (MailModel != null)
                    {
                        if (service.GetRemindMail(Enums.MailTemplateLanguage.CustAppointment))
                        {
                            string CompanyName = service.GetCompanyName();
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                body = MailModel.SS_Mail_BodyTemplet;
                                Subject = MailModel.SS_Mail_SubjectTemplet;
                                try
                                {
                                    ToMails = dataTable.Rows[i]["EMP_EMAIL"].ToString();
                                    if (ToMails.Length == 0)
                                    {
                                        continue;
                                    }
                                    // The body combines employee, customer and contact details
                                    // with the appointment time.
                                    body = body.Replace("[Employee Name]", dataTable.Rows[i]["EMP_NAME"].ToString().Trim());
                                    body = body.Replace("[Customer Name]", dataTable.Rows[i]["CUS_NM_LINE"].ToString().Trim());
                                    body = body.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                    body = body.Replace("[Contact Tel]", dataTable.Rows[i]["CCM_TEL"].ToString().Trim());
                                    // "{0:d} {0:HH:mm}" renders SA_CONTACT_DT as the short date
                                    // followed by the 24-hour time, such as "14:05".
                                    body = body.Replace("[Time]", string.Format("{0:d} {0:HH:mm}", dataTable.Rows[i]["SA_CONTACT_DT"]));
                                    body = body.Replace("[Company Name]", CompanyName);
                                    body = body.Replace("[Send Date]", System.DateTime.Now.ToShortDateString());
                                    // The subject fills only [Company Name].
                                    Subject = Subject.Replace("[Company Name]", CompanyName);

                                    service.Send(body, Subject, ToMails, ms);
                                    // SA_KEY identifies the appointment passed to AfterSend.
                                    service.AfterSend((int)Enums.RemindType.CustAppointment, dataTable.Rows[i]["SA_KEY"].ToString(), System.DateTime.Now.ToShortDateString());
                                }
                                catch (System.Exception e)
                                {
                                    SendMail.WriteLog(e.Message);
                                }
                            }
                        }
                    }
                }

                //客户收款邮件通知
                dataTable = service.GetMailInfo(1);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.GatheringCust);
                    if (MailModel != null)
                    {
                        if (service.GetRemindMail(Enums.MailTemplateLanguage.GatheringCust))
                        {
                            string CompanyName = service.GetCompanyName();
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                body = MailModel.SS_Mail_BodyTemplet;
                                Subject = MailModel.SS_Mail_SubjectTemplet;
                                try
                                {
                                    // A row is skipped when the trimmed address is blank or the
                                    // second acceptance item is "0". Unlike the birthday rule, any
                                    // other value sends: "1," splits into "1" and "", and "" is
                                    // not "0". A value without a comma throws inside the try, and
                                    // the row is logged and skipped.
                                    if (dataTable.Rows[i]["CCM_EMAIL"].ToString().Trim() == "" ||
                                       (dataTable.Rows[i]["CCM_ACCEPT_EMAIL"].ToString().Split(new char[] { ',' })[1]) == "0")
                                    {
                                        continue;
                                    }
                                    body = body.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                    // [Pay Items] takes the cnt column as text.
                                    body = body.Replace("[Pay Items]", dataTable.Rows[i]["cnt"].ToString().Trim());
                                    // SCP_PAY_AMT is parsed as a decimal using the current culture
                                    // and shown with thousands separators and two decimals: 1234.5
                                    // becomes "1,234.50". A non-numeric amount throws; the row is
                                    // logged and skipped.
                                    string Amount = decimal.Parse(dataTable.Rows[i]["SCP_PAY_AMT"].ToString().Trim()).ToString("#,##0.00");
                                    body = body.Replace("[Amount]", Amount);
                                    body = body.Replace("[Send Date]", System.DateTime.Now.ToShortDateString());
                                    body = body.Replace("[Company Name]", CompanyName);
                                    Subject = Subject.Replace("[Company Name]", CompanyName);

                                    ToMails = dataTable.Rows[i]["CCM_EMAIL"].ToString();

                                    service.Send(body, Subject, ToMails, ms);
                                    // The payment key scp_sc_no is passed with the
                                    // customer-payment remind type. The employee notice below
                                    // passes the same key with a different type.
                                    service.AfterSend((int)Enums.RemindType.Gathering_Cust, dataTable.Rows[i]["scp_sc_no"].ToString(), System.DateTime.Now.ToShortDateString());
                                }
                                catch (System.Exception e)
                                {
                                    SendMail.WriteLog(e.Message);
                                }
                            }
                        }
                    }
                }

                //雇员收到款项通知
                dataTable = service.GetMailInfo(2);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.GatheringEMP);
                    if (MailModel != null)
                    {
                        if (service.GetRemindMail(Enums.MailTemplateLanguage.GatheringEMP))
                        {
                            string CompanyName = service.GetCompanyName();
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                body = MailModel.SS_Mail_BodyTemplet;
                                Subject = MailModel.SS_Mail_SubjectTemplet;
                                try
                                {
                                    // The employee notice checks only that the trimmed emp_email
                                    // is non-empty, and it sends to that trimmed value.
                                    if (dataTable.Rows[i]["emp_email"].ToString().Trim() == "")
                                    {
                                        continue;
                                    }
                                    body = body.Replace("[Customer Name]", dataTable.Rows[i]["so_cust_name"].ToString().Trim());
                                    body = body.Replace("[Pay Items]", dataTable.Rows[i]["cnt"].ToString().Trim());
                                    string Amount = decimal.Parse(dataTable.Rows[i]["SCP_PAY_AMT"].ToString().Trim()).ToString("#,##0.00");
                                    body = body.Replace("[Amount]", Amount);
                                    // Here the subject fills [Customer Name]; the customer notice
                                    // above fills [Company Name] instead.
                                    Subject = Subject.Replace("[Customer Name]" , dataTable.Rows[i]["so_cust_name"].ToString().Trim());
                                    body = body.Replace("[Send Date]", System.DateTime.Now.ToShortDateString());
                                    body = body.Replace("[Company Name]", CompanyName);
                                    body = body.Replace("[Employee Name]" , dataTable.Rows[i]["EMP_NAME"].ToString().Trim());
                                    ToMails = dataTable.Rows[i]["emp_email"].ToString().Trim();

                                    service.Send(body, Subject, ToMails, ms);
                                    service.AfterSend((int)Enums.RemindType.Gathering_Saler, dataTable.Rows[i]["scp_sc_no"].ToString(), System.DateTime.Now.ToShortDateString());
                                }
                                catch (System.Exception e)
                                {
                                    SendMail.WriteLog(e.Message);
                                }
                            }
                        }
                    }
                }


                /***************** 2007-03-29 活动邮件提醒 **********************/
                #region 2007-03-29活动提醒
                dataTable = service.GetMailInfo(16);
                // The template is fetched before the rows are checked. Only a null table is
                // excluded, so an empty table simply runs no iterations.
                MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.Activity);
                if (MailModel != null && dataTable != null)
                {
                    if (service.GetRemindMail(Enums.MailTemplateLanguage.Activity))
                    {
                        string CompanyName = service.GetCompanyName();
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            body = MailModel.SS_Mail_BodyTemplet;
                            Subject = MailModel.SS_Mail_SubjectTemplet;
                            try
                            {
                                ToMails = dataTable.Rows[i]["EMP_EMAIL"].ToString();
                                // Rows with a null or empty EMP_EMAIL are passed over without
                                // sending.
                                if (!string.IsNullOrEmpty(ToMails))
                                {
                                    // If the body template is empty, no placeholders are replaced,
                                    // but the subject is still filled and the mail still goes out.
                                    if (!string.IsNullOrEmpty(body))
                                    {
                                        body = body.Replace("[ActivityNo]", dataTable.Rows[i]["ACT_KEY"].ToString().Trim());
                                        body = body.Replace("[ActivitySubject]", dataTable.Rows[i]["ACT_SUBJECT"].ToString().Trim());
                                        body = body.Replace("[Company Name]", CompanyName);
                                        body = body.Replace("[Send Date]", System.DateTime.Now.ToShortDateString());
                                        body = body.Replace("[Employee Name]", dataTable.Rows[i]["EMP_NAME"].ToString().Trim());
                                    }
                                    Subject = Subject.Replace("[ActivityNo]", dataTable.Rows[i]["ACT_KEY"].ToString().Trim());

                                    service.Send(body, Subject, ToMails, ms);
                                    // This AfterSend call also passes EMP_EMAIL's owner number,
                                    // EMP_EMP_NO, after the date.
                                    service.AfterSend((int)Enums.RemindType.Activity, dataTable.Rows[i]["ACT_KEY"].ToString().Trim(), System.DateTime.Now.ToShortDateString(), dataTable.Rows[i]["EMP_EMP_NO"].ToString());
                                }
                            }
                            catch (Exception e)
                            {
                                SendMail.WriteLog(e.Message);
                            }
                        }
                    }
                }
                #endregion


                //备忘录收件人通知
                dataTable = service.GetMailInfo(9);
                // The memo rows have no per-row try. An exception on any row leaves mailFunc,
                // which skips the remaining memo rows and both order-service categories; the
                // caller logs the message.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.Memo);
                    if (MailModel != null)
                    {
                        if (service.GetRemindMail(Enums.MailTemplateLanguage.Memo))
                        {
                            string CompanyName = service.GetCompanyName();
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                // The address is trimmed before the empty check, so an address
                                // made only of spaces is skipped.
                                ToMails = dataTable.Rows[i]["EMP_EMAIL"].ToString().Trim();
                                if (ToMails.Length == 0) continue;
                                body = MailModel.SS_Mail_BodyTemplet;
                                Subject = MailModel.SS_Mail_SubjectTemplet;
                                // [Title] is filled in both the subject and the body from
                                // MEMO_TITLE.
                                Subject = Subject.Replace("[Title]", dataTable.Rows[i]["MEMO_TITLE"].ToString().Trim());
                                body = body.Replace("[Title]", dataTable.Rows[i]["MEMO_TITLE"].ToString().Trim());
                                body = body.Replace("[Employee Name]", dataTable.Rows[i]["EMP_NAME"].ToString().Trim());
                                // MEMO_DT uses the same short-date plus 24-hour time format as
                                // appointments.
                                body = body.Replace("[Time]", string.Format("{0:d} {0:HH:mm}", dataTable.Rows[i]["MEMO_DT"]));
                                body = body.Replace("[Content]", dataTable.Rows[i]["MEMO_CONTENT"].ToString().Trim());
                                body = body.Replace("[Send Date]", System.DateTime.Now.ToShortDateString());
                                body = body.Replace("[Company Name]", CompanyName);
                                service.Send(body, Subject, ToMails, ms);
                                // MEMO_KEY identifies the memo passed to AfterSend.
                                service.AfterSend((int)Enums.RemindType.Memo, dataTable.Rows[i]["MEMO_KEY"].ToString(), System.DateTime.Now.ToShortDateString());
                            }
                        }
                    }
                }

                #region 签单产品服务邮件提醒
                // Salesperson notices for order-line service periods are addressed to EMP_EMAIL; a
                // row without an address is skipped.
                dataTable = service.GetMailInfo(12);//提醒业务员签单产品服务邮件
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.SO_ORDER_Service_ForSales);
                    if (MailModel != null)
                    {
                        if (service.GetRemindMail(Enums.MailTemplateLanguage.SO_ORDER_Service_ForSales))
                        {
                            string CompanyName = service.GetCompanyName();
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                body = MailModel.SS_Mail_BodyTemplet;
                                Subject = MailModel.SS_Mail_SubjectTemplet;
                                try
                                {
                                    ToMails = dataTable.Rows[i]["EMP_EMAIL"].ToString();
                                    if (ToMails.Length == 0)
                                    {
                                        continue;
                                    }

                                    //替换邮件中的关键字段
                                    body = body.Replace("[Salesman]", dataTable.Rows[i]["SO_Sales_Name"].ToString().Trim());
                                    body = body.Replace("[Order Number]", dataTable.Rows[i]["SO_ORDER_NO"].ToString().Trim());
                                    body = body.Replace("[Customer Name]", dataTable.Rows[i]["SO_CUST_NAME"].ToString().Trim());
                                    body = body.Replace("[Product Number]", dataTable.Rows[i]["PROD_PROD_NO"].ToString().Trim());
                                    body = body.Replace("[Product Name]", dataTable.Rows[i]["SOD_PROD_NAME"].ToString().Trim());
                                    // "{0:d}" renders only the short date for the service start
                                    // and end.
                                    body = body.Replace("[Service StartDate]", string.Format("{0:d}", dataTable.Rows[i]["SOD_PROD_SD"]));
                                    body = body.Replace("[Service EndDate]", string.Format("{0:d}", dataTable.Rows[i]["SOD_PROD_ED"]));
                                    body = body.Replace("[Company Name]", CompanyName);
                                    body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());

                                    // The subject placeholder is [Order No], while the body uses
                                    // [Order Number]; both are filled from SO_ORDER_NO.
                                    Subject = Subject.Replace("[Order No]", dataTable.Rows[i]["SO_ORDER_NO"].ToString().Trim());

                                    service.Send(body, Subject, ToMails, ms);
                                    // SOD_KEY, the order-line key, is recorded with the
                                    // salesperson remind type.
                                    service.AfterSend((int)Enums.RemindType.SO_Order_NotifySales, dataTable.Rows[i]["SOD_KEY"].ToString(), DateTime.Now.ToShortDateString());
                                }
                                catch (System.Exception e)
                                {
                                    SendMail.WriteLog(e.Message);
                                }
                            }
                        }
                    }

                }

                // Customer order-service notices check the template and the switch; they do not
                // check the row count first.
                dataTable = service.GetMailInfo(13);//提醒客户签单产品服务邮件
                MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.SO_ORDER_Service_ForCust);
                if (MailModel != null)
                {
                    if (service.GetRemindMail(Enums.MailTemplateLanguage.SO_ORDER_Service_ForCust))
                    {
                        string CompanyName = service.GetCompanyName();
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            body = MailModel.SS_Mail_BodyTemplet;
                            Subject = MailModel.SS_Mail_SubjectTemplet;
                            try
                            {
                                ToMails = dataTable.Rows[i]["CCM_EMAIL"].ToString();
                                // A row is skipped when the contact address is null or empty or
                                // the second CCM_ACCEPT_EMAIL item is "0". A value without a comma
                                // throws inside the try and is logged.
                                if (string.IsNullOrEmpty(ToMails) || dataTable.Rows[i]["CCM_ACCEPT_EMAIL"].ToString().Split(new char[] { ',' })[1] == "0")
                                {
                                    continue;
                                }
                                //替换相关关键词
                                body = body.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                body = body.Replace("[Product Name]", dataTable.Rows[i]["SOD_PROD_NAME"].ToString().Trim());
                                body = body.Replace("[Service StartDate]", string.Format("{0:d}", dataTable.Rows[i]["SOD_PROD_SD"]));
                                body = body.Replace("[Service EndDate]", string.Format("{0:d}", dataTable.Rows[i]["SOD_PROD_ED"]));
                                body = body.Replace("[Company Name]", CompanyName);
                                body = body.Replace("[Send Date]", DateTime.Now.ToShortDateString());

                                Subject = Subject.Replace("[Order No]", dataTable.Rows[i]["SO_ORDER_NO"].ToString().Trim());

                                service.Send(body, Subject, ToMails, ms);
                                // The same SOD_KEY is passed here with the customer remind type,
                                // so one order line can be recorded once for each recipient kind.
                                service.AfterSend((int)Enums.RemindType.SO_Order_NotifyCust, dataTable.Rows[i]["SOD_KEY"].ToString(), DateTime.Now.ToShortDateString());
                            }
                            catch (System.Exception e)
                            {
                                SendMail.WriteLog(e.Message);
                            }
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// For one database, sends SMS when an SMS setting exists. Scheduled messages from
        /// GetTimingSMS go first. Reminder categories follow the same chain as mailFunc, but with
        /// GetRemindSMS, SS_SMS_Templet, SendSMSBll.SendSMS and AfterSendSMS. Categories without a
        /// per-row try let a row failure leave the method, which skips every later category for
        /// this database on this pass.
        /// </summary>
        private void SMSFunc(string connectionStr)
        {
            SendMail service = new SendMail();
            service.ConnectionString = connectionStr;
            CRMService_MailSetting.SMSSetting ss = service.GetSMSSitting();
            // This runs before the SMS setting test, so it executes even when the database has no
            // SMS setting.
            service.CheckCustFollowupCycle();
            if (ss != null)
            {
                string tmpBody = "";
                string tmpMobiles = "";
                DataTable dataTable = new DataTable();
                MailTemplate MailModel = new MailTemplate();
                // One SendSMSBll, built from the same connection string, sends every message in
                // this call.
                SendSMSBll sendSMS = new SendSMSBll(connectionStr);
                dataTable = service.GetTimingSMS();
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Each scheduled row becomes an SMSRecord with its id, destination and
                    // content, and is handed to SendTimingSMS.
                    foreach (DataRow item in dataTable.Rows)
                    {
                        CRMService.SMSRecord sms = new CRMService.SMSRecord();
                        // SMS_ID must parse as an int. A failure leaves SMSFunc before any
                        // reminder category runs.
                        sms.SMS_ID = int.Parse(item["SMS_ID"].ToString());
                        sms.SMS_TO = item["SMS_TO"].ToString();
                        sms.SMS_CONTENT = item["SMS_CONTENT"].ToString();
                        sendSMS.SendTimingSMS(sms);
                    }
                }
                // checkBalance stays true for every SendSMS call in this method.
                bool checkBalance = true;
                dataTable = service.GetMailInfo(6);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // The contact birthday SMS reuses the e-mail birthday template and reads its
                    // SMS text.
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.CustBirthday);
                    if (MailModel != null)
                    {
                        if (service.GetRemindSMS(Enums.MailTemplateLanguage.CustBirthday))
                        {
                            string CompanyName = service.GetCompanyName();
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                tmpMobiles = dataTable.Rows[i]["CCM_MOBILE_PHONE"].ToString();
                                // CCM_ACCEPT_SMS follows the same comma rule as the e-mail flag.
                                // There is no try here, so a value without a comma ends SMSFunc.
                                string[] cs = dataTable.Rows[i]["CCM_ACCEPT_SMS"].ToString().Split(new char[] { ',' });

                                string sSendYear = cs[1];
                                
                                tmpBody = MailModel.SS_SMS_Templet;
                                tmpBody = tmpBody.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                tmpBody = tmpBody.Replace("[Company Name]", CompanyName);
                                // Sends only to a non-empty mobile whose second acceptance item is
                                // exactly "1".
                                if (tmpMobiles.Length > 0 && sSendYear == "1")
                                {
                                    if (ss != null)
                                    {
                                        sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                        service.AfterSendSMS((int)Enums.RemindType.CustBirthday, dataTable.Rows[i]["CCM_KEY"].ToString(), System.DateTime.Now.ToShortDateString());
                                    }
                                }
                            }
                        }
                    }
                }
                // The employee notice for a customer birthday uses the
                // CustBirthdayNotifiesEmployee template, but it is gated by the CustBirthday SMS
                // switch.
                dataTable = service.GetMailInfo(3);//员工通知提醒客户生日
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.CustBirthdayNotifiesEmployee);
                    if (MailModel != null)
                    {
                        if (service.GetRemindSMS(Enums.MailTemplateLanguage.CustBirthday))
                        {
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                tmpBody = MailModel.SS_SMS_Templet;
                                try
                                {
                                    // The mobile number is trimmed, and a blank one skips the row.
                                    tmpMobiles = dataTable.Rows[i]["EMP_MOBILE_PHONE_NO"].ToString().Trim();
                                    if (tmpMobiles == "")
                                    {
                                        continue;
                                    }
                                    tmpBody = tmpBody.Replace("[Customer Name]", dataTable.Rows[i]["CUS_NM_LINE"].ToString());
                                    tmpBody = tmpBody.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString());
                                    if (ss != null)
                                    {
                                        sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                        // This AfterSendSMS call passes the contact key and the
                                        // employee number before the date, unlike the
                                        // three-argument calls.
                                        service.AfterSendSMS((int)Enums.RemindType.CBNotifiesEmployee, dataTable.Rows[i]["CCM_KEY"].ToString(), dataTable.Rows[i]["EMP_EMP_NO"].ToString(), System.DateTime.Now.ToShortDateString());
                                    }
                                }
                                catch (System.Exception e)
                                {
                                    SendMail.WriteLog(e.Message);
                                }
                            }
                        }
                    }
                }
                // Appointment SMS go to the employee mobile and carry customer, contact, phone and
                // time details.
                dataTable = service.GetMailInfo(5);//客户约会当天的短信
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.CustAppointment);
                    if (MailModel != null)
                    {
                        if (service.GetRemindSMS(Enums.MailTemplateLanguage.CustAppointment))
                        {
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                tmpBody = MailModel.SS_SMS_Templet;
                                try
                                {
                                    tmpMobiles = dataTable.Rows[i]["EMP_MOBILE_PHONE_NO"].ToString().Trim();
                                    if (tmpMobiles == "")
                                    {
                                        continue;
                                    }
                                    tmpBody = tmpBody.Replace("[Customer Name]", dataTable.Rows[i]["CUS_NM_LINE"].ToString().Trim());
                                    tmpBody = tmpBody.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                    tmpBody = tmpBody.Replace("[Contact Tel]", dataTable.Rows[i]["CCM_TEL"].ToString().Trim());
                                    // The time uses the same short-date plus 24-hour format as the
                                    // appointment e-mail.
                                    tmpBody = tmpBody.Replace("[Time]", string.Format("{0:d} {0:HH:mm}", dataTable.Rows[i]["SA_CONTACT_DT"]));
                                    //账号验证
                                    if (ss != null)
                                    {
                                        sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                        service.AfterSendSMS((int)Enums.RemindType.CustAppointment, dataTable.Rows[i]["SA_KEY"].ToString(), System.DateTime.Now.ToShortDateString());
                                    }
                                }
                                catch (System.Exception e)
                                {
                                    SendMail.WriteLog(e.Message);
                                }
                            }
                        }
                    }
                }
                // The customer payment SMS has no per-row try. A non-numeric SCP_PAY_AMT, or a
                // CCM_ACCEPT_SMS value without a comma, ends SMSFunc; the caller logs the message.
                dataTable = service.GetMailInfo(7);//收到付款时，通知客户SMS
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.GatheringCust);
                    if (MailModel != null)
                    {
                        if (service.GetRemindSMS(Enums.MailTemplateLanguage.GatheringCust))
                        {
                            string CompanyName = service.GetCompanyName();
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                tmpBody = MailModel.SS_SMS_Templet;
                                tmpMobiles = dataTable.Rows[i]["CCM_MOBILE_PHONE"].ToString();
                                // The mobile number is not trimmed before the length check. A row
                                // is skipped when it is empty or the second acceptance item is
                                // "0".
                                if (tmpMobiles.Length == 0 || (dataTable.Rows[i]["CCM_ACCEPT_SMS"].ToString().Split(new char[] { ',' })[1]) == "0")
                                {
                                    continue;
                                }
                                tmpBody = tmpBody.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                tmpBody = tmpBody.Replace("[Pay Items]", dataTable.Rows[i]["cnt"].ToString().Trim());
                                // Same amount formatting as the e-mail: 1234.5 becomes "1,234.50".
                                string Amount = decimal.Parse(dataTable.Rows[i]["SCP_PAY_AMT"].ToString().Trim()).ToString("#,##0.00");
                                tmpBody = tmpBody.Replace("[Amount]", Amount);
                                tmpBody = tmpBody.Replace("[Company Name]", CompanyName);
                                //账号验证
                                if (ss != null)
                                {
                                    sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                    service.AfterSendSMS((int)Enums.RemindType.Gathering_Cust, dataTable.Rows[i]["scp_sc_no"].ToString(), System.DateTime.Now.ToShortDateString());
                                }
                            }
                        }
                    }
                }
                // The employee payment SMS fills only customer, item count and amount; it has no
                // per-row try.
                dataTable = service.GetMailInfo(8);//收到付款时，通知相关业务员SMS
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.GatheringEMP);
                    if (MailModel != null)
                    {
                        if (service.GetRemindSMS(Enums.MailTemplateLanguage.GatheringEMP))
                        {
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            { 
                                tmpBody = MailModel.SS_SMS_Templet;
                                tmpMobiles = dataTable.Rows[i]["EMP_MOBILE_PHONE_NO"].ToString();
                                if (tmpMobiles.Length == 0)
                                {
                                    continue;
                                }
                                tmpBody = tmpBody.Replace("[Customer Name]", dataTable.Rows[i]["so_cust_name"].ToString().Trim());
                                tmpBody = tmpBody.Replace("[Pay Items]", dataTable.Rows[i]["cnt"].ToString().Trim());
                                // A non-numeric amount here also ends SMSFunc for this database.
                                string Amount = decimal.Parse(dataTable.Rows[i]["SCP_PAY_AMT"].ToString().Trim()).ToString("#,##0.00");
                                tmpBody = tmpBody.Replace("[Amount]", Amount);
                                //账号验证
                                if (ss != null)
                                {
                                    sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                    service.AfterSendSMS((int)Enums.RemindType.Gathering_Saler, dataTable.Rows[i]["scp_sc_no"].ToString(), System.DateTime.Now.ToShortDateString());
                                }
                            }
                        }
                    }
                }

                // The memo SMS carries only the title and time.
                dataTable = service.GetMailInfo(10);//备忘录收件人短信通知
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.Memo);
                    if (MailModel != null)
                    {
                        if (service.GetRemindSMS(Enums.MailTemplateLanguage.Memo))
                        {
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                tmpBody = MailModel.SS_SMS_Templet;
                                tmpMobiles = dataTable.Rows[i]["EMP_MOBILE_PHONE_NO"].ToString();
                                if (tmpMobiles.Length == 0)
                                {
                                    continue;
                                }

                                tmpBody = tmpBody.Replace("[Title]", dataTable.Rows[i]["MEMO_TITLE"].ToString().Trim());
                                tmpBody = tmpBody.Replace("[Time]", string.Format("{0:d} {0:HH:mm}", dataTable.Rows[i]["MEMO_DT"]));
                                if (ss != null)
                                {
                                    sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                    service.AfterSendSMS((int)Enums.RemindType.Memo, dataTable.Rows[i]["MEMO_KEY"].ToString(), System.DateTime.Now.ToShortDateString());
                                }
                            }
                        }
                    }
                }


                //Start 客户联系周期
                dataTable = service.GetMailInfo(11);
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.Contactperiod);
                    if (MailModel != null)
                    {
                        if (service.GetRemindSMS(Enums.MailTemplateLanguage.Contactperiod))
                        {
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                tmpBody = MailModel.SS_SMS_Templet;
                                tmpMobiles = dataTable.Rows[i]["EMP_MOBILE_PHONE_NO"].ToString();
                                if (tmpMobiles.Length == 0)
                                {
                                    continue;
                                }

                                tmpBody = tmpBody.Replace("[Customer Name]", dataTable.Rows[i]["CUS_NM_LINE"].ToString().Trim());
                                tmpBody = tmpBody.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                tmpBody = tmpBody.Replace("[Contact Tel]", dataTable.Rows[i]["CCM_TEL"].ToString().Trim());
                                if (ss != null)
                                {
                                    sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                    service.AfterSendSMS((int)Enums.RemindType.Contactperiod, dataTable.Rows[i]["CUST_KEY"].ToString(), System.DateTime.Now.ToShortDateString());
                                }
                            }
                        }
                    }
                }
                //End 客户联系周期

                #region 签单产品
                //发送提醒签单产品服务给业务员
                dataTable = service.GetMailInfo(14);
                // The salesperson order-service SMS runs each row inside its own try, so one bad
                // row is logged and the rest continue.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.SO_ORDER_Service_ForSales);
                    
                    if (MailModel != null)
                    {
                        if (service.GetRemindSMS(Enums.MailTemplateLanguage.SO_ORDER_Service_ForSales))
                        {
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                try
                                {
                                    tmpBody = MailModel.SS_SMS_Templet;
                                    tmpMobiles = dataTable.Rows[i]["EMP_MOBILE_PHONE_NO"].ToString();
                                    if (tmpMobiles.Length == 0)
                                    {
                                        continue;
                                    }
                                    //替换字段
                                    tmpBody = tmpBody.Replace("[Cust Name]", dataTable.Rows[i]["SO_CUST_NAME"].ToString().Trim());
                                    tmpBody = tmpBody.Replace("[Order Number]", dataTable.Rows[i]["SO_ORDER_NO"].ToString().Trim());

                                    if (ss != null)
                                    {
                                        sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                        service.AfterSendSMS((int)Enums.RemindType.SO_Order_NotifySales, dataTable.Rows[i]["SOD_KEY"].ToString(), System.DateTime.Now.ToShortDateString());
                                    }
                                }
                                catch (System.Exception e)
                                {
                                    SendMail.WriteLog(e.Message);
                                }
                            }
                        }
                    }
                }
                //发送提醒签单产品服务给客户
                dataTable = service.GetMailInfo(15);
                // The template and switch are checked without testing the rows first, as in the
                // matching e-mail block.
                MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.SO_ORDER_Service_ForCust);

                if (MailModel != null)
                {
                    if (service.GetRemindSMS(Enums.MailTemplateLanguage.SO_ORDER_Service_ForCust))
                    {
                        string CompanyName = service.GetCompanyName();
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            try
                            {
                                string[] cs = dataTable.Rows[i]["CCM_ACCEPT_SMS"].ToString().Split(new char[] { ',' });
                                tmpBody = MailModel.SS_SMS_Templet;
                                tmpMobiles = dataTable.Rows[i]["CCM_MOBILE_PHONE"].ToString();
                                // The || short-circuits, so cs[1] is read only when the mobile is
                                // non-empty. A value without a comma then throws inside the try
                                // and is logged.
                                if (tmpMobiles.Length == 0 || cs[1] == "0")
                                {
                                    continue;
                                }
                                //替换联系人 客户名称 公司名
                                tmpBody = tmpBody.Replace("[Contact Name]", dataTable.Rows[i]["CCM_NAME"].ToString().Trim());
                                tmpBody = tmpBody.Replace("[Product Name]", dataTable.Rows[i]["SOD_PROD_NAME"].ToString().Trim());
                                tmpBody = tmpBody.Replace("[Company Name]", CompanyName);

                                if (ss != null)
                                {
                                    sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                    service.AfterSendSMS((int)Enums.RemindType.SO_Order_NotifyCust, dataTable.Rows[i]["SOD_KEY"].ToString(), System.DateTime.Now.ToShortDateString());
                                }
                            }
                            catch (System.Exception e)
                            {
                                SendMail.WriteLog(e.Message);
                            }
                        }
                    }
                }

                #endregion

                
                /************* 2007-03-29 活动短信提醒 *************/
                dataTable = service.GetMailInfo(17);
                // The activity SMS fills only [ActivitySubject]. A null row table skips the block,
                // and an empty one runs no iterations.
                MailModel = service.GetMsgModel(Enums.MailTemplateLanguage.Activity);

                if (MailModel != null && dataTable != null)
                {
                    if (service.GetRemindSMS(Enums.MailTemplateLanguage.Activity))
                    {
                        string CompanyName = service.GetCompanyName();
                        for (int i = 0; i < dataTable.Rows.Count; i++)
                        {
                            tmpBody = MailModel.SS_SMS_Templet;
                            try
                            {
                                tmpBody = MailModel.SS_SMS_Templet;
                                tmpMobiles = dataTable.Rows[i]["EMP_MOBILE_PHONE_NO"].ToString();
                                if (tmpMobiles.Length == 0)
                                {
                                    continue;
                                }
                                
                                tmpBody = tmpBody.Replace("[ActivitySubject]", dataTable.Rows[i]["ACT_SUBJECT"].ToString().Trim());

                                if (ss != null)
                                {
                                    sendSMS.SendSMS(tmpMobiles, tmpBody, checkBalance);
                                    // This variant takes the activity key, the date, then
                                    // EMP_EMP_NO.
                                    service.AfterSendSMSWithEmpNo((int)Enums.RemindType.Activity, dataTable.Rows[i]["ACT_KEY"].ToString().Trim(), System.DateTime.Now.ToShortDateString(), dataTable.Rows[i]["EMP_EMP_NO"].ToString());
                                }
                            }
                            catch (System.Exception e)
                            {
                                SendMail.WriteLog(e.Message);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Sends one queued recipient per tick, using the row's DBString to reach its database.
        /// Ticks arrive on thread-pool threads, independently of the polling pass that builds the
        /// queue.
        /// </summary>
        private void SpecialEmailSendTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Ticks with no queued batch do nothing. That covers the time from startup, when
                // the timer is already enabled at 30 seconds, to the first queued mail.
                if (specialMailTable != null && specialMailTable.Rows.Count > 0)
                {
                    DataRow dr = specialMailTable.Rows[specialMailSendIndex];
                    SendMail service = new SendMail();
                    service.ConnectionString = dr["DBString"].ToString();
                    // The employee's own mail setting is tried first, falling back to the database
                    // default.
                    CRMService_MailSetting.MailSetting ms = service.GetMaill_Setting(dr["EmpNo"].ToString());
                    if (ms == null)
                    {
                        ms = service.GetMaill_Setting();
                    }
                    #region //普通邮件
                    // A BodyFormat of "0" sends plain text; any other stored number sends HTML.
                    bool isHTMLFormat = dr["BodyFormat"].ToString().Equals("0") ? false : true;
                    // If this throws, the index is not advanced, so the same recipient is tried
                    // again on the next tick.
                    service.MailSendWithAttachment(dr["Body"].ToString(), dr["Subject"].ToString(), dr["To"].ToString(), ms, dr["Attachments"].ToString(), isHTMLFormat);
                    #endregion
                    specialMailSendIndex++;
                    // Example with three recipients: ticks send rows 0, 1 and 2. After the third,
                    // the index is 3, equal to the row count, so the batch ends and the next
                    // mailFunc pass can queue another stored mail.
                    if (specialMailSendIndex == specialMailTable.Rows.Count)
                    {
                        // The key comes from the last row; every row in a batch carries the same
                        // key.
                        service.UpdateStoreMailStatus(1, int.Parse(dr["Key"].ToString()));
                        specialMailSendIndex = -1;
                        specialMailTable = null;
                        SpecialEmailSendTimer.Stop();

                    }
                }
            }
            catch (System.Exception ex)
            {
                SendMail.WriteLog( ex.Message);
            }

        }

    }
}
