namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 订单相关枚举
    /// </summary>
    public class orderEnum
    {
        /// <summary>
        /// 订单状态 (SALES_ORDER.SO_ORDER_STATUS，同 ConstantEnum.OrderStatus 的 EFFECTIVE、USELESS)
        /// </summary>
        public enum SoOrderStatus
        {
            有效 = 8,
            失效 = 9
        }
    }
}
