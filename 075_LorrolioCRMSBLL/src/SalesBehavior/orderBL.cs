using System.Data;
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

        /// <summary>
        /// 按订单号取订单 (同 GetOrderModel)，没有时返回null
        /// </summary>
        public orderData GetModel(string orderNo)
        {
            return dal.GetOrderModel(orderNo);
        }

        /// <summary>
        /// 订单是否已生成合同
        /// </summary>
        public bool ExistContract(string orderNo)
        {
            return dal.ExistContract(orderNo);
        }

        /// <summary>
        /// 由订单生成的合同号，没有时为空
        /// </summary>
        public string GetContractKey(string orderNo)
        {
            return dal.GetContractKey(orderNo);
        }

        /// <summary>
        /// 合乎条件的订单产品笔数 (检查产品序列号是否已被别的订单使用)
        /// </summary>
        /// <param name="where">以 " WHERE ..." 起首、对 SALES_ORDER_DETAIL 的条件</param>
        public int CheckProSerialUnqiue(string where)
        {
            return dal.CountOrderDetail(where);
        }

        /// <summary>
        /// 带该序列号的订单产品
        /// </summary>
        public DataTable GetOrderDetailBySerialNum(string serial)
        {
            return dal.GetOrderDetailBySerialNum(serial);
        }

        /// <summary>
        /// 已完成订单中产品的序列号由 oldSerial 改为 newSerial；改动的笔数
        /// </summary>
        public int UpdateProductSerial(string oldSerial, string newSerial)
        {
            return dal.UpdateProductSerial(oldSerial, newSerial);
        }

        /// <summary>
        /// 记录一次产品序列号的更换
        /// </summary>
        public void ChangeProduct(Lorrolio.CRMS.Entities.SalesBehavior.SalesChangeProduct model)
        {
            dal.ChangeProduct(model);
        }

        /// <summary>
        /// 已成交列表 (Reports/DealDoneList)
        /// </summary>
        public DataTable GetDealDoneList(string strWhere, string strSort)
        {
            return dal.GetDealDoneList(strWhere, strSort);
        }

        /// <summary>
        /// 已售产品清单 (Reports/ProdSoldList)
        /// </summary>
        public DataTable GetProdSoldList(string strWhere, string strSort)
        {
            return dal.GetProdSoldList(strWhere, strSort);
        }
    }
}
