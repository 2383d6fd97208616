/*
 * Loads reminder message templates and the company mail server settings, and sends HTML mail
 * through that server or through an employee's own server. Every send path ends in Send. Send
 * turns a missing server into false, and also any exception raised while building or sending the
 * message, after logging it. Callers therefore learn of a failed send from the return value rather
 * than from an exception.
 */
using System;
using System.Net;
using System.Net.Mail;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SetRemidMsgBL (提醒消息模板、公司发信服务器)
    /// </summary>
    public class SetRemidMsgBL
    {
        private readonly SetRemidMsgDAL dal = new SetRemidMsgDAL();

        /// <summary>
        /// 取某类提醒的消息模板 (SET_REMID_MSG.SS_Class_ID 为模板类别的值)，没有时返回null
        /// </summary>
        public SetRemidMsg GetMsgModel(ConstantEnum.MailTemplateLanguage templateLanguage)
        {
            return dal.GetMsgModel((int)templateLanguage);
        }

        /// <summary>
        /// 取启用的公司发信服务器，没有时返回null
        /// </summary>
        public MailSetting GetMaill_Setting()
        {
            return dal.GetMailSetting();
        }

        public bool UpdateMailSetting(MailSetting model)
        {
            return dal.UpdateMailSetting(model);
        }

        public bool AddMailSetting(MailSetting model)
        {
            return dal.AddMailSetting(model);
        }

        /// <summary>
        /// 经公司发信服务器发一封 HTML 邮件；没有发信服务器或发送失败时返回 false
        /// </summary>
        public static bool SendMail(string to, string title, string content)
        {
            return SendMail(to, title, content, string.Empty);
        }

        /// <summary>
        /// 同上，带附件 (attachs 为以 ';' 分隔的文件路径)
        /// </summary>
        public static bool SendMail(string to, string title, string content, string attachs)
        {
            // The mail server row is read again on every call, so a changed setting applies to the
            // next message.
            return Send(new SetRemidMsgBL().GetMaill_Setting(), to, title, content, attachs);
        }

        /// <summary>
        /// 经员工个人的发信服务器发一封 HTML 邮件；没有个人发信服务器或发送失败时返回 false
        /// </summary>
        public static bool SendMailByPersonalSetting(string to, string title, string content, string empNo)
        {
            // Uses the employee's own server, with no fall back to the company server when the
            // employee has none.
            return Send(new PersonalMailSettingBL().GetMailSetting(empNo), to, title, content, string.Empty);
        }

        internal static bool Send(MailSetting setting, string to, string title, string content, string attachs)
        {
            // A setting without a host is treated the same as no setting at all.
            if (setting == null || string.IsNullOrEmpty(setting.HOST))
            {
                return false;
            }
            try
            {
                using (MailMessage mail = new MailMessage())
                {
                    mail.From = new MailAddress(setting.REPLYADDRESS, setting.DISPLAYNAME);
                    // The To collection accepts several comma-separated addresses in this one
                    // string. An invalid address throws, and the send ends as false.
                    mail.To.Add(to);
                    mail.Subject = title;
                    mail.Body = content;
                    mail.IsBodyHtml = true;
                    mail.BodyEncoding = System.Text.Encoding.UTF8;
                    // RemoveEmptyEntries drops blanks, so "a.pdf;;b.doc;" attaches two files and
                    // an empty or null list attaches none.
                    foreach (string file in (attachs ?? string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // A missing file throws here, and the whole message fails with false
                        // before anything is sent.
                        mail.Attachments.Add(new Attachment(file));
                    }
                    SmtpClient smtp = new SmtpClient(setting.HOST, setting.PORT);
                    smtp.Credentials = new NetworkCredential(setting.LOGIN, setting.PASSOWORD);
                    smtp.Send(mail);
                }
                // true only means the SMTP server accepted the message. Disposing MailMessage also
                // releases the attachment files.
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog(ex);
                return false;
            }
        }
            /// <summary>
        /// 全部提醒消息的邮件、短信提醒标记
        /// </summary>
        public System.Data.DataTable GetAllRemidMsg()
        {
            return dal.GetAllRemidMsg();
        }

        /// <summary>
        /// Saves the mail and SMS flags edited in the table that GetAllRemidMsg returns.
        /// </summary>
        public bool Update(System.Data.DataTable dt)
        {
            return dal.UpdateRemidMsg(dt);
        }

        /// <summary>
        /// 同 SendMail(to, title, content)；hasAttachs 为 false 时不带附件
        /// </summary>
        public static bool SendMail(string to, string title, string content, bool hasAttachs)
        {
            return SendMail(to, title, content);
        }
    }
}
