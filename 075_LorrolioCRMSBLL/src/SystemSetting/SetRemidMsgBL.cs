using System.Net;
using System.Net.Mail;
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
        /// 用公司发信服务器发一封邮件；没有启用的发信服务器时返回 false
        /// </summary>
        public static bool SendMail(string to, string subject, string body)
        {
            MailSetting setting = new SetRemidMsgBL().GetMaill_Setting();
            if (setting == null)
            {
                return false;
            }
            using (SmtpClient client = new SmtpClient(setting.HOST, setting.PORT))
            {
                if (!string.IsNullOrEmpty(setting.LOGIN))
                {
                    client.Credentials = new NetworkCredential(setting.LOGIN, setting.PASSOWORD);
                }
                MailMessage message = new MailMessage(new MailAddress(setting.REPLYADDRESS, setting.DISPLAYNAME), new MailAddress(to));
                message.Subject = subject;
                message.Body = body;
                client.Send(message);
            }
            return true;
        }
            /// <summary>
        /// 全部提醒消息的邮件、短信提醒标记
        /// </summary>
        public System.Data.DataTable GetAllRemidMsg()
        {
            return dal.GetAllRemidMsg();
        }

        public bool Update(System.Data.DataTable dt)
        {
            return dal.UpdateRemidMsg(dt);
        }
    }
}
