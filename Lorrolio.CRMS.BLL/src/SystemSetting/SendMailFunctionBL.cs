using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SendMailFunctionBL (经公司发信服务器发邮件)
    /// </summary>
    public static class SendMailFunctionBL
    {
        /// <summary>
        /// 发一封 HTML 邮件，发件人的显示名为 sender；没有发信服务器或发送失败时返回 false
        /// </summary>
        public static bool SendMail2(string to, string subject, string body, string sender)
        {
            MailSetting setting = new SetRemidMsgBL().GetMaill_Setting();
            if (setting != null)
            {
                setting.DISPLAYNAME = sender;
            }
            return SetRemidMsgBL.Send(setting, to, subject, body, string.Empty);
        }

        /// <summary>
        /// 经公司发信服务器发一封邮件 (正文为 HTML)；没有发信服务器或发送失败时返回 false
        /// </summary>
        public static bool SendMail(string to, string subject, string body, bool withAttachments)
        {
            return SetRemidMsgBL.SendMail(to, subject, body);
        }
    }
}
