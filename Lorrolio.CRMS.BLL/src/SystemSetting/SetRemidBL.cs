/*
 * Decides whether a reminder goes out by mail or by SMS. Each reminder kind is mapped to a message
 * template class, and that template's mail and SMS flags are read through SetRemidMsgDAL. The
 * class also reads and saves the whole reminder settings table.
 */
using System;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 SetRemidBL (提醒开关)
    /// </summary>
    public class SetRemidBL
    {
        private readonly SetRemidMsgDAL msgDal = new SetRemidMsgDAL();

        /// <summary>
        /// 提醒所用的消息模板类别：负责人提醒 (OWNER)、联系人提醒 (CONTACT) 与市场推广通知 (RemindMarketing) 为其调用处所发的
        /// OTHERLANGUAGE_NO (49)、CHINESE_COUNTRY_NO (50) 与 Marketing (40)，其余为与提醒同名的模板；没有同名模板的提醒不发
        /// </summary>
        private static bool TemplateOf(ConstantEnum.MailRemind remind, out ConstantEnum.MailTemplateLanguage template)
        {
            switch (remind)
            {
                case ConstantEnum.MailRemind.OWNER:
                    template = ConstantEnum.MailTemplateLanguage.OTHERLANGUAGE_NO;
                    return true;
                case ConstantEnum.MailRemind.CONTACT:
                    template = ConstantEnum.MailTemplateLanguage.CHINESE_COUNTRY_NO;
                    return true;
                case ConstantEnum.MailRemind.RemindMarketing:
                    template = ConstantEnum.MailTemplateLanguage.Marketing;
                    return true;
            }
            // Any other reminder uses the template whose member name matches exactly, so a
            // MailRemind member X uses MailTemplateLanguage.X. When no name matches, TryParse
            // returns false and the reminder is neither mailed nor texted.
            return Enum.TryParse(remind.ToString(), out template);
        }

        /// <summary>
        /// 是否发邮件提醒 (模板的 SS_Mail_FG 为1)
        /// </summary>
        public bool GetRemindMail(ConstantEnum.MailRemind remind)
        {
            ConstantEnum.MailTemplateLanguage template;
            // The && stops before the database query when there is no template, and any flag value
            // other than 1 means off.
            return TemplateOf(remind, out template) && msgDal.GetMailFlag((int)template) == 1;
        }

        /// <summary>
        /// 是否发短信提醒 (模板的 SS_SMS_FG 为1)
        /// </summary>
        public bool GetRemindSMS(ConstantEnum.MailRemind remind)
        {
            ConstantEnum.MailTemplateLanguage template;
            return TemplateOf(remind, out template) && msgDal.GetSMSFlag((int)template) == 1;
        }
            /// <summary>
            /// Reads and writes the SETREMID settings table, which is separate from the
            /// per-template flags above.
            /// </summary>
            private readonly Lorrolio.CRMS.DAL.Studio.SetRemidDA remidDal = new Lorrolio.CRMS.DAL.Studio.SetRemidDA();

        /// <summary>
        /// 全部提醒设置 (SETREMID)
        /// </summary>
        public System.Data.DataTable GetAllRemid()
        {
            return remidDal.GetAllRemid();
        }

        public bool Update(System.Data.DataTable dt)
        {
            return remidDal.UpdateRemid(dt);
        }
    }
}
