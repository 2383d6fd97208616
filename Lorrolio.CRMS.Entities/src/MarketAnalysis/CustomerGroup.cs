/*
 * Serializable holder for one customer group. It keeps the group's condition both as an expression
 * and as SQL text, plus a nullable member count and audit fields.
 */
using System;

namespace Lorrolio.CRMS.Entities.MarketAnalysis
{
    /// <summary>
    /// 实体类 CUSTOMER_GROUP (客户群)
    /// </summary>
    [Serializable]
    public class CustomerGroup
    {
        public int CG_CUST_GRP_KEY { get; set; }
        public string CG_GRP_DESC { get; set; }
        /// <summary>
        /// Null when no count is stored.
        /// </summary>
        public int? CG_CUST_GRP_CNT { get; set; }
        public string CG_EXPRESSION { get; set; }
        public string CG_SQL { get; set; }
        public DateTime CG_CREATE_DT { get; set; }
        public string CG_CREATE_BY { get; set; }
        public DateTime CG_LAST_MAINT_DT { get; set; }
        public string CG_LAST_MAINT_BY { get; set; }
    }
}
