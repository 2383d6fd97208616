/*
 * Carries one cost list header together with its detail rows, held as a DataTable so that both
 * travel in one object.
 */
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
        /// <summary>费用状态 (FeeStatus：0 新建，1 生效，2 冲消)</summary>
        public int SCS_STATUS { get; set; }
        /// <summary>费用的审批状态 (SALES_COSTS.SCS_AUDIT_STATUS，FlowStatus)</summary>
        public int AuditStatus { get; set; }
        public string SCS_CREATE_BY { get; set; }
        public string SCS_LST_MAINT_BY { get; set; }
        public DateTime SCS_LST_MAINT_DT { get; set; }
        public string SCS_REMARK { get; set; }
        /// <summary>
        /// Stored as given; this class does not add it up from the rows in EXECSQLSTR, so the
        /// caller keeps the two in agreement.
        /// </summary>
        public decimal SCS_TOTAL_AMT { get; set; }
        /// <summary>费用明细 (CostBL.GetCostDetail 的各栏)，新增、修改时一并写入</summary>
        public System.Data.DataTable EXECSQLSTR { get; set; }
    }
}
