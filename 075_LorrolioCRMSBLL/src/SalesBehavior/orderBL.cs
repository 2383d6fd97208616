using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 orderBL (销售订单)
    /// </summary>
    public class orderBL
    {
        private readonly OrderDAL dal = new OrderDAL();

        /// <summary>
        /// 按订单号取订单，没有时返回null
        /// </summary>
        public orderData GetOrderModel(string orderNo)
        {
            return dal.GetOrderModel(orderNo);
        }
    }
}
