/*
 * Serializable holder for one customer contact, tied to its customer by CCM_CUST_KEY. Its extra
 * contact methods live in OTHER_CONTACTS, a list with no initializer that stays null until it is
 * set. Value-type fields that are never set read as 0, false or DateTime.MinValue, so they cannot
 * signal "not given"; only the nullable fields can.
 */
using System;
using System.Collections.Generic;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_CONTACTMAN (客户联系人)
    /// </summary>
    [Serializable]
    public class CustContactMan
    {
        public string CCM_KEY { get; set; }
        public string CCM_NAME { get; set; }
        public string CCM_TEL { get; set; }
        public string CCM_CUST_KEY { get; set; }

        public string CCM_NICKNAME { get; set; }
        public int CCM_SEX_CD { get; set; }
        public int CCM_LEVEL { get; set; }
        public string CCM_JOB_CD { get; set; }
        public string CCM_NATIVE_PLACE { get; set; }
        public int CCM_STUDENT_CD { get; set; }
        /// <summary>
        /// Nullable, unlike the int codes around it, so a missing status reads as null rather than
        /// 0.
        /// </summary>
        public int? CCM_Status { get; set; }
        public DateTime CCM_DOB { get; set; }
        public int CCM_MARIT_STAT_CD { get; set; }
        public int CCM_HEALTH_CD { get; set; }
        public string CCM_DEFORMITY { get; set; }
        public string CCM_PHONE_AREA { get; set; }
        public string CCM_PHONE_EXT { get; set; }
        public string CCM_EMAIL { get; set; }
        public string CCM_HOMEPAGE { get; set; }
        public string CCM_QQ { get; set; }
        public string CCM_MSN { get; set; }
        public string CCM_REMARK { get; set; }
        /// <summary>
        /// CCM_DEFAULT, CCM_ACCEPT_SMS and CCM_ACCEPT_EMAIL hold text, while CCM_SuspendFG and
        /// CCM_CHIEFLY_FG are bool types, so flag checks differ by field.
        /// </summary>
        public string CCM_DEFAULT { get; set; }
        public string CCM_SKYPE { get; set; }
        public string CCM_MOBILE_PHONE { get; set; }
        public string CCM_ACCEPT_SMS { get; set; }
        public string CCM_ACCEPT_EMAIL { get; set; }
        public short? CCM_Dept_CD { get; set; }
        public string CCM_Identity_No { get; set; }
        public bool? CCM_SuspendFG { get; set; }
        public string CCM_Avatar_URL { get; set; }
        public string CCM_CREATE_BY { get; set; }
        public string CCM_LST_MAINT_BY { get; set; }
        public DateTime CCM_LST_MAINT_DT { get; set; }
        /// <summary>
        /// 联系人的其他联系方式 (CUST_OTHER_CONTACT)，随联系人一起保存
        /// </summary>
        public List<CustOtherContact> OTHER_CONTACTS { get; set; }
        public bool CCM_CHIEFLY_FG { get; set; }

    }
}
