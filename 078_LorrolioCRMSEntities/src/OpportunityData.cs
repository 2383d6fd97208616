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
        public string EMP_NAME { get; set; }
    }
}
