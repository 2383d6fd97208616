using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_CONTRACT (销售合同)
    /// </summary>
    public class ContractDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按合同号取合同，没有时返回null
        /// </summary>
        public Contract GetModel(string contractNo)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT SC_NO, SC_ORDER_NO, SC_CREATE_DT, SC_STATUS, SC_AUDIT_STATUS FROM SALES_CONTRACT WHERE SC_NO = @SC_NO",
                ref dt, Param("@SC_NO", contractNo));
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            Contract model = new Contract();
            model.SC_NO = Method.FixToString(row["SC_NO"]);
            model.SC_ORDER_NO = Method.FixToString(row["SC_ORDER_NO"]);
            model.SC_CREATE_DT = Method.FixToDateTime(row["SC_CREATE_DT"]);
            model.SC_STATUS = Method.FixToInt(row["SC_STATUS"]);
            model.SC_AUDIT_STATUS = Method.FixToInt(row["SC_AUDIT_STATUS"]);
            return model;
        }

        /// <summary>
        /// 订单是否已有合同；condition 为调用方另加的条件 (以 " and " 起首，如排除合同本身)
        /// </summary>
        public bool HasContract(string orderNo, string condition)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM SALES_CONTRACT WHERE SC_ORDER_NO = @SC_ORDER_NO " + condition, ref dt, Param("@SC_ORDER_NO", orderNo));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    }
}
