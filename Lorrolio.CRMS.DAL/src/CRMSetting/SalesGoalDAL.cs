/*
 * Stores yearly sales goals in SALES_GOAL, with their monthly amounts in SALES_GOAL_DETAIL, and
 * computes goal-versus-actual figures from SALES_ORDER and activity counts from other tables.
 * Almost every read goes through the private Load helper, which returns a table detached from its
 * DataSet. Add inserts the header, reads back its new identity and then writes each month under
 * that key with AddDetail. Update rewrites the header and then updates or adds months, and Delete
 * removes the months before the header. GetList builds a SQL string and passes it, with the paging
 * arguments, to the Pagination stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SalesBehavior;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.CRMSetting
{
    /// <summary>
    /// 数据访问类 SALES_GOAL / SALES_GOAL_DETAIL (年度销售目标与各月金额)
    /// </summary>
    public class SalesGoalDAL
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Runs sql as text. A DataTable can belong to only one DataSet, so detaching it is what
        /// allows a caller to add the result to a DataSet of its own without an exception.
        /// </summary>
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
            // COUNT(1) always returns exactly one row, so reading Rows[0] below needs no empty
            // check. A match requires creator, target number and year to agree at once.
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
            // Both figures come back in one row, and ISNULL turns a missing goal or an absence of
            // orders into 0. The goal is summed only from the header with the highest SGO_KEY for
            // that number, type and year. Months are inclusive, so monthFrom 1 and monthTo 3 sums
            // January to March. Orders use a half-open range, for example from 1 January up to but
            // excluding 1 April. A typeCd other than 1 or 2 matches no employee, so SALES_AMT is
            // then 0.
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
            // EMP_NAME carries the department name for a type 2 row and the employee name
            // otherwise. It is null when the joined department or employee row does not exist,
            // because both joins are LEFT JOINs.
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
            // Always five rows, SEQ 1 to 5, because each COUNT returns a row even when it is zero,
            // so callers may read the rows by position. A null order status counts as not
            // cancelled in the fifth count.
            return Load(@"SELECT 1 AS SEQ, COUNT(1) AS Num FROM CUST_COMMUNICATION WHERE CC_CREATE_BY = @EMP_NO AND CC_COMMU_DT >= @FROM AND CC_COMMU_DT < @TO
 UNION ALL SELECT 2, COUNT(1) FROM SALES_REFERRL WHERE SRF_EMP_NO = @EMP_NO AND SRF_CREATE_DT >= @FROM AND SRF_CREATE_DT < @TO
 UNION ALL SELECT 3, COUNT(1) FROM SALES_APPOINTMENT WHERE SA_EMP_NO = @EMP_NO AND SA_CONTACT_DT >= @FROM AND SA_CONTACT_DT < @TO
 UNION ALL SELECT 4, COUNT(1) FROM CUST WHERE CUS_EMP_ID = @EMP_NO AND CUS_CREATE_DT >= @FROM AND CUS_CREATE_DT < @TO
 UNION ALL SELECT 5, COUNT(1) FROM SALES_ORDER WHERE SO_SALES_NO = @EMP_NO AND ISNULL(SO_ORDER_STATUS, 0) <> 9 AND SO_ORDER_DT >= @FROM AND SO_ORDER_DT < @TO
 ORDER BY SEQ", Param("@EMP_NO", empNo), Param("@FROM", from), Param("@TO", to));
        }

        public SalesGoal GetModel(int sgoKey)
        {
            // The LEFT JOIN keeps a goal whose employee row is missing and leaves EMP_NAME empty.
            // For a team goal, SGO_EMP_NO holds a department number, which is still compared with
            // employee numbers here.
            DataTable dt = Load("SELECT G.*, E.EMP_NAME FROM SALES_GOAL G LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = G.SGO_EMP_NO WHERE G.SGO_KEY = @SGO_KEY",
                Param("@SGO_KEY", sgoKey));
            // A key that matches no goal returns null instead of an entity.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow r = dt.Rows[0];
            SalesGoal m = new SalesGoal();
            m.SGO_KEY = Method.FixToInt(r["SGO_KEY"]);
            m.SGO_EMP_NO = Method.FixToString(r["SGO_EMP_NO"]);
            m.SGO_EMP_NAME = Method.FixToString(r["EMP_NAME"]);
            m.SGO_GOAL_YEAR = Method.FixToInt(r["SGO_GOAL_YEAR"]);
            m.SGO_TYPE_CD = Method.FixToInt(r["SGO_TYPE_CD"]);
            m.SGO_REMARK = Method.FixToString(r["SGO_REMARK"]);
            m.SGO_CREATE_BY = Method.FixToString(r["SGO_CREATE_BY"]);
            m.SGO_CREATE_DT = Method.FixToDateTime(r["SGO_CREATE_DT"]);
            m.SGO_LST_MAINT_BY = Method.FixToString(r["SGO_LST_MAINT_BY"]);
            m.SGO_LST_MAINT_DT = Method.FixToDateTime(r["SGO_LST_MAINT_DT"]);
            return m;
        }

        public DataTable GetDetails(int sgoKey)
        {
            // SGD_KEY is returned with each month so that a caller can send existing months back
            // to Update, where they are changed rather than inserted again.
            return Load("SELECT SGD_KEY, SGD_MONTH, SGD_GOAL_AMT, SGD_REMARK FROM SALES_GOAL_DETAIL WHERE SGD_SGO_KEY = @SGO_KEY ORDER BY SGD_MONTH",
                Param("@SGO_KEY", sgoKey));
        }

        public int Add(SalesGoal m)
        {
            // The insert and SELECT SCOPE_IDENTITY run as one batch, so the single returned row
            // holds the key generated by this insert and not one produced in another scope.
            DataTable dt = Load(@"INSERT INTO SALES_GOAL (SGO_EMP_NO, SGO_GOAL_YEAR, SGO_TYPE_CD, SGO_REMARK, SGO_CREATE_BY, SGO_CREATE_DT, SGO_LST_MAINT_BY, SGO_LST_MAINT_DT)
 VALUES (@EMP, @YEAR, @TYPE, @REMARK, @CBY, @CDT, @UBY, @UDT); SELECT CAST(SCOPE_IDENTITY() AS int)",
                Param("@EMP", m.SGO_EMP_NO), Param("@YEAR", m.SGO_GOAL_YEAR), Param("@TYPE", m.SGO_TYPE_CD), Param("@REMARK", m.SGO_REMARK),
                Param("@CBY", m.SGO_CREATE_BY), Param("@CDT", m.SGO_CREATE_DT), Param("@UBY", m.SGO_LST_MAINT_BY), Param("@UDT", m.SGO_LST_MAINT_DT));
            int key = Method.FixToInt(dt.Rows[0][0]);
            // With a null DETAIL_LIST only the header is saved; otherwise the months are inserted
            // one statement each after the header exists.
            if (m.DETAIL_LIST != null)
            {
                foreach (SalesGoalDetail d in m.DETAIL_LIST)
                {
                    AddDetail(key, d);
                }
            }
            return key;
        }

        /// <summary>
        /// Inserts one month under sgoKey; the affected-row count is not passed back to the caller.
        /// </summary>
        private static void AddDetail(int sgoKey, SalesGoalDetail d)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO SALES_GOAL_DETAIL (SGD_SGO_KEY, SGD_MONTH, SGD_GOAL_AMT, SGD_REMARK) VALUES (@SGO_KEY, @MONTH, @AMT, @REMARK)",
                Param("@SGO_KEY", sgoKey), Param("@MONTH", d.SGD_MONTH), Param("@AMT", d.SGD_GOAL_AMT), Param("@REMARK", d.SGD_REMARK));
        }

        /// <summary>
        /// 更新目标的员工与各月金额 (已有的月按 SGD_KEY 更新，没有的新增)；年与建立人不变
        /// </summary>
        public void Update(SalesGoal m)
        {
            // Only the target number and the maintenance fields change; year, type, remark and
            // creator stay as stored.
            database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_GOAL SET SGO_EMP_NO = @EMP, SGO_LST_MAINT_BY = @UBY, SGO_LST_MAINT_DT = @UDT WHERE SGO_KEY = @KEY",
                Param("@EMP", m.SGO_EMP_NO), Param("@UBY", m.SGO_LST_MAINT_BY), Param("@UDT", m.SGO_LST_MAINT_DT), Param("@KEY", m.SGO_KEY));
            if (m.DETAIL_LIST == null)
            {
                return;
            }
            foreach (SalesGoalDetail d in m.DETAIL_LIST)
            {
                // SGD_KEY 0 marks a month that has not been saved yet, and such a month is
                // inserted; any other key is updated. Months left out of the list are neither
                // changed nor deleted.
                if (d.SGD_KEY == 0)
                {
                    AddDetail(m.SGO_KEY, d);
                }
                else
                {
                    // Matching SGD_SGO_KEY as well stops a detail key that belongs to another goal
                    // from changing that goal's row; such a detail affects no row. SGD_MONTH
                    // itself is never changed.
                    database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE SALES_GOAL_DETAIL SET SGD_GOAL_AMT = @AMT, SGD_REMARK = @REMARK WHERE SGD_KEY = @KEY AND SGD_SGO_KEY = @SGO_KEY",
                        Param("@AMT", d.SGD_GOAL_AMT), Param("@REMARK", d.SGD_REMARK), Param("@KEY", d.SGD_KEY), Param("@SGO_KEY", m.SGO_KEY));
                }
            }
        }

        /// <summary>
        /// 员工目标列表第 pageIndex 页：目标 TARGET_AMT 为各月之和，已完成 COMPLETED_AMT 为该员工当年未取消订单的金额，
        /// 未完成 UNCOMPLETED_AMT 为其差 (不小于 0)；只列 empNo 设定的或为他设定的目标
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strWhere, string strSort, out int recordCount, string empNo)
        {
            // TARGET_AMT and COMPLETED_AMT are computed per goal in the inner query, and
            // UNCOMPLETED_AMT stops at 0: a target of 1000 with 1200 sold gives 0, and a target of
            // 1000 with 300 sold gives 700. Only type 1 goals are listed, and completed amounts
            // cover the whole calendar year SGO_GOAL_YEAR. empNo goes into N'...' literals with
            // each quote doubled, while strWhere is appended as given.
            string query = @"SELECT c.* FROM (SELECT t.*, CASE WHEN t.TARGET_AMT > t.COMPLETED_AMT THEN t.TARGET_AMT - t.COMPLETED_AMT ELSE 0 END AS UNCOMPLETED_AMT
 FROM (SELECT G.SGO_KEY, G.SGO_EMP_NO, E.EMP_NAME, G.SGO_GOAL_YEAR, G.SGO_CREATE_BY, G.SGO_CREATE_DT,
 ISNULL((SELECT SUM(D.SGD_GOAL_AMT) FROM SALES_GOAL_DETAIL D WHERE D.SGD_SGO_KEY = G.SGO_KEY), 0) AS TARGET_AMT,
 ISNULL((SELECT SUM(O.SO_TOTAL) FROM SALES_ORDER O WHERE O.SO_SALES_NO = G.SGO_EMP_NO AND ISNULL(O.SO_ORDER_STATUS, 0) <> 9
   AND YEAR(O.SO_ORDER_DT) = G.SGO_GOAL_YEAR), 0) AS COMPLETED_AMT
 FROM SALES_GOAL G LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = G.SGO_EMP_NO WHERE G.SGO_TYPE_CD = 1) t) c
 WHERE (c.SGO_CREATE_BY = N'" + (empNo ?? "").Replace("'", "''") + "' OR c.SGO_EMP_NO = N'" + (empNo ?? "").Replace("'", "''") + "') " + strWhere;
            // The procedure receives the query text as NVarChar(4000) and the sort as
            // NVarChar(1000); @RecordsCount and @PageCount are marked as outputs below.
            SqlParameter[] param = new SqlParameter[6]{
                new SqlParameter("@QueryStr",SqlDbType.NVarChar,4000),new SqlParameter("@PageSize",SqlDbType.Int),
                new SqlParameter("@PageCurrent",SqlDbType.Int),new SqlParameter("@RecordsCount",SqlDbType.Int),
                new SqlParameter("@PageCount",SqlDbType.Int),new SqlParameter("@FdOrder",SqlDbType.NVarChar,1000)
            };
            param[0].Value = query;
            param[1].Value = pageSize;
            param[2].Value = pageIndex;
            param[3].Direction = ParameterDirection.Output;
            param[4].Direction = ParameterDirection.Output;
            // A null, empty or blank strSort falls back to the newest goals first.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SGO_CREATE_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The total is read only after the call, because an output parameter holds its value
            // only once the procedure has run.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除目标与其各月金额
        /// </summary>
        public bool Delete(int sgoKey)
        {
            // The months are deleted first so that no SALES_GOAL_DETAIL row keeps pointing at a
            // removed header. The result reflects only the header delete, so a missing key returns
            // false.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_GOAL_DETAIL WHERE SGD_SGO_KEY = @KEY", Param("@KEY", sgoKey));
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_GOAL WHERE SGO_KEY = @KEY", Param("@KEY", sgoKey)) > 0;
        }
    }
}
