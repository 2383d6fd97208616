using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_CONTRACT (销售合同)
    /// </summary>
    [Serializable]
    public class Contract
    {
        public Contract()
        { }

        private string _sc_no;
        private string _sc_order_no;
        private DateTime _sc_create_dt;
        /// <summary>
        /// 合同号
        /// </summary>
        public string SC_NO
        {
            set { _sc_no = value; }
            get { return _sc_no; }
        }
        /// <summary>
        /// 订单号
        /// </summary>
        public string SC_ORDER_NO
        {
            set { _sc_order_no = value; }
            get { return _sc_order_no; }
        }
        /// <summary>
        /// 合同状态 (1 编辑，2 审核，3 审核通过，4 驳回)
        /// </summary>
        public int SC_STATUS { get; set; }
        /// <summary>
        /// 合同的审批状态 (FlowAudit_Audit_CD)
        /// </summary>
        public int SC_AUDIT_STATUS { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime SC_CREATE_DT
        {
            set { _sc_create_dt = value; }
            get { return _sc_create_dt; }
        }
        public string SC_CREATE_BY { get; set; }
        public DateTime SC_LST_MAINT_DT { get; set; }
        public string SC_LST_MAINT_BY { get; set; }
        /// <summary>
        /// 客户
        /// </summary>
        public string SC_CUST_KEY { get; set; }
        /// <summary>
        /// 合同主题 (列 SC_CONT_NAME)
        /// </summary>
        public string SC_SUBJECT { get; set; }
        public DateTime SC_SIGNED_DT { get; set; }
        /// <summary>
        /// 签约人姓名与员工号
        /// </summary>
        public string SC_SIGNED_EMP_NAME { get; set; }
        public string SC_SIGNED_EMP_NO { get; set; }
        public string SC_SIGNED_ADDR { get; set; }
        public string SC_CONTACT { get; set; }
        public string SC_REF_NO { get; set; }
        public decimal SC_TOTAL_AMT { get; set; }
        public string SC_REMARK { get; set; }
        /// <summary>
        /// 发票类型 (CODE_DESCR 'InvoiceType_CD')
        /// </summary>
        public int? SC_Invoice_Type { get; set; }
        /// <summary>
        /// 生效日期
        /// </summary>
        public DateTime SC_EFFE_DT { get; set; }
        /// <summary>
        /// 保存时一并写入的付款条项与附件
        /// </summary>
        public List<ContractPayItems> PayItems { get; set; }
        public List<ATTACHMENT> SC_ATTACHMENTS { get; set; }
    }
}
