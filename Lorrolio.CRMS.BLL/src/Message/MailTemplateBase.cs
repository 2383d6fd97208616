using Lorrolio.CRMS.BLL.SystemSetting;

namespace Lorrolio.CRMS.Entities.Message
{
    /// <summary>
    /// 按模板填好的提醒邮件的发送 (经 SetRemidMsgBL 的公司发信服务器)；在业务层，因发信要用 SetRemidMsgBL
    /// </summary>
    public static class MailTemplateBase
    {
        /// <summary>
        /// 发一封邮件；isHtml 为 true 时正文是 HTML (发信服务器总按 HTML 发)
        /// </summary>
        public static bool SendMail(string to, string subject, string body, bool isHtml)
        {
            return SetRemidMsgBL.SendMail(to, subject, body);
        }
    }
}
