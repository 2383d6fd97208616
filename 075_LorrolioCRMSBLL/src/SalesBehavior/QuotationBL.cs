using Lorrolio.CRMS.DAL.SalesBehavior;
using Lorrolio.CRMS.Entities.SalesBehavior;

namespace Lorrolio.CRMS.BLL.SalesBehavior
{
    /// <summary>
    /// 业务逻辑类 QuotationBL (报价单)
    /// </summary>
    public class QuotationBL
    {
        private readonly QuotionDA dal = new QuotionDA();

        /// <summary>
        /// 按报价单号取报价单，没有时返回null
        /// </summary>
        public QUOTION GetModel(string quotNo)
        {
            return dal.GetModel(quotNo);
        }

        /// <summary>
        /// 报价单号是否存在
        /// </summary>
        public bool CheckQuotationNo(string quotNo)
        {
            return dal.GetModel(quotNo) != null;
        }

        /// <summary>
        /// 订单号是否存在
        /// </summary>
        public bool OrderExists(string orderNo)
        {
            return new OrderDAL().GetOrderModel(orderNo) != null;
        }

        /// <summary>
        /// 报价单的产品 (订单由报价单带入产品时用)
        /// </summary>
        public System.Data.DataTable GetItems(string quotNo)
        {
            return dal.GetItems(quotNo);
        }
    }
}
