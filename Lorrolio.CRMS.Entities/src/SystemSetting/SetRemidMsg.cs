/*
 * Holds the three reminder message templates as text: mail subject, mail body and short message.
 * Nothing here fills in the templates; the class only stores them, and all three start as null.
 */
using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 SET_REMID_MSG (提醒消息模板)
    /// </summary>
    [Serializable]
    public class SetRemidMsg
    {
        public SetRemidMsg()
        { }

        /// <summary>
        /// These private fields are what runtime serialization writes, so renaming them changes the
        /// serialized form.
        /// </summary>
        private string _ss_mail_subjecttemplet;
        private string _ss_mail_bodytemplet;
        private string _ss_sms_templet;
        /// <summary>
        /// 邮件主题模板
        /// </summary>
        public string SS_Mail_SubjectTemplet
        {
            set { _ss_mail_subjecttemplet = value; }
            get { return _ss_mail_subjecttemplet; }
        }
        /// <summary>
        /// 邮件内容模板
        /// </summary>
        public string SS_Mail_BodyTemplet
        {
            set { _ss_mail_bodytemplet = value; }
            get { return _ss_mail_bodytemplet; }
        }
        /// <summary>
        /// 短信模板
        /// </summary>
        public string SS_SMS_Templet
        {
            set { _ss_sms_templet = value; }
            get { return _ss_sms_templet; }
        }
    }
}
