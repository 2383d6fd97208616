using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_QUOTATION (报价单)
    /// </summary>
    [Serializable]
    public class QUOTION
    {
        public string QUOT_NO { get; set; }
        public DateTime QUOT_DATE { get; set; }
        /// <summary>销售机会编号 (SALES_REFERRL.SRF_KEY)</summary>
        public string QUOT_REF_KEY { get; set; }
        /// <summary>客户名称 (CUST.CUS_NM_LINE)</summary>
        public string QUOT_CUST_NAME { get; set; }
        /// <summary>报价单的审批状态 (FlowAudit_Audit_CD)</summary>
        public int QUOT_AUDIT_STATUS { get; set; }
    }
}
