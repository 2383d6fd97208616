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
    }
}
