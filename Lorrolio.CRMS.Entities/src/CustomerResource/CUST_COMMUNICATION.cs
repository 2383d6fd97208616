/*
 * Records one communication with a customer: the customer and contact keys, a method code, the
 * time, a follow-up flag, the title, content and result, and who created and last maintained it.
 */
using System;

namespace Lorrolio.CRMS.Entities.CustomerResource
{
    /// <summary>
    /// 实体类 CUST_COMMUNICATION (与客户的沟通记录)
    /// </summary>
    [Serializable]
    public class CUST_COMMUNICATION
    {
        public string CC_KEY { get; set; }
        public string CC_CUST_KEY { get; set; }
        public string CC_CCM_KEY { get; set; }
        public int CC_METHOD_CD { get; set; }
        /// <summary>
        /// This date is non-nullable, so one that was never set reads DateTime.MinValue.
        /// </summary>
        public DateTime CC_COMMU_DT { get; set; }
        public bool CC_FOLLOWUP_FG { get; set; }
        public string CC_TITLE { get; set; }
        public string CC_CONTENT { get; set; }
        public string CC_RESULT { get; set; }
        public string CC_CREATE_BY { get; set; }
        public string CC_LST_MAINT_BY { get; set; }

    }
}
