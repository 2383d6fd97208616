/*
 * Serializable holder for one sales opportunity tied to a customer and an employee. It carries
 * phase, status, value, probability and importance, plus audit fields.
 */
using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 SALES_REFERRL (销售机会)
    /// </summary>
    [Serializable]
    public class OpportunityData
    {
        public string SRF_KEY { get; set; }
        public string SRF_SUBJECT { get; set; }
        public string SRF_CUST_KEY { get; set; }
        public string SRF_EMP_NO { get; set; }
        /// <summary>状态：0 进行中</summary>
        public int SRF_STATUS { get; set; }
        /// <summary>
        /// Employee name carried with the row; unlike the other fields it has no SRF_ prefix.
        /// </summary>
        public string EMP_NAME { get; set; }
        /// <summary>阶段 (CODE_DESCR 'SRF_PHASE')</summary>
        public int SRF_PHASE { get; set; }
        public string SRF_CUST_INTENT { get; set; }
        public string SRF_CONTENT { get; set; }
        public decimal SRF_VALUE_AMT { get; set; }
        /// <summary>
        /// Whole number only, so a value such as 12.5 cannot be stored.
        /// </summary>
        public int SRF_PROB_PERCENT { get; set; }
        public int SRF_IMPORTANCE_CD { get; set; }
        public string SRF_REMARK { get; set; }
        /// <summary>
        /// Type code and string key stored as a pair.
        /// </summary>
        public int SRF_BY_TYPE { get; set; }
        public string SRF_BY_KEY { get; set; }
        public string SRF_CREATE_BY { get; set; }
        public DateTime SRF_CREATE_DT { get; set; }
        public string SRF_LST_MAINT_BY { get; set; }
        public DateTime SRF_LST_MAINT_DT { get; set; }
        public string SRF_DEFAULT { get; set; }
    }
}
