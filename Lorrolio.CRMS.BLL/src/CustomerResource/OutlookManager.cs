/*
 * Static entry points that store emails and their attachments. Every call creates a new OutlookDA
 * instead of sharing one. The accessFrom overloads ignore that argument and delegate to the plain
 * overloads.
 */
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.CustomerResource
{
    /// <summary>
    /// 邮件存入CRM (发件、群发、从Outlook导入) 与其附件
    /// </summary>
    public static class OutlookManager
    {
        /// <summary>
        /// 保存邮件，返回邮件编号
        /// </summary>
        public static string AddEmailToCRM(Email email, int emailType)
        {
            // The DA returns the new email's key as a string, and that key is passed back
            // unchanged to link attachments.
            return new OutlookDA().AddEmail(email, emailType);
        }

        /// <summary>
        /// 保存邮件，返回邮件编号 (accessFrom 为在线版的访问标识，单一数据库时不用)
        /// </summary>
        public static string AddEmailToCRM(Email email, int emailType, string accessFrom)
        {
            // accessFrom is dropped here, so both overloads behave the same.
            return AddEmailToCRM(email, emailType);
        }

        public static void AddEmailAttachment(ATTACHMENT attachment)
        {
            new OutlookDA().AddAttachment(attachment);
        }

        public static void AddEmailAttachment(ATTACHMENT attachment, string accessFrom)
        {
            AddEmailAttachment(attachment);
        }
    }
}
