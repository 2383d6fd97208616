/*
 * Serializable sales-order record passed between layers. It holds the order header, customer,
 * salesperson, payment, shipping and amount fields, the audit stamps, and the attachment and
 * product lists sent with a save. It also carries list-query input (page index, page size, a where
 * clause) and the total record count written back, so one object serves both as a row and as a
 * query request. No member holds logic: the auto-properties and the hand-written ones with backing
 * fields behave alike.
 */
using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 SALES_ORDER (销售订单)
    /// </summary>
    [Serializable]
    public class orderData
    {
        public orderData()
        { }

        private string _so_order_no;
        /// <summary>
        /// The field is not nullable, so a new object holds DateTime.MinValue here until the date
        /// is set.
        /// </summary>
        private DateTime _so_order_dt;
        private string _so_cust_name;
        private string _so_sales_name;
        /// <summary>
        /// 订单号
        /// </summary>
        public string SO_ORDER_NO
        {
            set { _so_order_no = value; }
            get { return _so_order_no; }
        }
        /// <summary>
        /// 订单日期
        /// </summary>
        public DateTime SO_ORDER_DT
        {
            set { _so_order_dt = value; }
            get { return _so_order_dt; }
        }
        /// <summary>
        /// 客户编号
        /// </summary>
        public string SO_CUST_KEY { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string SO_CUST_NAME
        {
            set { _so_cust_name = value; }
            get { return _so_cust_name; }
        }
        /// <summary>
        /// 业务员姓名
        /// </summary>
        public string SO_SALES_NAME
        {
            set { _so_sales_name = value; }
            get { return _so_sales_name; }
        }

        /// <summary>
        /// Left unset, the status is 0, which by the code list on the property means an order still
        /// being edited.
        /// </summary>
        private int _so_order_status;
        /// <summary>
        /// 订单状态 (0 编辑，1 已审核，8 取消，9 终止)
        /// </summary>
        public int SO_ORDER_STATUS
        {
            set { _so_order_status = value; }
            get { return _so_order_status; }
        }

        /// <summary>
        /// Also starts at 0, and the class does not check that the value is a valid audit code.
        /// </summary>
        private int _so_audit_status;
        /// <summary>
        /// 订单的审批状态 (FlowAudit_Audit_CD)
        /// </summary>
        public int SO_AUDIT_STATUS
        {
            set { _so_audit_status = value; }
            get { return _so_audit_status; }
        }

        /// <summary>
        /// 列表要取的页 (从1起)
        /// </summary>
        public int PageIndex { get; set; }
        /// <summary>
        /// 列表的查询条件 (以 " where " 起首)
        /// </summary>
        public string where { get; set; }
        /// <summary>
        /// 列表合乎条件的总笔数 (GetList 填入)
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// 列表每页笔数
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>业务员员工编号</summary>
        public string SO_SALES_NO { get; set; }
        /// <summary>负责人员工编号 (订单画面的业务员)</summary>
        public string SO_EMP_NO { get; set; }
        public string SO_CCM_NAME { get; set; }
        public string SO_ADDR { get; set; }
        public string SO_EMAIL { get; set; }
        /// <summary>来源商机 (SALES_REFERRL.SRF_KEY)</summary>
        public string SO_REF_NO { get; set; }
        /// <summary>来源报价单号</summary>
        public string SO_QUOT_NO { get; set; }
        /// <summary>
        /// Payment method and term are plain int codes with no range check; unset, they are 0.
        /// </summary>
        public int SO_PAY_METHOD { get; set; }
        public int SO_PAY_TERM { get; set; }
        /// <summary>
        /// Not nullable, so an unset ship date reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime SO_SHIP_DT { get; set; }
        public int SO_SHIP_METHOD { get; set; }
        /// <summary>
        /// Nullable, unlike the other code fields, so "no invoice type chosen" stays distinct from
        /// code 0.
        /// </summary>
        public int? SO_Invoice_Type { get; set; }
        /// <summary>
        /// Nothing here keeps the receivable in step with the total, freight or commission. For
        /// example, setting a total of 100 and freight of 20 leaves SO_RECEIVABLE at whatever was
        /// last assigned.
        /// </summary>
        public decimal SO_TOTAL { get; set; }
        public decimal? SO_FREIGHT { get; set; }
        public decimal? SO_COMMISSION { get; set; }
        public decimal SO_RECEIVABLE { get; set; }
        /// <summary>生效日期</summary>
        public DateTime SO_EFFECTDT { get; set; }
        public string SO_REMARK { get; set; }
        /// <summary>
        /// The creation and last-maintenance stamps are only carried; no member of this class fills
        /// them in.
        /// </summary>
        public string SO_CREATE_BY { get; set; }
        public DateTime SO_CREATE_DT { get; set; }
        public string SO_LST_MAINT_BY { get; set; }
        public DateTime SO_LST_MAINT_DT { get; set; }
        /// <summary>新增或删除的附件 (保存时)</summary>
        public System.Collections.Generic.List<Lorrolio.CRMS.Entities.SystemSetting.ATTACHMENT> SO_ATTACHMENTS { get; set; }
        /// <summary>订单产品 (保存时；LOAD_STATUS 为 DalActionCode)</summary>
        public System.Collections.Generic.List<Lorrolio.CRMS.Entities.SalesBehavior.OrderProduct> SO_ORDERPRODUCTS { get; set; }
    }
}
