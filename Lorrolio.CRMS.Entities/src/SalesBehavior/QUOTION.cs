/*
 * Carries one quotation header together with the product lines and attachments to be saved with
 * it; the SystemSetting namespace supplies the attachment type. Each line carries its own edit
 * status, which tells the saving code what to do with that line.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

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
        public string QUOT_CUST_KEY { get; set; }
        /// <summary>业务员 (EMPLOYEE.EMP_EMP_NO)</summary>
        public string QUOT_SALES_NO { get; set; }
        public string QUOT_CONTACT_MAN { get; set; }
        public string QUOT_ADDR { get; set; }
        public string QUOT_CCM_EMAIL { get; set; }
        /// <summary>
        /// Stored as given; it is not summed from QUOT_LIST here, so a caller that changes lines
        /// must update it too.
        /// </summary>
        public decimal QUOT_TOTAL_AMT { get; set; }
        /// <summary>发票类型 (InvoiceType_CD)</summary>
        public int? Quot_Invoice_Type { get; set; }
        /// <summary>报价单状态 (QUOT_STATUS：0 未生效，1 生效)</summary>
        public int QUOT_STATUS { get; set; }
        /// <summary>
        /// A second status value next to QUOT_STATUS; this class keeps no link between the two.
        /// </summary>
        public int QUOT_STATUS_CD { get; set; }
        public bool QUOT_IMPORT_FG { get; set; }
        public string QUOT_REMARK { get; set; }
        public string QUOT_CREATE_BY { get; set; }
        /// <summary>建立人姓名 (EMPLOYEE.EMP_NAME)</summary>
        public string QUOT_CREATE_BY_NM { get; set; }
        /// <summary>
        /// Create and maintenance dates are not nullable, so an unset one reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime QUOT_CREATE_DT { get; set; }
        public string QUOT_LST_MAINT_BY { get; set; }
        public DateTime QUOT_LST_MAINT_DT { get; set; }
        /// <summary>销售机会的状态 (SALES_REFERRL.SRF_STATUS)</summary>
        public int QUOT_REF_STATUS { get; set; }
        /// <summary>要保存的产品明细 (QUIT_STATUS 1 新增，2 修改，3 删除)</summary>
        public List<QUOT_ITEM> QUOT_LIST { get; set; }
        /// <summary>要保存的附件</summary>
        public List<ATTACHMENT> QUOT_ATTACHMENTS { get; set; }
    }
}
