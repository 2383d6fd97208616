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

        /// <summary>
        /// 外出统计：拜访单 (slo，客户 cst，拜访人 emp) 的拜访时间、拜访人、客户、联系人、电话、状态名称 SLO_STATUS_NM、主题；
        /// strWhere 以 "AND ..." 接在条件后
        /// </summary>
        public DataTable GetOutStatistics(string strWhere, string strOrder)
        {
            string sql = @"SELECT slo.SLO_KEY, slo.SLO_LEAD_DT, emp.EMP_NAME, cst.CUS_NM_LINE, slo.SLO_CCM_NAME, slo.SLO_CCM_PHONE,
 st.CDE_CODE_DESCR AS SLO_STATUS_NM, slo.SLO_SUBJECT
 FROM TRACK_CONTACT_OUT slo LEFT JOIN CUST cst ON cst.CUST_KEY = slo.SLO_CUST_KEY LEFT JOIN EMPLOYEE emp ON emp.EMP_EMP_NO = slo.SLO_EMP_NO
 LEFT JOIN CODE_DESCR st ON st.CDE_INT_TYP_CD = N'SLO_STATUS' AND st.CDE_CODE = CAST(slo.SLO_STATUS AS nvarchar(10))
 WHERE 1 = 1 " + strWhere + " ORDER BY " + strOrder;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt);
            return dt;
        }
    }
}
