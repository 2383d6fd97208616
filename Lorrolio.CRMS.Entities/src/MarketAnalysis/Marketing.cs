/*
 * Serializable holder for one marketing campaign. It holds the name, type, target, goal and
 * description, the planned dates, expected and real cost and opportunities, and the charging
 * department. It also carries two people lists and its approval and run status.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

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
        /// <summary>营销活动的审批状态 (Audit_SeriesAuditStatus_CD：0 未提交，1 通过，2 审核中，3 未通过)</summary>
        public int MKT_AUDIT_STATUS { get; set; }
        /// <summary>营销活动的状态 (MKT_STATUS_CD：0 新建，1 生效，5 执行，6 完成)</summary>
        public int? MKT_STATUS_CD { get; set; }
        public int? MKT_TYPE_CD { get; set; }
        public string MKT_TARGET { get; set; }
        public string MKT_GOAL { get; set; }
        public string MKT_DESC { get; set; }
        public DateTime? MKT_BEGIN_DATE { get; set; }
        public DateTime? MKT_END_DATE { get; set; }
        /// <summary>
        /// Expected and real figures are paired nullable values, so either one can be missing.
        /// </summary>
        public decimal? MKT_EXPECTED_CHARGE { get; set; }
        public decimal? MKT_REAL_CHARGE { get; set; }
        public int? MKT_EXPECTED_OPPORTUNITIES { get; set; }
        public int? MKT_REAL_OPPORTUNITIES { get; set; }
        public int? MKT_CHARGE_DEPT { get; set; }
        /// <summary>负责人 (MULTI_SELECT 'MARKETING'，MS_SELECT_TYPE 0)；null 时不改</summary>
        public List<MultiSelect> MKT_PRINCIPAL { get; set; }
        /// <summary>参与人 (MULTI_SELECT 'MARKETING'，MS_SELECT_TYPE 1)；null 时不改</summary>
        public List<MultiSelect> MKT_PARTICIPANT { get; set; }
        public string MKT_CREATE_BY { get; set; }
        public string MKT_LST_MAINT_BY { get; set; }
    }
}
