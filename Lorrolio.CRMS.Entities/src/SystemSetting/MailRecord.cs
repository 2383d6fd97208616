using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 MAIL_RECORD (发信记录)
    /// </summary>
    [Serializable]
    public class MailRecord
    {
        public string Mail_Subject { get; set; }

        /// <summary>
        /// 收件人
        /// </summary>
        public string Mail_TO { get; set; }

        public string Mail_Content { get; set; }

        /// <summary>
        /// 附件 (路径，以 ";" 分隔)
        /// </summary>
        public string Mail_Attachment_List { get; set; }
    }
}
