/*
 * Reads, checks, adds, updates and deletes one employee's own mail server setting, keyed by
 * employee number. Every call is forwarded unchanged to PersonalMailSettingDA, and its model or
 * boolean result is returned as is.
 */
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 PersonalMailSettingBL (员工个人的发信服务器)
    /// </summary>
    public class PersonalMailSettingBL
    {
        private readonly PersonalMailSettingDA dal = new PersonalMailSettingDA();

        public PersonalMailSetting GetMailSetting(string empNo)
        {
            return dal.GetMailSetting(empNo);
        }

        public bool ExistMailSetting(string empNo)
        {
            return dal.ExistMailSetting(empNo);
        }

        public bool AddMailSetting(PersonalMailSetting model)
        {
            return dal.AddMailSetting(model);
        }

        public bool UpdateMailSetting(PersonalMailSetting model)
        {
            return dal.UpdateMailSetting(model);
        }

        public bool DeleteMailSetting(PersonalMailSetting model)
        {
            return dal.DeleteMailSetting(model);
        }
    }
}
