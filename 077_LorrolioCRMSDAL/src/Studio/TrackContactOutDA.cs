using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据访问类 TRACK_CONTACT_OUT (外出拜访客户)
    /// </summary>
    public class TrackContactOutDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按编号取拜访单：TRACK_CONTACT_OUT 各列，客户名称 CUS_NM_LINE，拜访人姓名 SLO_EMP_NAME
        /// </summary>
        public DataTable GetDetail(string key)
        {
            string sql = @"SELECT S.*, C.CUS_NM_LINE, E.EMP_NAME AS SLO_EMP_NAME
 FROM TRACK_CONTACT_OUT S LEFT JOIN CUST C ON C.CUST_KEY = S.SLO_CUST_KEY
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SLO_EMP_NO WHERE S.SLO_KEY = @SLO_KEY";
            SqlParameter[] pms = { new SqlParameter("@SLO_KEY", SqlDbType.NVarChar, 50) };
            pms[0].Value = (object)key ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }
    }
}
