/*
 * Carries one product line of an order, with prices, quantity, serial number, service dates and
 * the save action for that line.
 */
using System;

namespace Lorrolio.CRMS.Entities.SalesBehavior
{
    /// <summary>
    /// 实体类 SALES_ORDER_DETAIL (订单产品)
    /// </summary>
    [Serializable]
    public class OrderProduct
    {
        public int SOD_KEY { get; set; }
        public string SOD_PROD_NO { get; set; }
        public string SOD_PROD_NAME { get; set; }
        public string SOD_PROD_UNIT { get; set; }
        public string SOD_PROD_SERIAL { get; set; }
        /// <summary>
        /// Order price, discount and real price are three independent values; no relation among
        /// them is enforced here.
        /// </summary>
        public decimal SOD_ORDER_PRICE { get; set; }
        public decimal SOD_ORDER_QTY { get; set; }
        public decimal SOD_SALEOFF { get; set; }
        public decimal SOD_REAL_PRICE { get; set; }
        /// <summary>
        /// Nothing checks that the start date falls before the end date.
        /// </summary>
        public DateTime SOD_PROD_SD { get; set; }
        public DateTime SOD_PROD_ED { get; set; }
        public string SOD_REMARK { get; set; }
        /// <summary>保存时的动作 (ConstantEnum.DalActionCode：0 不变、1 新增、2 删除)</summary>
        public int LOAD_STATUS { get; set; }
    }
}
