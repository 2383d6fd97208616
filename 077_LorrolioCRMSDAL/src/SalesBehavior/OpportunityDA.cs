using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_REFERRL (销售机会)
    /// </summary>
    public class OpportunityDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        public OpportunityData GetModel(string key)
        {
            string sql = @"SELECT S.SRF_KEY, S.SRF_SUBJECT, S.SRF_CUST_KEY, S.SRF_EMP_NO, S.SRF_STATUS, E.EMP_NAME
 FROM SALES_REFERRL S LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SRF_EMP_NO WHERE S.SRF_KEY = @SRF_KEY";
            SqlParameter[] pms = { new SqlParameter("@SRF_KEY", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)key ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            OpportunityData model = new OpportunityData();
            model.SRF_KEY = Method.FixToString(row["SRF_KEY"]);
            model.SRF_SUBJECT = Method.FixToString(row["SRF_SUBJECT"]);
            model.SRF_CUST_KEY = Method.FixToString(row["SRF_CUST_KEY"]);
            model.SRF_EMP_NO = Method.FixToString(row["SRF_EMP_NO"]);
            model.SRF_STATUS = Method.FixToInt(row["SRF_STATUS"]);
            model.EMP_NAME = Method.FixToString(row["EMP_NAME"]);
            return model;
        }

        /// <summary>
        /// 销售机会编号是否存在；condition 非空时须是该客户 (SRF_CUST_KEY) 的机会
        /// </summary>
        public bool SalesExistsOpp(string key, string condition)
        {
            string sql = @"SELECT COUNT(1) FROM SALES_REFERRL WHERE SRF_KEY = @SRF_KEY
 AND (@CUST_KEY = '' OR SRF_CUST_KEY = @CUST_KEY)";
            SqlParameter[] pms = { new SqlParameter("@SRF_KEY", SqlDbType.NVarChar, 20), new SqlParameter("@CUST_KEY", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)key ?? DBNull.Value;
            pms[1].Value = (condition ?? string.Empty).Trim();
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt != null && dt.Rows.Count > 0 && Method.FixToInt(dt.Rows[0][0]) > 0;
        }
    }
}
