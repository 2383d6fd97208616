using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 ORDER_CHECK_FLOW (订单的复核/审批流程：CF_CHECK_TYPE 0 复核、1 审批；
    /// CF_STATUS_CD 0 待签核、1 已签核、2 驳回)
    /// </summary>
    [Serializable]
    public class OrderCheckFlow
    {
        public int CF_KEY { get; set; }
        public int CF_CHECK_TYPE { get; set; }
        /// <summary>关联的单据号 (订单号)</summary>
        public string CF_RLATION_KEY { get; set; }
        /// <summary>关联的单据种类 (表名 SALES_ORDER)</summary>
        public string CF_RLATION_TYPE { get; set; }
        /// <summary>签核人员工编号</summary>
        public string CF_EMP_NO { get; set; }
        /// <summary>提交人员工编号</summary>
        public string CF_SUBMIT_EMP_NO { get; set; }
        public string CF_CHECK_TEXT { get; set; }
        public DateTime CF_CHECK_DT { get; set; }
        public int CF_STATUS_CD { get; set; }
        /// <summary>是否反审核</summary>
        public bool CF_ReAuditFG { get; set; }
    }
}
