using System;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_PHONES (客户其他电话)
    /// </summary>
    public class CustPhonesDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 除编号为 key 的记录外，是否有符合条件的记录；strWhere 为调用方拼好的条件 (如 " AND ...")
        /// </summary>
        public bool CheckPhoneExists(int key, string strWhere)
        {
            string sql = "SELECT COUNT(1) FROM CUST_PHONES WHERE CPH_KEY <> @CPH_KEY " + strWhere;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CPH_KEY", key));
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    }
}
