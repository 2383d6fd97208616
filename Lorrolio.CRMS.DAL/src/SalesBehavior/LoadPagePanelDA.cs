/*
 * Supplies the home-page panels for one employee: GetList picks one of four fixed queries by panel
 * number, and GetHandingEvent merges pending visits, consultations, complaints and audit steps
 * into one dated list. Both bind the employee number as an NVarChar(20) parameter, passing DBNull
 * when it is null so nothing matches. The panel queries in LIST_SQL return at most five rows each,
 * except panel 3, which unions all open consultations and complaints and sorts them newest first
 * by their shared ITEM_DT column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类：首页(今日事务)各栏目的数据
    /// </summary>
    public class LoadPagePanelDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        // 0 新客户，1 销售机会，2 待拜访，3 待处理的客户服务(processtype 0 咨询请求，1 投诉)
        private static readonly string[] LIST_SQL = {
            @"SELECT TOP 5 C.CUST_KEY AS KEY_VALUE, C.CUS_NM_LINE AS CUST_NAME, C.CUS_CREATE_DT AS ITEM_DT
 FROM CUST C WHERE C.CUS_EMP_ID = @EMP_NO ORDER BY C.CUS_CREATE_DT DESC",
            @"SELECT TOP 5 S.SRF_KEY AS KEY_VALUE, C.CUS_NM_LINE AS CUST_NAME, S.SRF_SUBJECT AS ITEM_TEXT
 FROM SALES_REFERRL S LEFT JOIN CUST C ON C.CUST_KEY = S.SRF_CUST_KEY
 WHERE S.SRF_EMP_NO = @EMP_NO AND S.SRF_STATUS = 0 ORDER BY S.SRF_CREATE_DT DESC",
            @"SELECT TOP 5 A.SA_KEY AS KEY_VALUE, C.CUS_NM_LINE AS CUST_NAME, A.SA_CONTACT_DT AS ITEM_DT
 FROM SALES_APPOINTMENT A LEFT JOIN CUST C ON C.CUST_KEY = A.SA_CUST_KEY
 WHERE A.SA_EMP_NO = @EMP_NO AND ISNULL(A.SA_STATUS, 0) = 0 ORDER BY A.SA_CONTACT_DT",
            @"SELECT R.CCN_CONS_NO AS KEY_VALUE, C.CUS_NM_LINE AS CUST_NAME, '0' AS processtype, D.CDE_CODE_DESCR, R.CCN_CREATE_DT AS ITEM_DT
 FROM CUST_CONSULTATION R LEFT JOIN CUST C ON C.CUST_KEY = R.CCN_CUST_KEY
 LEFT JOIN CODE_DESCR D ON D.CDE_INT_TYP_CD = N'CCN_CONS_TYPE_CD' AND D.CDE_CODE = CAST(R.CCN_CONS_TYPE_CD AS nvarchar(50))
 WHERE R.CCN_ANSWER_EMP_NO = @EMP_NO AND R.CCN_ANSWER_FG = 0
 UNION ALL
 SELECT P.CCMP_CCMP_NO AS KEY_VALUE, C.CUS_NM_LINE AS CUST_NAME, '1' AS processtype, D.CDE_CODE_DESCR, P.CCMP_CREATE_DT AS ITEM_DT
 FROM CUST_COMPLAINTS P LEFT JOIN CUST C ON C.CUST_KEY = P.CCMP_CUST_KEY
 LEFT JOIN CODE_DESCR D ON D.CDE_INT_TYP_CD = N'CCMP_TYPE_CD' AND D.CDE_CODE = CAST(P.CCMP_TYPE_CD AS nvarchar(50))
 WHERE P.CCMP_DEAL_EMP_NO = @EMP_NO AND P.CCMP_EXECUTE_FG = 0
 ORDER BY ITEM_DT DESC" };

        /// <summary>
        /// 首页栏目的列表 (KEY_VALUE, CUST_NAME, ITEM_TEXT/ITEM_DT, processtype)
        /// </summary>
        public DataTable GetList(string type, string empNo)
        {
            // The panel number arrives as a string and is converted by Method.FixToInt; an index
            // outside LIST_SQL returns an empty DataTable with no columns instead of running a
            // query.
            int index = Method.FixToInt(type);
            if (index < 0 || index >= LIST_SQL.Length)
            {
                return new DataTable();
            }
            SqlParameter[] pms = { new SqlParameter("@EMP_NO", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, LIST_SQL[index], ref dt, pms);
            return dt;
        }

        /// <summary>
        /// 时间段内的待办事项 (EVENT_KEY, EVENT_TYPE, EVENT_TITLE, EVENT_DT)：
        /// 拜访(2)、客户咨询请求(4)、投诉(5)，及待我审核的审批 (EVENT_KEY 为 AD_KEY；订单 7、合同 8、费用 9、拜访 10、报价单 11、市场活动 13，不论时间段)
        /// </summary>
        public DataTable GetHandingEvent(string empNo, DateTime startTime, DateTime endTime)
        {
            // BETWEEN includes both ends, so a row dated exactly at endTime is listed. The audit
            // branch has no date filter: every step assigned to this employee with AD_STAT_CD 0
            // appears whatever the range, with EVENT_TYPE taken from the CASE, e.g. AU_REL_TYP_CD
            // 3 gives 8. Its EVENT_KEY is AD_KEY cast to nvarchar(20) so it can share a column
            // with the other branches' keys, and its EVENT_TITLE is the related record key, not a
            // customer name. Column names come from the first SELECT, which is why ORDER BY can
            // use EVENT_DT.
            string sql = @"SELECT A.SA_KEY AS EVENT_KEY, 2 AS EVENT_TYPE, C.CUS_NM_LINE AS EVENT_TITLE, A.SA_CONTACT_DT AS EVENT_DT
 FROM SALES_APPOINTMENT A LEFT JOIN CUST C ON C.CUST_KEY = A.SA_CUST_KEY
 WHERE A.SA_EMP_NO = @EMP_NO AND ISNULL(A.SA_STATUS, 0) = 0 AND A.SA_CONTACT_DT BETWEEN @START_DT AND @END_DT
 UNION ALL
 SELECT R.CCN_CONS_NO, 4, C.CUS_NM_LINE, R.CCN_CREATE_DT
 FROM CUST_CONSULTATION R LEFT JOIN CUST C ON C.CUST_KEY = R.CCN_CUST_KEY
 WHERE R.CCN_ANSWER_EMP_NO = @EMP_NO AND R.CCN_ANSWER_FG = 0 AND R.CCN_CREATE_DT BETWEEN @START_DT AND @END_DT
 UNION ALL
 SELECT P.CCMP_CCMP_NO, 5, C.CUS_NM_LINE, P.CCMP_DEAL_DT
 FROM CUST_COMPLAINTS P LEFT JOIN CUST C ON C.CUST_KEY = P.CCMP_CUST_KEY
 WHERE P.CCMP_DEAL_EMP_NO = @EMP_NO AND P.CCMP_EXECUTE_FG = 0 AND P.CCMP_DEAL_DT BETWEEN @START_DT AND @END_DT
 UNION ALL
 SELECT CAST(D.AD_KEY AS nvarchar(20)), CASE A.AU_REL_TYP_CD WHEN 1 THEN 7 WHEN 2 THEN 11 WHEN 3 THEN 8 WHEN 4 THEN 9 WHEN 5 THEN 10 ELSE 13 END, A.AU_REL_KEY, A.AU_CREATE_DT
 FROM AUDIT_DETAIL D INNER JOIN AUDIT A ON A.AU_KEY = D.AD_AU_KEY AND A.AU_FP_KEY = D.AD_FP_KEY
 WHERE D.AD_EMP_NO = @EMP_NO AND D.AD_STAT_CD = 0
 ORDER BY EVENT_DT";
            SqlParameter[] pms = {
                new SqlParameter("@EMP_NO", SqlDbType.NVarChar, 20),
                new SqlParameter("@START_DT", SqlDbType.DateTime),
                new SqlParameter("@END_DT", SqlDbType.DateTime) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            pms[1].Value = startTime;
            pms[2].Value = endTime;
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, pms);
            return dt;
        }
    }
}
