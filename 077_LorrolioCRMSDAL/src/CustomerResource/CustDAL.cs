using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 数据访问类 CUST (客户)
    /// </summary>
    public class CustDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 负责人超过跟进周期(SYS_INFO 14，天)没有跟进的客户退回公共客户 (存储过程 UP_CustFollowUpCycle)
        /// </summary>
        public void CheckCustByFollowUpCycle(DateTime currentDate)
        {
            SqlParameter[] pms = { new SqlParameter("@CurrentDate", SqlDbType.DateTime) };
            pms[0].Value = currentDate;
            database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "UP_CustFollowUpCycle", pms);
        }

        /// <summary>
        /// 按条件取客户列表；strWhere/strTop/strSort 为调用方拼好的SQL片段
        /// </summary>
        public DataTable GetCustListByAuth(string strWhere, string strTop, string strSort)
        {
            string sql = string.Format("SELECT {0} * FROM CUST WHERE 1=1 {1} {2}", strTop, strWhere, strSort);
            DataTable dt = null;
            database.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// 按名称取客户编号(非管理者只查自己负责的客户)，没有时返回string.Empty
        /// </summary>
        public string CheckCust(string custName, string empNo, bool isManager)
        {
            string sql = "SELECT TOP 1 CUST_KEY FROM CUST WHERE CUS_NM_LINE = @CUS_NM_LINE";
            if (!isManager)
            {
                sql += " AND CUS_EMP_ID = @CUS_EMP_ID";
            }
            SqlParameter[] pms = { new SqlParameter("@CUS_NM_LINE", SqlDbType.NVarChar), new SqlParameter("@CUS_EMP_ID", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)custName ?? DBNull.Value;
            pms[1].Value = (object)empNo ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 更新客户的修改人与修改时间
        /// </summary>
        public int UpdateModifyDT(string custKey, string empNo)
        {
            string sql = "UPDATE CUST SET CUS_LST_MAINT_BY = @CUS_LST_MAINT_BY, CUS_LST_MAINT_DT = @CUS_LST_MAINT_DT WHERE CUST_KEY = @CUST_KEY";
            SqlParameter[] pms = {
                new SqlParameter("@CUS_LST_MAINT_BY", SqlDbType.NVarChar, 20),
                new SqlParameter("@CUS_LST_MAINT_DT", SqlDbType.DateTime),
                new SqlParameter("@CUST_KEY", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            pms[1].Value = DateTime.Now;
            pms[2].Value = (object)custKey ?? DBNull.Value;
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms);
        }
    }
}
