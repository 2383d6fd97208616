using System;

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
    }
}
