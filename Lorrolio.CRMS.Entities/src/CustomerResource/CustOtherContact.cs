/*
 * Serializable holder for one typed contact value of a contact, the element type of
 * CustContactMan.OTHER_CONTACTS.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_OTHER_CONTACT (联系人的其他联系方式)
    /// </summary>
    [Serializable]
    public class CustOtherContact
    {
        public int COC_ID { get; set; }
        /// <summary>
        /// String key matching CustContactMan.CCM_KEY.
        /// </summary>
        public string COC_CCM_KEY { get; set; }
        public int COC_TYPE_CD { get; set; }
        /// <summary>联系方式类型名称 (字典)</summary>
        public string COC_TYPE_NAME { get; set; }
        public string COC_VALUE { get; set; }
    }
}
