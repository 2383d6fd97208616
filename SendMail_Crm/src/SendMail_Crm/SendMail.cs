/*
 * Reads mail and SMS settings, message templates, queued mail and timed SMS from a database, sends
 * mail over SMTP with System.Net.Mail, and writes back send status, reminder rows and log records.
 * Nearly every query goes through GetConnection, which builds a new connection from the
 * ConnectionString property, so that property must be set before those calls; GetAllConnectionStr
 * instead uses the ConnectStr app setting to read a list of connection strings. The queued-mail
 * methods fit together: GetStoreMail returns a due message whose key feeds GetStoreMailContent and
 * GetStoreMailAttachments, the attachment string has the semicolon form MailSendWithAttachment
 * splits, and UpdateStoreMailStatus moves the row out of status 0 so it is not returned again.
 * Most methods catch exceptions, append the message to log.txt beside the executable and return
 * null, false, 0 or an empty string; a few, such as DelOldData, GetRemindMail, GetRemindSMS and
 * Delete, let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Security;
using System.Net.Mail;
using System.IO;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using DL.DataManager;
using System.Windows.Forms;
using System.Configuration;
using CRMService;


namespace SendMail_Crm
{
    public class SendMail
    {
        /// <summary>
        /// Read once at construction and used only by GetAllConnectionStr. If the ConnectStr key is
        /// missing, ToString throws from the constructor, so no instance can be created without it.
        /// </summary>
        private string connectionStr = ConfigurationManager.AppSettings["ConnectStr"].ToString().Trim();
        /// <summary>
        /// Seconds, not milliseconds: both send methods multiply by 1000 for SmtpClient.Timeout, so
        /// a setting of 30 becomes 30000 ms. A missing or non-integer value throws from the
        /// constructor.
        /// </summary>
        private int sendMailTimeOut = int.Parse(ConfigurationManager.AppSettings["SendMailTimeOut"].ToString().Trim());
        public CRMService.Enums.ProdType ProdTyp = CRMService.Enums.ProdType.CRMSService;
        /// <summary>
        /// Used by GetConnection and so by nearly every query. It starts empty, so ConnectionString
        /// must be assigned before any database method other than GetAllConnectionStr and
        /// GetSwitchOfSMSContent(string).
        /// </summary>
        private string connectionString = "";

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// Appends one line to log.txt in the startup folder and creates the file on first use. I/O
        /// failures are swallowed, so a call from inside a catch block never raises a second
        /// exception. The file is opened and closed on each call, so nothing stays locked between
        /// calls.
        /// </summary>
        public void log(String content)
        {
            try
            {
                StreamWriter sr;
                string logFile = Application.StartupPath + "\\log.txt";
                if (!File.Exists(logFile))
                {
                    sr = File.CreateText(logFile);
                }
                else
                {
                    sr = File.AppendText(logFile);
                }
                sr.WriteLine(content);
                sr.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Static form of log that writes to the same file, for callers without an instance.
        /// </summary>
        public static void WriteLog(String content)
        {
            try
            {
                StreamWriter sr;
                string logFile = Application.StartupPath + "\\log.txt";
                if (!File.Exists(logFile))
                {
                    sr = File.CreateText(logFile);
                }
                else
                {
                    sr = File.AppendText(logFile);
                }
                sr.WriteLine(content);
                sr.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a UTF-8 message from the given mail setting, attaches each file named in the
        /// semicolon-separated list and sends it synchronously. Returns true only after Send
        /// returns. Any failure (bad port, unreadable attachment, SMTP error, timeout) is logged
        /// and returns false, and nothing is retried.
        /// </summary>
        public bool MailSendWithAttachment(string Body, string Subject, string to, CRMService_MailSetting.MailSetting model, string attachment, bool isBodyHtml)
        {
            try
            {
                SmtpClient smtpclient = new SmtpClient(model.HOST, Convert.ToInt32(model.PORT));
                smtpclient.Credentials = new NetworkCredential(model.LOGIN, model.PASSOWORD);
                MailMessage message = new MailMessage();
                message.From = new MailAddress(model.REPLYADDRESS, model.DISPLAYNAME);
                message.SubjectEncoding = System.Text.Encoding.UTF8;
                message.Subject = Subject;
                message.BodyEncoding = System.Text.Encoding.UTF8;
                message.IsBodyHtml = isBodyHtml;
                message.Body = Body;
                // MailAddressCollection.Add accepts a comma-separated list, so several recipients
                // can be passed in this one string.
                message.To.Add(to);
                // Attachment names are resolved against the RemotePath setting, and a backslash is
                // added when it is missing, so "C:\files" plus "a.pdf" gives "C:\files\a.pdf". An
                // empty RemotePath makes Substring(-1) throw, which reaches the catch and returns
                // false.
                string path = ConfigurationManager.AppSettings["RemotePath"].Trim();
                if (path.Substring(path.Length - 1) != "\\")
                {
                    path += "\\";
                }
                // GetStoreMailAttachments ends its list with ';', so "a.pdf;b.doc;" splits into
                // three items and the trailing empty one is skipped below. A null attachment
                // throws here and the method returns false; pass "" when there are no attachments.
                string[] strAttachmentPath = attachment.Split(';');
                for (int i = 0; i < strAttachmentPath.Length; i++)
                {
                    if (!string.IsNullOrEmpty(strAttachmentPath[i]))
                        message.Attachments.Add(new Attachment(path + strAttachmentPath[i]));
                }
                smtpclient.Timeout = sendMailTimeOut * 1000;
                smtpclient.Send(message);
                return true;
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Does not report the result: delivery failures show up only in the log, never to the
        /// caller.
        /// </summary>
        public void Send(string Body, string Subject, string ToAddr, CRMService_MailSetting.MailSetting model)
        {
            MailSend(model, Body, Subject, ToAddr);
        }

        /// <summary>
        /// Same steps as MailSendWithAttachment for one plain-text message without attachments.
        /// Errors are logged and swallowed.
        /// </summary>
        private void MailSend(CRMService_MailSetting.MailSetting model, string Body, string Subject, string ToAddr)
        {
            try
            {
                SmtpClient client = new SmtpClient(model.HOST, Convert.ToInt32(model.PORT));
                client.Credentials = new NetworkCredential(model.LOGIN, model.PASSOWORD);
                MailMessage message = new MailMessage();
                message.From = new MailAddress(model.REPLYADDRESS, model.DISPLAYNAME);
                message.To.Add(ToAddr);
                message.SubjectEncoding = System.Text.Encoding.UTF8;
                message.Subject = Subject;
                message.BodyEncoding = System.Text.Encoding.UTF8;
                message.IsBodyHtml = false;
                message.Body = Body;
                client.Timeout = sendMailTimeOut * 1000;
                client.Send(message);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }

        /// <summary>
        /// Returns the SMS rows with status 2 whose scheduled time has passed on the database
        /// server's clock. A row stays eligible until UpdateTimingSMSStatus moves it off status 2,
        /// so without that call it comes back on every pass. Returns null on error, which differs
        /// from an empty table.
        /// </summary>
        public DataTable GetTimingSMS()
        {
            try
            {
                string cmdText = @"SELECT SMS_ID,SMS_CONTENT,SMS_TO FROM dbo.SMS_RECORD WHERE SMS_STATUS_CD=2 AND SMS_SEND_DT<=GETDATE()";
                return DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.Text, cmdText).Tables[0];
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return null;
            }
        }

        public void UpdateTimingSMSStatus(int paraId, int paraStatus)
        {
            try
            {
                // Both values are ints, so formatting them into the SQL only produces digits.
                // SMS_SEND_DT is overwritten with the server's current time, which replaces the
                // original schedule with the time of the status change.
                string cmdText = string.Format(@"UPDATE dbo.SMS_RECORD SET SMS_STATUS_CD={0},SMS_SEND_DT=GETDATE() WHERE SMS_ID={1}", paraStatus, paraId);
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, cmdText);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }

        /// <summary>
        /// Runs UP_CRM62MailContent for who and today's date. Returns its first result table, or
        /// null when there is no table or on error.
        /// </summary>
        public DataTable GetMailInfo(int who)
        {
            try
            {
                SqlParameter[] para = new SqlParameter[] 
                {
                    new SqlParameter("@who",System.Data.SqlDbType.Int),
                    new SqlParameter("@CurrentDT",System.Data.SqlDbType.DateTime)
                };
                para[0].Value = who;
                // Drops the time of day: a call at 14:35 passes that same day at 00:00. The round
                // trip uses the current culture both ways, so the string parses back.
                para[1].Value = Convert.ToDateTime(DateTime.Now.ToShortDateString());
                DataSet dsResult = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.StoredProcedure, "UP_CRM62MailContent", para);
                if (dsResult != null && dsResult.Tables.Count > 0)
                    return dsResult.Tables[0];
                return null;
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Records in sys_remind that a mail reminder of the given type was sent for relationKey on
        /// date DT, with RMD_RECEIVED_FG set to 1. If DT is empty or does not parse as a date, the
        /// method returns without writing or logging; other failures are logged.
        /// </summary>
        public void AfterSend(int type, string relationKey, string DT)
        {
            try
            {
                if (DT == "") { return; }
                try
                {
                    // Only the date is kept, so an input of 16:20 on some day is stored as
                    // midnight of that day, which DelOldData then compares against. A null DT
                    // passes the "" test: Convert.ToDateTime(null) gives DateTime.MinValue, which
                    // is below the SQL datetime range, so the insert fails and the error is
                    // logged.
                    DT = Convert.ToDateTime(DT).ToShortDateString();
                }
                catch
                {
                    return;
                }
                string sqlstr = @" insert into sys_remind(rmd_type,rmd_start_dt,rmd_cust_key,RMD_RECEIVED_FG) values(@type,@currentdt,@key,1)";
                SqlParameter[] arrPara = new SqlParameter[] 
                {
                    new SqlParameter("@type",System.Data.SqlDbType.Int),
                    new SqlParameter("@currentdt",System.Data.SqlDbType.DateTime),
                    new SqlParameter("@key",System.Data.SqlDbType.NVarChar,18)
                };
                arrPara[0].Value = type;
                arrPara[1].Value = DT;
                arrPara[2].Value = relationKey;
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sqlstr, arrPara);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }
        /// <summary>
        /// Same as the three-argument AfterSend, but also writes empNo to RMD_EMP_ID.
        /// </summary>
        public void AfterSend(int type, string relationKey, string DT, string empNo)
        {
            try
            {
                if (DT == "") { return; }
                try
                {
                    DT = Convert.ToDateTime(DT).ToShortDateString();
                }
                catch
                {
                    return;
                }
                string sqlstr = @" insert into sys_remind(rmd_type,rmd_start_dt,rmd_cust_key,RMD_RECEIVED_FG,RMD_EMP_ID) values(@type,@currentdt,@key,1,@RMD_EMP_ID)";
                SqlParameter[] arrPara = new SqlParameter[] 
                {
                    new SqlParameter("@type",System.Data.SqlDbType.Int),
                    new SqlParameter("@currentdt",System.Data.SqlDbType.DateTime),
                    new SqlParameter("@key",System.Data.SqlDbType.NVarChar,18),
                    new SqlParameter("@RMD_EMP_ID",System.Data.SqlDbType.NVarChar,18)
                };
                arrPara[0].Value = type;
                arrPara[1].Value = DT;
                arrPara[2].Value = relationKey;
                arrPara[3].Value = empNo;
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sqlstr, arrPara);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }
        /// <summary>
        /// Inserts a mail history row stamped with the client's DateTime.Now and the given status.
        /// Returns 1 after the insert, or 0 after a logged failure.
        /// </summary>
        public int MailOnRecord(string StrRecipient, string strTitle, string strContent, string strAttachment, string strAddressor, int status)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" INSERT INTO dbo.MAIL_RECORD ");
            strSql.Append(" ( MAIL_SUBJECT, MAIL_CONTENT, MAIL_TO, MAIL_CREATEBY, MAIL_DT,MAIL_ATTACHMENT_IS,MAIL_ATTACHMENT_LIST,MAIL_STATUS_CD) ");
            strSql.Append(" VALUES ( @MAIL_SUBJECT,@MAIL_CONTENT,@MAIL_TO,@MAIL_CREATEBY,@MAIL_DT,@MAIL_ATTACHMENT_IS,@MAIL_ATTACHMENT_LIST,@MAIL_STATUS_CD) ");
            SqlParameter[] parameters = new SqlParameter[] 
        {
            new SqlParameter(  "@MAIL_SUBJECT", SqlDbType.NVarChar,200),
            new SqlParameter(  "@MAIL_CONTENT", SqlDbType.NText),
            new SqlParameter(  "@MAIL_TO",SqlDbType.NVarChar,1000),
            new SqlParameter(  "@MAIL_CREATEBY",  SqlDbType.NVarChar,20),
            new SqlParameter(  "@MAIL_DT", SqlDbType.DateTime),
            new SqlParameter(  "@MAIL_ATTACHMENT_IS", SqlDbType.Int),
            new SqlParameter(  "@MAIL_ATTACHMENT_LIST", SqlDbType.NVarChar,1000),
            new SqlParameter(  "@MAIL_STATUS_CD", SqlDbType.Int)
        };
            parameters[0].Value = strTitle;
            parameters[1].Value = strContent;
            parameters[2].Value = StrRecipient;
            parameters[3].Value = strAddressor;
            parameters[4].Value = DateTime.Now;
            // Only exactly "" counts as no attachments: "a.pdf;" gives 1, and so does null,
            // because null == "" is false.
            parameters[5].Value = strAttachment == "" ? 0 : 1;
            parameters[6].Value = strAttachment;
            parameters[7].Value = status;
            try
            {
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, strSql.ToString(), parameters);
                return 1;
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// SMS counterpart of AfterSend with the same date handling. It sets RMD_RECEIVED_SMS_FG to
        /// 1 and does not set RMD_RECEIVED_FG.
        /// </summary>
        public void AfterSendSMS(int type, string relationKey, string DT)
        {
            try
            {
                if (DT == "") { return; }
                try
                {
                    DT = Convert.ToDateTime(DT).ToShortDateString();
                }
                catch
                {
                    return;
                }
                string sqlstr = @" insert into sys_remind(rmd_type,rmd_start_dt,rmd_cust_key,RMD_RECEIVED_SMS_FG) values(@type,@currentdt,@key,1)";
                SqlParameter[] arrPara = new SqlParameter[] 
                {
                    new SqlParameter("@type",System.Data.SqlDbType.Int),
                    new SqlParameter("@currentdt",System.Data.SqlDbType.DateTime),
                    new SqlParameter("@key",System.Data.SqlDbType.NVarChar,18)
                };
                arrPara[0].Value = type;
                arrPara[1].Value = DT;
                arrPara[2].Value = relationKey;
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sqlstr, arrPara);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }

        /// <summary>
        /// Writes the same columns as the four-argument AfterSendSMS, but takes the date third and
        /// the employee fourth.
        /// </summary>
        public void AfterSendSMSWithEmpNo(int type, string relationKey, string DT, string empNo)
        {
            try
            {
                if (DT == "") { return; }
                try
                {
                    DT = Convert.ToDateTime(DT).ToShortDateString();
                }
                catch
                {
                    return;
                }
                string sqlstr = @" insert into sys_remind(rmd_type,rmd_start_dt,rmd_cust_key,RMD_RECEIVED_SMS_FG,RMD_EMP_ID) values(@type,@currentdt,@key,1,@RMD_EMP_ID)";
                SqlParameter[] arrPara = new SqlParameter[] 
                {
                    new SqlParameter("@type",System.Data.SqlDbType.Int),
                    new SqlParameter("@currentdt",System.Data.SqlDbType.DateTime),
                    new SqlParameter("@key",System.Data.SqlDbType.NVarChar,18),
                    new SqlParameter("@RMD_EMP_ID",System.Data.SqlDbType.NVarChar,18)
                };
                arrPara[0].Value = type;
                arrPara[1].Value = DT;
                arrPara[2].Value = relationKey;
                arrPara[3].Value = empNo;
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sqlstr, arrPara);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }

        /// <summary>
        /// Deletes sys_remind rows of the listed types that are flagged as sent by mail or SMS and
        /// whose start date is at least three days before the client's current time. For example,
        /// at 09:00 on the 10th the cutoff is 09:00 on the 7th: a row dated the 7th (midnight, as
        /// the AfterSend methods store it) is removed, and one dated the 8th is kept. Errors reach
        /// the caller.
        /// </summary>
        public void DelOldData()
        {
            SqlParameter arr = new SqlParameter("@dt", System.Data.SqlDbType.DateTime);
            arr.Value = System.DateTime.Now;
            string sql = "delete from sys_remind where rmd_type in (1,2,3,12,13,14,15) and (RMD_RECEIVED_SMS_FG=1 or RMD_RECEIVED_FG=1) and rmd_start_dt <=DATEADD(day,-3,@dt)";
            DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sql, arr);
        }
        /// <summary>
        /// relationKey2 goes into RMD_EMP_ID, the same column AfterSendSMSWithEmpNo fills, but here
        /// the date comes last. All four arguments are strings, so swapping the two methods
        /// compiles. A swapped call then usually fails the date parse and returns without writing
        /// anything.
        /// </summary>
        public void AfterSendSMS(int type, string relationKey, string relationKey2, string DT)
        {
            try
            {
                if (DT == "") { return; }
                try
                {
                    DT = Convert.ToDateTime(DT).ToShortDateString();
                }
                catch
                {
                    return;
                }
                string sqlstr = @" insert into sys_remind(rmd_type,rmd_start_dt,rmd_cust_key,RMD_EMP_ID,RMD_RECEIVED_SMS_FG) values(@type,@currentdt,@key,@key2,1)";
                SqlParameter[] arrPara = new SqlParameter[] 
                {
                    new SqlParameter("@type",System.Data.SqlDbType.Int),
                    new SqlParameter("@currentdt",System.Data.SqlDbType.DateTime),
                    new SqlParameter("@key",System.Data.SqlDbType.NVarChar,18),
                    new SqlParameter("@key2",System.Data.SqlDbType.NVarChar,18)
                };
                arrPara[0].Value = type;
                arrPara[1].Value = DT;
                arrPara[2].Value = relationKey;
                arrPara[3].Value = relationKey2;
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sqlstr, arrPara);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }

        #region --Common--

        /// <summary>
        /// Returns a new, unopened connection on each call.
        /// </summary>
        public SqlConnection GetConnection()
        {
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// 获取所有公司库连接字符串
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllConnectionStr()
        {
            // Uses the ConnectStr setting rather than ConnectionString, so it works before
            // ConnectionString is set. Returns OR_DB_CONN from every ONLINE_REG row; errors reach
            // the caller.
            string strCmd = @" SELECT OR_DB_CONN FROM ONLINE_REG ";
            return DataAccess.ExecuteDataset(connectionStr, CommandType.Text, strCmd);
        }

        /// <summary>
        /// Returns the first enabled Mail_Setting row together with the send interval from the
        /// SYS_INFO row whose id is Enums.SysConfig.SendMailInterval. Returns null when no row is
        /// enabled or on any error.
        /// </summary>
        public CRMService_MailSetting.MailSetting GetMaill_Setting()
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                // With TOP 1 and no ORDER BY, the query does not fix which row is returned when
                // several are enabled.
                strSql.Append("select  top 1 DISPLAYNAME,HOST,PORT,LOGIN,PASSOWORD,Mail_Setting.MAILINFO_KEY,MAILINFO_NAME,ENABLE,REPLYADDRESS,(SELECT TOP 1 SYS_VALUE FROM dbo.SYS_INFO WHERE SYS_ID=@SYS_ID) MAILINFO_INTERVAL from Mail_Setting ");
                strSql.Append(" where ENABLE=1 ");
                CRMService_MailSetting.MailSetting model = new CRMService_MailSetting.MailSetting();
                SqlParameter[] par = new SqlParameter[]{
                    new SqlParameter("@SYS_ID",(int)Enums.SysConfig.SendMailInterval)
                };
                DataSet ds = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.Text, strSql.ToString(),par);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    model.DISPLAYNAME = ds.Tables[0].Rows[0]["DISPLAYNAME"].ToString();
                    model.HOST = ds.Tables[0].Rows[0]["HOST"].ToString();
                    // An empty PORT or ENABLE value leaves the model's default in place instead of
                    // failing the parse.
                    if (ds.Tables[0].Rows[0]["PORT"].ToString() != "")
                    {
                        model.PORT = int.Parse(ds.Tables[0].Rows[0]["PORT"].ToString());
                    }
                    model.LOGIN = ds.Tables[0].Rows[0]["LOGIN"].ToString();
                    model.PASSOWORD = ds.Tables[0].Rows[0]["PASSOWORD"].ToString();
                    model.MAILINFO_KEY = ds.Tables[0].Rows[0]["MAILINFO_KEY"].ToString();
                    model.MAILINFO_NAME = ds.Tables[0].Rows[0]["MAILINFO_NAME"].ToString();
                    if (ds.Tables[0].Rows[0]["ENABLE"].ToString() != "")
                    {
                        model.ENABLE = int.Parse(ds.Tables[0].Rows[0]["ENABLE"].ToString());
                    }
                    model.REPLYADDRESS = ds.Tables[0].Rows[0]["REPLYADDRESS"].ToString();
                    // Parsed with no emptiness check: if the SYS_INFO row is missing, the subquery
                    // yields NULL, which becomes "" and throws FormatException. The whole method
                    // then returns null even when the mail row itself is fine.
                    model.Interval = int.Parse(ds.Tables[0].Rows[0]["MAILINFO_INTERVAL"].ToString());
                    return model;
                }
                return null;
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 根据员工编号取邮件配置
        /// </summary>
        /// <param name="employeeNo"></param>
        /// <returns></returns>
        public CRMService_MailSetting.MailSetting GetMaill_Setting(string employeeNo)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select  top 1 DISPLAYNAME,HOST,PORT,LOGIN,PASSOWORD,MAILINFO_KEY,MAILINFO_NAME,ENABLE,REPLYADDRESS from EMPLOYEE_Mail_Setting ");
                strSql.Append(" where ENABLE=1 and EMP_NO=@EMP_NO");
                CRMService_MailSetting.MailSetting model = new CRMService_MailSetting.MailSetting();
                SqlParameter[] par = new SqlParameter[]{
                    new SqlParameter("@EMP_NO",(object)employeeNo ?? DBNull.Value)
                };
                DataSet ds = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.Text, strSql.ToString(), par);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    model.DISPLAYNAME = ds.Tables[0].Rows[0]["DISPLAYNAME"].ToString();
                    model.HOST = ds.Tables[0].Rows[0]["HOST"].ToString();
                    if (ds.Tables[0].Rows[0]["PORT"].ToString() != "")
                    {
                        model.PORT = int.Parse(ds.Tables[0].Rows[0]["PORT"].ToString());
                    }
                    model.LOGIN = ds.Tables[0].Rows[0]["LOGIN"].ToString();
                    model.PASSOWORD = ds.Tables[0].Rows[0]["PASSOWORD"].ToString();
                    model.MAILINFO_KEY = ds.Tables[0].Rows[0]["MAILINFO_KEY"].ToString();
                    model.MAILINFO_NAME = ds.Tables[0].Rows[0]["MAILINFO_NAME"].ToString();
                    if (ds.Tables[0].Rows[0]["ENABLE"].ToString() != "")
                    {
                        model.ENABLE = int.Parse(ds.Tables[0].Rows[0]["ENABLE"].ToString());
                    }
                    model.REPLYADDRESS = ds.Tables[0].Rows[0]["REPLYADDRESS"].ToString();
                    model.Interval = 0;
                    return model;
                }
                return null;
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 取短信配置设置
        /// </summary>
        /// <returns></returns>
        public CRMService_MailSetting.SMSSetting GetSMSSitting()
        {
            try
            {
                string sql = "SELECT TOP 1 SMS_LOGINID,SMS_LOGINPWD,SMS_TYPE FROM SMS_SETTING WHERE SMS_ENABLE=1";
                CRMService_MailSetting.SMSSetting model = new CRMService_MailSetting.SMSSetting();
                DataSet ds = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.Text, sql);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    model.LOGIN = ds.Tables[0].Rows[0]["SMS_LOGINID"].ToString();
                    model.PASSOWORD = ds.Tables[0].Rows[0]["SMS_LOGINPWD"].ToString();
                    // An empty or NULL SMS_TYPE makes Convert.ToInt32("") throw, and the method
                    // returns null. The enum cast does not check that the number is a defined
                    // member, so an unknown number passes through unchanged.
                    model.TYPE = (CRMService_MailSetting.SMSSetting.SmsType)Convert.ToInt32(ds.Tables[0].Rows[0]["SMS_TYPE"].ToString());
                    return model;
                }
                return null;
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the number of enabled SMS settings. It returns 0 both when there are none and on
        /// error, so 0 alone does not tell the two apart.
        /// </summary>
        public int IsExistsSetting()
        {
            try
            {
                string sql = @"SELECT COUNT(1) FROM SMS_SETTING WHERE SMS_ENABLE=1";
                object o = DataAccess.ExecuteScalar(GetConnection(), System.Data.CommandType.Text, sql);
                if (o != null)
                {
                    // Convert.ToInt16 overflows for counts above 32767, and the catch turns that
                    // into 0.
                    return Convert.ToInt16(o);
                }
                else
                {
                    return 0;
                }
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Loads the SET_REMID_MSG template row for the given class id, sent as a SmallInt. Returns
        /// null when there is no row or on error.
        /// </summary>
        public CRMService.MailTemplate GetMsgModel(CRMService.Enums.MailTemplateLanguage SS_Class_ID)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select  top 1 SS_Class_ID,SS_Mail_SubjectTemplet,SS_Mail_SubjectConfig,SS_Mail_BodyContent,SS_Mail_BodyTemplet,SS_Mail_BodyConfig,SS_Class_Name,SS_SMS_FG,SS_Mail_FG,SS_Content_Edit_FG,SS_SMS_Content,SS_SMS_Templet,SS_SMS_Config,SS_Mail_Subject from SET_REMID_MSG ");
                strSql.Append(" where SS_Class_ID=@SS_Class_ID ");
                SqlParameter[] Parameters = {
                                             new SqlParameter("@SS_Class_ID",SqlDbType.SmallInt)};
                Parameters[0].Value = (int)SS_Class_ID;
                CRMService.MailTemplate model = new CRMService.MailTemplate();
                DataSet ds = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.Text, strSql.ToString(), Parameters);
                // There is no null check on ds, so a null result throws and the catch returns
                // null.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Numeric columns are parsed only when non-empty, so NULL leaves the model's
                    // default; NULL text columns become "" through ToString.
                    if (ds.Tables[0].Rows[0]["SS_Class_ID"].ToString() != "")
                    {
                        model.SS_Class_ID = int.Parse(ds.Tables[0].Rows[0]["SS_Class_ID"].ToString());
                    }
                    model.SS_Mail_SubjectTemplet = ds.Tables[0].Rows[0]["SS_Mail_SubjectTemplet"].ToString();
                    model.SS_Mail_SubjectConfig = ds.Tables[0].Rows[0]["SS_Mail_SubjectConfig"].ToString();
                    model.SS_Mail_BodyContent = ds.Tables[0].Rows[0]["SS_Mail_BodyContent"].ToString();
                    model.SS_Mail_BodyTemplet = ds.Tables[0].Rows[0]["SS_Mail_BodyTemplet"].ToString();
                    model.SS_Mail_BodyConfig = ds.Tables[0].Rows[0]["SS_Mail_BodyConfig"].ToString();
                    model.SS_Class_Name = ds.Tables[0].Rows[0]["SS_Class_Name"].ToString();
                    if (ds.Tables[0].Rows[0]["SS_SMS_FG"].ToString() != "")
                    {
                        model.SS_SMS_FG = int.Parse(ds.Tables[0].Rows[0]["SS_SMS_FG"].ToString());
                    }
                    if (ds.Tables[0].Rows[0]["SS_Mail_FG"].ToString() != "")
                    {
                        model.SS_Mail_FG = int.Parse(ds.Tables[0].Rows[0]["SS_Mail_FG"].ToString());
                    }
                    if (ds.Tables[0].Rows[0]["SS_Content_Edit_FG"].ToString() != "")
                    {
                        model.SS_Content_Edit_FG = int.Parse(ds.Tables[0].Rows[0]["SS_Content_Edit_FG"].ToString());
                    }
                    model.SS_SMS_Content = ds.Tables[0].Rows[0]["SS_SMS_Content"].ToString();
                    model.SS_SMS_Templet = ds.Tables[0].Rows[0]["SS_SMS_Templet"].ToString();
                    model.SS_SMS_Config = ds.Tables[0].Rows[0]["SS_SMS_Config"].ToString();
                    model.SS_Mail_Subject = ds.Tables[0].Rows[0]["SS_Mail_Subject"].ToString();
                    return model;
                }
                return null;
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 判断邮件提醒
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetRemindMail(CRMService.Enums.MailTemplateLanguage index)
        {
            bool b = false;
            string sql = "SELECT SS_Mail_FG FROM SET_REMID_MSG WHERE SS_Class_ID=" + ((int)index);
            object flag = DataAccess.ExecuteScalar(GetConnection(), System.Data.CommandType.Text, sql);
            if (flag != null)
            {
                if (Convert.ToInt32(flag) == 1)
                {
                    b = true;
                }
            }
            return b;
        }

        /// <summary>
        /// 判断短信提醒
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetRemindSMS(CRMService.Enums.MailTemplateLanguage index)
        {
            bool b = false;
            string sql = "SELECT SS_SMS_FG FROM SET_REMID_MSG WHERE SS_Class_ID=" + ((int)index);
            object flag = DataAccess.ExecuteScalar(GetConnection(), System.Data.CommandType.Text, sql);
            if (flag != null)
            {
                if (Convert.ToInt32(flag) > 0)
                {
                    b = true;
                }
            }
            return b;
        }
        /// <summary>
        /// Returns CP_NAME from the first COMPANY_INFO row. Returns "" when there is no row, or
        /// when the column is missing or another error occurs, through the catch.
        /// </summary>
        public string GetCompanyName()
        {
            try
            {
                string sql = "SELECT TOP 1 * FROM COMPANY_INFO";
                DataSet ds = new DataSet();
                ds = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.Text, sql);
                if (ds == null || ds.Tables.Count < 0) return "";
                if (ds != null && ds.Tables[0].Rows.Count > 0) return ds.Tables[0].Rows[0]["CP_NAME"].ToString();
                return "";
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return "";
            }
        }
        /// <summary>
        /// Returns at most one row: the earliest-created Email with status 0 whose send time has
        /// passed, with its recipient columns filled in. The same row comes back on every call
        /// until UpdateStoreMailStatus changes its status. Returns null on error, including a
        /// failure in the address lookups.
        /// </summary>
        public DataTable GetStoreMail()
        {
            try
            {
                // The EmailRelation join selects no columns of its own, so DISTINCT collapses the
                // duplicate rows it makes for mails with several addresses. The '' columns exist
                // only so the loop below has string columns to write into. EmailAttachFg is a
                // count, not a 0/1 flag.
                string cmdText = @"select DISTINCT TOP 1 
                               Email_Key,
                               Email_Subject,
                               Email_BodyFormat,
                               Email_EmpNo,
                               Email_Create_By,
                               Email_Create_DT,
                               Email_from,
                               Email_Send_Time,
                               Email_Status,
                               '' as ToEmails, 
                               '' as SendEmails,emp.emp_name as Email_EmpName,  
                               (SELECT COUNT(1) FROM dbo.ATTACHMENT WHERE AT_RELATION_KEY=email_key  and AT_Type=11 ) AS EmailAttachFg 
                               from Email
                               left JOIN dbo.EmailRelation er  ON er.Er_Email_Key=Email_Key 
                               left join Employee emp on emp.Emp_EMP_NO= EmaiL_EmpNo 
                               where Email_Send_Time<GETDATE() and Email_Status=0 
                               order by Email_Create_DT asc;";
                 DataSet ds = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.Text, cmdText);
                 if (ds != null && ds.Tables.Count > 0) 
                 {
                     DataTable dt = ds.Tables[0];
                     for (int i = 0; i < dt.Rows.Count; i++)
                     {
                         DataRow dr = dt.Rows[i];
                         int mailKey = Convert.ToInt32(dr["Email_Key"]);
                        // Each lookup is its own query on a new connection; TOP 1 keeps it to two
                        // queries per call.
                        dr["ToEmails"]=GetEmails(1, mailKey);//邮件主发送地址
                        dr["SendEmails"]=GetEmails(4, mailKey);//邮件抄送地址
                     }
                    return dt; 
                 }
                 return null; 
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Puts ';' after every address, so ["A","B"] gives "A;B;" and an empty list gives "". A
        /// stored empty address adds a bare ';'.
        /// </summary>
        private string GetEmails(int mailType,int mailKey)
        {
            List<string> list=GetEmailsByEmailType(mailType, mailKey);
            string strRET = "";
            foreach (string item in list)
            {
                strRET += item + ";"; 
            }

            return strRET; 
        }
        /// <summary>
        /// 根据邮件类型获取邮件地址
        /// </summary>
        /// <param name="mailType"></param>
        /// <param name="mailKey"></param>
        /// <returns></returns>
        private List<string> GetEmailsByEmailType(int mailType, int mailKey)
        {
            List<string> results = new List<string>();
            #region 查询邮件
            string sql = string.Empty;
            sql = string.Format("SELECT ISNULL(ER_EmailAddress,'') FROM dbo.EmailRelation WHERE ER_EmailType={0} AND ER_Email_Key={1}",
                mailType,
                mailKey);
            using (SqlDataReader reader = DataAccess.ExecuteReader(GetConnection(), CommandType.Text, sql))
            {
                if (reader != null)
                    while (reader.Read())
                    {
                        results.Add(reader.IsDBNull(0) ? "" : reader.GetString(0));
                    }
            }
            #endregion
            return results;
        }

        /// <summary>
        /// Joins the AT_FILE_URL values for the mail with a trailing ';', for example
        /// "f1.pdf;f2.png;", which is the form MailSendWithAttachment splits. Returns "" when there
        /// are no attachments or on error.
        /// </summary>
        public string GetStoreMailAttachments(string mailKey)
        {
            try
            {
                string cmdText = @"SELECT 
                               AT_FILE_URL 
                               FROM dbo.ATTACHMENT 
                               WHERE AT_RELATION_KEY=@AT_RELATION_KEY and AT_Type=11";
                SqlParameter[] par = new SqlParameter[]{
                    new SqlParameter("@AT_RELATION_KEY",(object)mailKey ?? DBNull.Value)
                };
                DataSet ds = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.Text, cmdText, par);
                if (ds != null && ds.Tables.Count > 0)
                {
                    DataTable dtAttachment = ds.Tables[0];
                    if (dtAttachment != null && dtAttachment.Rows.Count > 0)
                    {
                        string strAttachmentInfo = string.Empty;
                        foreach (DataRow row in dtAttachment.Rows)
                        {
                            strAttachmentInfo += string.Format("{0};", row["AT_FILE_URL"].ToString());
                        }
                        return strAttachmentInfo;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Any status other than 0 removes the mail from GetStoreMail's results. Failures are only
        /// logged, so the caller cannot tell; after a failed update the same mail is picked again.
        /// </summary>
        public void UpdateStoreMailStatus(int status, int mailKey)
        {
            string cmdText = @"update Email set Email_Status=@Email_Status where Email_Key=@Email_Key";
            SqlParameter[] Parameters = {
                                             new SqlParameter("@Email_Status",SqlDbType.SmallInt),
                                             new SqlParameter("@Email_Key",SqlDbType.Int)
                                         };
            Parameters[0].Value = status;
            Parameters[1].Value = mailKey;
            try
            {
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, cmdText, Parameters);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }
        /// <summary>
        /// When there is no row, ExecuteScalar yields null and o.ToString() throws; the catch
        /// returns "". A NULL body gives "" through DBNull.ToString(). So "" covers a missing key,
        /// an empty body and a failure alike.
        /// </summary>
        public string GetStoreMailContent(string mailKey)
        {
            try
            {
                string cmdText = @"SELECT TOP 1 
                               Email_Body
                               FROM dbo.Email 
                               WHERE Email_Key=@Email_Key";
                SqlParameter[] par = new SqlParameter[]{
                    new SqlParameter("@Email_Key",(object)mailKey ?? DBNull.Value)
                };
                object o = DataAccess.ExecuteScalar(GetConnection(), System.Data.CommandType.Text, cmdText, par);
                return o.ToString();
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// The int key is compared as nvarchar text, so flowid 42 matches N'42'. Returns the
        /// ExecuteNonQuery result, or 0 after a logged error.
        /// </summary>
        public int DeleteMailSent(int flowid)
        {
            try
            {
                string sql = @"delete from MULTI_SELECT where MS_RALATION_CLASS='MAIL_STATION' AND MS_RALATION_KEY=N'" + flowid.ToString() + "'";
                return DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sql);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Deletes the MAIL_STATION rows with this FlowID. Returns the ExecuteNonQuery result, or 0
        /// after a logged error.
        /// </summary>
        public int DeleteMailReportsFromMailStation(int flowid)
        {
            try
            {
                string sql = "delete from MAIL_STATION where FlowID =" + flowid;
                return DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sql);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Overwrites SYS_INFO row 9 with the server's current time as style-120 text (yyyy-mm-dd
        /// hh:mi:ss). Errors are logged.
        /// </summary>
        public void UpdateServiceTime()
        {
            try
            {
                string sql = @"update SYS_INFO set SYS_VALUE=CONVERT(nvarchar, getdate(), 120 ) WHERE SYS_ID=9";
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, sql);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }
        /// <summary>
        /// 获取短信发送开关
        /// </summary>
        /// <returns></returns>
        public string GetSwitchOfSMSContent(string connectionStr)
        {
            try
            {
                SqlConnection connection = new SqlConnection(connectionStr);
                string cmdText = @"select SYS_VALUE from SYS_INFO where SYS_ID=7";
                return Convert.ToString(DataAccess.ExecuteScalar(connection, System.Data.CommandType.Text, cmdText));
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return "";
            }
        }
        /// <summary>
        /// 获取短信发送开关
        /// </summary>
        /// <returns></returns>
        public string GetSwitchOfSMSContent()
        {
            try
            {
                string cmdText = @"select SYS_VALUE from SYS_INFO where SYS_ID=7";
                return Convert.ToString(DataAccess.ExecuteScalar(GetConnection(), System.Data.CommandType.Text, cmdText));
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                return "";
            }
        }
        /// <summary>
        /// Runs UP_CustFollowUpCycle with the client's current time. Errors are logged and
        /// swallowed.
        /// </summary>
        internal void CheckCustFollowupCycle()
        {
            SqlParameter[] para = new SqlParameter[] 
            { 
                new SqlParameter("@CurrentDate",System.Data.SqlDbType.DateTime)
            };
            para[0].Value = System.DateTime.Now;
            try
            {
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.StoredProcedure, "UP_CustFollowUpCycle", para);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }

        /// <summary>
        /// Asks UP_CustRecordingClean for recordings to remove. Then, in one transaction, it
        /// deletes each record through Delete and removes its file from disk, and commits only if
        /// every row succeeds. The stored-procedure call, Open and BeginTransaction sit outside the
        /// try, so errors there reach the caller.
        /// </summary>
        internal void CheckRecordingForClean()
        {
            SqlParameter[] para = new SqlParameter[] 
            { 
                new SqlParameter("@CurrentDate",System.Data.SqlDbType.DateTime),
                new SqlParameter("@Result",System.Data.SqlDbType.Int)
            };
            para[0].Value = System.DateTime.Now;
            para[1].Direction = System.Data.ParameterDirection.Output;
            int result = 0;
            DataTable dt = new DataTable();
            DataSet ds = DataAccess.ExecuteDataset(GetConnection(), System.Data.CommandType.StoredProcedure, "UP_CustRecordingClean", para);
            if (result.Equals(1)) return;
            if (ds == null || ds.Tables.Count <= 0) return;
            dt = ds.Tables[0];
            // A second connection, separate from the stored-procedure call, opened here because
            // BeginTransaction needs an open connection. The finally block closes it.
            SqlConnection connection = GetConnection();
            connection.Open();
            SqlTransaction transaction = connection.BeginTransaction();
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string filepath = string.Empty;

                    if (dr["RE_FILE_Path"] == null) { continue; }
                    // The row indexer returns DBNull, not null, for an empty path. ToString then
                    // gives "", so the record is still deleted and the file step below is skipped.
                    filepath = dr["RE_FILE_Path"].ToString();
                    int rkey = 0;
                    // If RE_KEY does not parse, rkey stays 0 and Delete(0) still runs.
                    int.TryParse(dr["RE_KEY"].ToString(), out rkey);

                    // The database delete runs before the file delete, so if it throws, the file
                    // is kept and the rows roll back. File deletions are outside the transaction:
                    // a rollback after a later row fails restores the rows but not files already
                    // removed.
                    this.Delete(rkey, transaction);
                    if (string.IsNullOrEmpty(filepath)) continue;
                    if (File.Exists(filepath)) //判断文件是否存在
                    {
                        File.Delete(filepath);  //删除文件
                    }
                }
                transaction.Commit();
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
                transaction.Rollback();
            }
            finally
            {
                if (connection.State != ConnectionState.Closed)
                    connection.Close();
            }
        }

        /// <summary>
        /// Runs UP_RECORDING_Delete on the transaction's connection, so it commits or rolls back
        /// with the caller's transaction. There is no catch; the caller's handler rolls back.
        /// </summary>
        public void Delete(int reKey, SqlTransaction trans)
        {
            SqlParameter[] parameters = {
					
					new SqlParameter("@RE_KEY", SqlDbType.Int,4)			};

            parameters[0].Value = reKey;

            DataAccess.ExecuteNonQuery(trans, CommandType.StoredProcedure, "UP_RECORDING_Delete", parameters);
        }
        /// <summary>
        /// Writes one SMS_LOG row per attempt. SMS_SEND_TIME is smalldatetime, which rounds the
        /// time to the nearest minute. Errors are logged and swallowed.
        /// </summary>
        public void SaveSmsLog(string phoneNo, string content, string empNo, string result)
        {
            string strSql = @"INSERT INTO [SMS_LOG]([SMS_PHONE_NO],[SMS_CONTENT],[SMS_SEND_TIME],[SMS_EMP_NO],[SMS_RESULT])
     VALUES
           (@SMS_PHONE_NO,@SMS_CONTENT,@SMS_SEND_TIME,@SMS_EMP_NO,@SMS_RESULT)";

            SqlParameter[] parameters = {
                					new SqlParameter("@SMS_PHONE_NO", SqlDbType.NVarChar,50),
					new SqlParameter("@SMS_CONTENT", SqlDbType.NVarChar,500),
					new SqlParameter("@SMS_SEND_TIME", SqlDbType.SmallDateTime),
					new SqlParameter("@SMS_EMP_NO", SqlDbType.NVarChar,18),
					new SqlParameter("@SMS_RESULT", SqlDbType.NVarChar,50)
                                     };
            parameters[0].Value = phoneNo;
            parameters[1].Value = content;
            parameters[2].Value = DateTime.Now;
            parameters[3].Value = empNo;
            parameters[4].Value = result;
            try
            {
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }
        /// <summary>
        /// 记录短信记录
        /// </summary>
        /// <param name="phoneNo">收件人</param>
        /// <param name="content">短信内容</param>
        /// <param name="sendDate">发送日期</param>
        /// <param name="status">状态</param>
        public void SMSOnRecord(string phoneNo, string content, DateTime sendDate, int status)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into SMS_RECORD(");
            strSql.Append("SMS_TO,SMS_CONTENT,SMS_SEND_DT,SMS_CREATOR,SMS_STATUS_CD)");
            strSql.Append(" values (");
            strSql.Append("@SMS_TO,@SMS_CONTENT,@SMS_SEND_DT,@SMS_CREATOR,@SMS_STATUS_CD)");
            strSql.Append(";select @@IDENTITY");
            
            SqlParameter[] parameters ={
					        new SqlParameter("@SMS_TO",SqlDbType.NVarChar,1000),
					        new SqlParameter("@SMS_CONTENT",SqlDbType.NVarChar,1000),
					        new SqlParameter("@SMS_SEND_DT",SqlDbType.DateTime),
					        new SqlParameter("@SMS_CREATOR",SqlDbType.NVarChar,20),
					        new SqlParameter("@SMS_STATUS_CD",SqlDbType.Int)

                                     };
           
           
            parameters[0].Value = phoneNo;
            parameters[1].Value = content;
            parameters[2].Value = sendDate;
            parameters[3].Value = "";
            parameters[4].Value = status;
            try
            {
                DataAccess.ExecuteNonQuery(GetConnection(), System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            catch (System.Exception ex)
            {
                log(ex.Message);
            }
        }
        #endregion
    }
}
