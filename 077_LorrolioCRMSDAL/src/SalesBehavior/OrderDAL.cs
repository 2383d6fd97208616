using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_ORDER (销售订单)
    /// </summary>
    public class OrderDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按订单号取订单，没有时返回null
        /// </summary>
        public orderData GetOrderModel(string orderNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT SO_ORDER_NO, SO_ORDER_DT, SO_CUST_NAME, SO_SALES_NAME, SO_ORDER_STATUS, SO_AUDIT_STATUS FROM SALES_ORDER WHERE SO_ORDER_NO = @SO_ORDER_NO",
                ref dt, Param("@SO_ORDER_NO", orderNo));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            orderData model = new orderData();
            model.SO_ORDER_NO = Method.FixToString(row["SO_ORDER_NO"]);
            model.SO_ORDER_DT = Method.FixToDateTime(row["SO_ORDER_DT"]);
            model.SO_CUST_NAME = Method.FixToString(row["SO_CUST_NAME"]);
            model.SO_SALES_NAME = Method.FixToString(row["SO_SALES_NAME"]);
            model.SO_ORDER_STATUS = Method.FixToInt(row["SO_ORDER_STATUS"]);
            model.SO_AUDIT_STATUS = Method.FixToInt(row["SO_AUDIT_STATUS"]);
            return model;
        }

        /// <summary>
        /// 订单是否已生成合同 (SALES_CONTRACT.SC_ORDER_NO)
        /// </summary>
        public bool ExistContract(string orderNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM SALES_CONTRACT WHERE SC_ORDER_NO = @SO_ORDER_NO", ref dt, Param("@SO_ORDER_NO", orderNo));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 合乎条件的订单产品 (SALES_ORDER_DETAIL) 笔数
        /// </summary>
        public int CountOrderDetail(string where)
        {
            DataTable dt = null;
            database.LoadData("SELECT COUNT(1) FROM SALES_ORDER_DETAIL " + where, ref dt);
            return Convert.ToInt32(dt.Rows[0][0]);
        }
            /// <summary>
        /// 没有完成的订单 (ORDERMAST.ODMT_COMPLETE 不为1)
        /// </summary>
        public DataTable GetNoCompleteOrder()
        {
            DataTable dt = null;
            database.LoadData("SELECT * FROM ORDERMAST WHERE ISNULL(ODMT_COMPLETE, 0) = 0", ref dt);
            return dt;
        }
    }
}
