using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_COSTS (费用清单)
    /// </summary>
    [Serializable]
    public class CostModel
    {
        public string SCS_KEY { get; set; }
        public string SCS_EMP_NO { get; set; }
        public DateTime SCS_CREATE_DT { get; set; }
        /// <summary>费用状态 (1 已确认)</summary>
        public int SCS_STATUS { get; set; }
        /// <summary>费用的审批状态 (FlowAudit_Audit_CD)；SALES_COSTS 尚无此栏，保持 0 (新)</summary>
        public int AuditStatus { get; set; }
    }
}
