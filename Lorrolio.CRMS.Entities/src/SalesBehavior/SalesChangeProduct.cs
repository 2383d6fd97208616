/*
 * Records one serial number swap on an order product line, keeping the old and the new serial side
 * by side with who made the change.
 */
using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_CHANGE_PRODUCT (订单产品的序列号更换记录)
    /// </summary>
    [Serializable]
    public class SalesChangeProduct
    {
        public int SCP_ID { get; set; }
        public string SCP_ORDER_NO { get; set; }
        /// <summary>更换的订单产品 (SALES_ORDER_DETAIL.SOD_KEY)</summary>
        public int SCP_SOD_KEY { get; set; }
        public string SCP_OLD_PROD_SERIAL { get; set; }
        public string SCP_NEW_PROD_SERIAL { get; set; }
        public string SCP_CREATE_BY { get; set; }
        /// <summary>
        /// Unset, this reads as DateTime.MinValue.
        /// </summary>
        public DateTime SCP_CRATE_DT { get; set; }
    }
}
