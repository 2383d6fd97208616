using Lorrolio.CRMS.DAL.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 MailRecordBL (已发邮件的记录 MAIL_RECORD)
    /// </summary>
    public class MailRecordBL
    {
        private readonly MailRecordDA dal = new MailRecordDA();

        /// <summary>
        /// 记下一封发出的邮件：status 1 发送成功，0 失败；attachs 为附件列表
        /// </summary>
        public void MailOnRecord(string to, string subject, string content, string attachs, string empNo, int status)
        {
            dal.Add(to, subject, content, attachs, empNo, status);
        }
    }
}
