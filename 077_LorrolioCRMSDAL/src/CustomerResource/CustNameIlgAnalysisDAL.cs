using System;
using System.Data;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST_NAME_ILG_ANALYSIS (客户名称查重时忽略的关键字)
    /// </summary>
    public class CustNameIlgAnalysisDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 全部关键字
        /// </summary>
        public DataTable GetList()
        {
            DataTable dt = null;
            database.LoadData("SELECT * FROM CUST_NAME_ILG_ANALYSIS", ref dt);
            return dt;
        }

        /// <summary>
        /// 除编号为 cniaKey 的记录外，是否已有此关键字
        /// </summary>
        public bool Exist(int cniaKey, string nameKey)
        {
            string sql = "SELECT COUNT(1) FROM CUST_NAME_ILG_ANALYSIS WHERE CNIA_KEY <> @CNIA_KEY AND CNIA_NAME_KEY = @CNIA_NAME_KEY";
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, SqlHelperExtensions.Param("@CNIA_KEY", cniaKey), SqlHelperExtensions.Param("@CNIA_NAME_KEY", nameKey));
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }
    }
}
