using System;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_CONTACTMAN_PHONE (联系人其他电话)
    /// </summary>
    public class CustContactManPhoneDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 除编号为 key 的记录外，是否有符合条件的记录；strWhere 为调用方拼好的条件 (如 " AND ...")
        /// </summary>
        public bool CheckContactManPhoneExists(int key, string strWhere)
        {
            string sql = "SELECT COUNT(1) FROM CUST_CONTACTMAN_PHONE WHERE CMPH_KEY <> @CMPH_KEY " + strWhere;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CMPH_KEY", key));
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    }
}
