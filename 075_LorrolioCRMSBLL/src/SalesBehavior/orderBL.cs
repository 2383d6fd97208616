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

        /// <summary>
        /// 已售产品统计 (Reports/ProdSoldStatistic)
        /// </summary>
        public DataTable GetProdSoldStatistic(string strWhere, string strSort)
        {
            return dal.GetProdSoldStatistic(strWhere, strSort);
        }

        /// <summary>
        /// 销售状况概况 (Reports/SalesSatusProfile)
        /// </summary>
        public DataTable GetSalesSatusProfileList(string strWhere, string strSort)
        {
            return dal.GetSalesSatusProfileList(strWhere, strSort);
        }

        /// <summary>
        /// 销售状况明细 (Reports/SalesSatusStatement)
        /// </summary>
        public DataTable GetSalesSatusStatementList(string strWhere, string strSort)
        {
            return dal.GetSalesSatusStatementList(strWhere, strSort);
        }

        /// <summary>
        /// 回款概况 (Reports/PaidProfile)
        /// </summary>
        public DataTable GetPaidProfile(string strWhere, string strOrder)
        {
            return dal.GetPaidProfile(strWhere, strOrder);
        }

        /// <summary>
        /// 回款明细 (Reports/PaidDetails)；totalAmount 为所列回款之和，receivableAmount 为所列合同的未收金额之和
        /// </summary>
        public DataTable GetPaidDetails(string strWhere, string strOrder, out decimal totalAmount, out decimal receivableAmount)
        {
            DataTable dt = dal.GetPaidDetails(strWhere, strOrder);
            totalAmount = 0;
            receivableAmount = 0;
            System.Collections.Generic.List<string> contracts = new System.Collections.Generic.List<string>();
            foreach (DataRow row in dt.Rows)
            {
                totalAmount += row["SCR_REMIT_AMT"] == System.DBNull.Value ? 0 : System.Convert.ToDecimal(row["SCR_REMIT_AMT"]);
                if (!contracts.Contains(row["SC_NO"].ToString()))
                {
                    contracts.Add(row["SC_NO"].ToString());
                    receivableAmount += System.Convert.ToDecimal(row["UNRECEIVED_AMT"]);
                }
            }
            return dt;
        }

            /// <summary>
        /// 没有完成的订单
        /// </summary>
        public System.Data.DataTable GetNoCompleteOrder()
        {
            return dal.GetNoCompleteOrder();
        }
    }
}
