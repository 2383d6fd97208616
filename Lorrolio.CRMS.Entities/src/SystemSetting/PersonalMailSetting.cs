using System;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// 实体类 PERSONAL_MAIL_SETTING (员工个人的发信服务器，栏位同公司的 Mail_Setting)
    /// </summary>
    [Serializable]
    public class PersonalMailSetting : MailSetting
    {
        /// <summary>
        /// 员工编号
        /// </summary>
        public string EmployeeNo { get; set; }
    }
}
