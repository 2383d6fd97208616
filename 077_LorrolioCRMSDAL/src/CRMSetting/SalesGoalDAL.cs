using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.CRMSetting
{
    /// <summary>
    /// 数据访问类 SALES_GOAL / SALES_GOAL_DETAIL (年度销售目标与各月金额)
    /// </summary>
    public class SalesGoalDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        private static DataTable Load(string sql, params SqlParameter[] pms)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, sql, out dt, pms);
            // 结果表不属任何 DataSet，由调用者放入
            dt.DataSet.Tables.Remove(dt);
            return dt;
        }

        /// <summary>
        /// createBy 是否已为 empNo (员工或团队) 设定了 year 年的目标
        /// </summary>
        public bool Exists(string createBy, string empNo, int year)
        {
            DataTable dt = Load("SELECT COUNT(1) FROM SALES_GOAL WHERE SGO_CREATE_BY = @SGO_CREATE_BY AND SGO_EMP_NO = @SGO_EMP_NO AND SGO_GOAL_YEAR = @SGO_GOAL_YEAR",
                Param("@SGO_CREATE_BY", createBy), Param("@SGO_EMP_NO", empNo), Param("@SGO_GOAL_YEAR", year));
            return Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 目标与实绩 (SGD_GOAL_AMT, SALES_AMT)：year 年第 monthFrom 至 monthTo 月的目标 (员工或团队最新的一笔目标)，
        /// 与 [from, to) 之间未取消订单 (SO_ORDER_STATUS 9 为取消) 的金额；团队 (typeCd 2) 为该部门员工的订单
        /// </summary>
        public DataTable GetGoalAndSales(string no, int typeCd, int year, int monthFrom, int monthTo, DateTime from, DateTime to)
        {
            return Load(@"SELECT ISNULL((SELECT SUM(D.SGD_GOAL_AMT) FROM SALES_GOAL_DETAIL D
   WHERE D.SGD_SGO_KEY = (SELECT MAX(G.SGO_KEY) FROM SALES_GOAL G WHERE G.SGO_EMP_NO = @NO AND G.SGO_TYPE_CD = @TYPE AND G.SGO_GOAL_YEAR = @YEAR)
   AND D.SGD_MONTH >= @M1 AND D.SGD_MONTH <= @M2), 0) AS SGD_GOAL_AMT,
 ISNULL((SELECT SUM(O.SO_TOTAL) FROM SALES_ORDER O
   WHERE ISNULL(O.SO_ORDER_STATUS, 0) <> 9 AND O.SO_ORDER_DT >= @FROM AND O.SO_ORDER_DT < @TO
   AND O.SO_SALES_NO IN (SELECT E.EMP_EMP_NO FROM EMPLOYEE E
     WHERE (@TYPE = 1 AND E.EMP_EMP_NO = @NO) OR (@TYPE = 2 AND CAST(E.EMP_DEPT_NO AS nvarchar(20)) = @NO))), 0) AS SALES_AMT",
                Param("@NO", no), Param("@TYPE", typeCd), Param("@YEAR", year), Param("@M1", monthFrom), Param("@M2", monthTo),
                Param("@FROM", from), Param("@TO", to));
        }

        /// <summary>
        /// empNo 为下属员工 (SHOW_TYPE 1) 或下属团队 (SHOW_TYPE 2) 设定的 year 年目标 (SGO_KEY, SGO_EMP_NO, SHOW_TYPE, EMP_NAME)
        /// </summary>
        public DataTable GetTeamGoals(string empNo, int year)
        {
            return Load(@"SELECT G.SGO_KEY, G.SGO_EMP_NO, G.SGO_TYPE_CD AS SHOW_TYPE,
 CASE WHEN G.SGO_TYPE_CD = 2 THEN P.DEPT_NAME ELSE E.EMP_NAME END AS EMP_NAME
 FROM SALES_GOAL G
 LEFT JOIN EMPLOYEE E ON G.SGO_TYPE_CD = 1 AND E.EMP_EMP_NO = G.SGO_EMP_NO
 LEFT JOIN DEPT P ON G.SGO_TYPE_CD = 2 AND CAST(P.DEPT_ID AS nvarchar(20)) = G.SGO_EMP_NO
 WHERE G.SGO_CREATE_BY = @EMP_NO AND G.SGO_GOAL_YEAR = @YEAR AND NOT (G.SGO_TYPE_CD = 1 AND G.SGO_EMP_NO = @EMP_NO)
 ORDER BY G.SGO_KEY", Param("@EMP_NO", empNo), Param("@YEAR", year));
        }

        /// <summary>
        /// 员工在 [from, to) 之间的销售参考数 (Num)，依次为：沟通、销售机会、约会、新客户、成交订单
        /// </summary>
        public DataTable GetReferenceCounts(string empNo, DateTime from, DateTime to)
        {
            return Load(@"SELECT 1 AS SEQ, COUNT(1) AS Num FROM CUST_COMMUNICATION WHERE CC_CREATE_BY = @EMP_NO AND CC_COMMU_DT >= @FROM AND CC_COMMU_DT < @TO
 UNION ALL SELECT 2, COUNT(1) FROM SALES_REFERRL WHERE SRF_EMP_NO = @EMP_NO AND SRF_CREATE_DT >= @FROM AND SRF_CREATE_DT < @TO
 UNION ALL SELECT 3, COUNT(1) FROM SALES_APPOINTMENT WHERE SA_EMP_NO = @EMP_NO AND SA_CONTACT_DT >= @FROM AND SA_CONTACT_DT < @TO
 UNION ALL SELECT 4, COUNT(1) FROM CUST WHERE CUS_EMP_ID = @EMP_NO AND CUS_CREATE_DT >= @FROM AND CUS_CREATE_DT < @TO
 UNION ALL SELECT 5, COUNT(1) FROM SALES_ORDER WHERE SO_SALES_NO = @EMP_NO AND ISNULL(SO_ORDER_STATUS, 0) <> 9 AND SO_ORDER_DT >= @FROM AND SO_ORDER_DT < @TO
 ORDER BY SEQ", Param("@EMP_NO", empNo), Param("@FROM", from), Param("@TO", to));
        }
    }
}
