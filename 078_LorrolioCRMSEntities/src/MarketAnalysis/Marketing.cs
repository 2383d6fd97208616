using System;

namespace Lorrolio.CRMS.Entities.MarketAnalysis
{
    /// <summary>
    /// 实体类 MARKETING (营销活动)
    /// </summary>
    [Serializable]
    public class Marketing
    {
        public string MKT_KEY { get; set; }
        public string MKT_NAME { get; set; }
        /// <summary>营销活动的审批状态 (FlowAudit_Audit_CD)</summary>
        public int MKT_AUDIT_STATUS { get; set; }
    }
}
