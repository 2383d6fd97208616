/*
 * Reads and writes sales goal rows in SALES_GOALS. Select builds one query that joins each goal to
 * its employee and its type description, then counts the employee's referrals, leads or orders
 * within the goal's date window, depending on the goal type. GetList hands that query to the
 * Pagination stored procedure, and GetModel runs it for a single key. Add takes its key from
 * database.GetMaxID before inserting, Update rewrites the editable columns by key, and Delete
 * removes the row. Every method goes through the one static SqlHelper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.SalesBehavior
{
    /// <summary>
    /// 数据访问类 SALES_GOALS 的任务计划 (TargetAndPlanData)
    /// </summary>
    public class TargetAndPlanDA
    {
        /// <summary>
        /// One SqlHelper from SqlHelper.GetInstance, shared by every TargetAndPlanDA object and
        /// method.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 任务计划 a 连同任务人 b (EMPLOYEE)、类型说明 cde_code_descr (字典 SGO_GOAL_TYP_CD)、期间内已完成的次数 COMPLETE 与
        /// 未完成的次数 UNCOMPLETE、成交类的已成交金额 TargetTotal：类型 1 销售机会 (SALES_REFERRL)，2 接触 (SALES_LEAD)，
        /// 3 成交订单 (SALES_ORDER，未取消的)
        /// </summary>
        private static string Select(string cond)
        {
            // cond lands inside the derived table y, after the joins, so it may name a, b and cd
            // but not COMPLETE, UNCOMPLETE or TargetTotal. Each count window ends before
            // DATEADD(day, 1, SGO_END_DT), so an end date of the 31st still takes records stamped
            // late on the 31st. Status 9 orders are left out, while a NULL status reads as 0 and
            // is counted. UNCOMPLETE never goes below zero: a target of 10 with 7 done gives 3,
            // and with 12 done gives 0. A type other than 1, 2 or 3 gives COMPLETE 0.
            return @"SELECT y.*, CASE WHEN y.SGO_CALL_CNT > y.COMPLETE THEN y.SGO_CALL_CNT - y.COMPLETE ELSE 0 END AS UNCOMPLETE FROM (
 SELECT a.*, b.EMP_NAME, cd.CDE_CODE_DESCR AS cde_code_descr, CASE a.SGO_GOAL_TYP_CD
   WHEN 1 THEN (SELECT COUNT(1) FROM SALES_REFERRL R WHERE R.SRF_EMP_NO = a.SGO_EMP_NO AND R.SRF_CREATE_DT >= a.SGO_START_DT AND R.SRF_CREATE_DT < DATEADD(day, 1, a.SGO_END_DT))
   WHEN 2 THEN (SELECT COUNT(1) FROM SALES_LEAD L WHERE L.SL_CREATE_BY = a.SGO_EMP_NO AND L.SL_LEAD_DT >= a.SGO_START_DT AND L.SL_LEAD_DT < DATEADD(day, 1, a.SGO_END_DT))
   WHEN 3 THEN (SELECT COUNT(1) FROM SALES_ORDER O WHERE O.SO_SALES_NO = a.SGO_EMP_NO AND ISNULL(O.SO_ORDER_STATUS, 0) <> 9 AND O.SO_ORDER_DT >= a.SGO_START_DT AND O.SO_ORDER_DT < DATEADD(day, 1, a.SGO_END_DT))
   ELSE 0 END AS COMPLETE,
 CASE WHEN a.SGO_GOAL_TYP_CD = 3 THEN ISNULL((SELECT SUM(O.SO_TOTAL) FROM SALES_ORDER O WHERE O.SO_SALES_NO = a.SGO_EMP_NO AND ISNULL(O.SO_ORDER_STATUS, 0) <> 9
   AND O.SO_ORDER_DT >= a.SGO_START_DT AND O.SO_ORDER_DT < DATEADD(day, 1, a.SGO_END_DT)), 0) ELSE 0 END AS TargetTotal
 FROM SALES_GOALS a LEFT JOIN EMPLOYEE b ON b.EMP_EMP_NO = a.SGO_EMP_NO
 LEFT JOIN CODE_DESCR cd ON cd.CDE_INT_TYP_CD = N'SGO_GOAL_TYP_CD' AND cd.CDE_CODE = CAST(a.SGO_GOAL_TYP_CD AS nvarchar(10)) " + cond + ") y";
        }

        /// <summary>
        /// 列表第 pageIndex 页；condStr 以 " where " 起首 (a、b 为任务计划与任务人)，只列 empNo 建立的或他的任务
        /// </summary>
        public DataTable GetList(string condStr, string strSort, string empNo, int pageIndex, int pageSize, out int recordCount)
        {
            // Single quotes are doubled so the employee number stays inside the N'...' literal it
            // is spliced into.
            string emp = (empNo ?? "").Replace("'", "''");
            // A blank condition becomes WHERE 1 = 1 because the owner filter below always starts
            // with AND, so a non-empty condStr must carry its own WHERE.
            string cond = string.IsNullOrEmpty((condStr ?? "").Trim()) ? " WHERE 1 = 1 " : condStr;
            // Keeps only goals that empNo created or that are assigned to empNo.
            string query = Select(cond + " AND (a.SGO_CREATE_BY = N'" + emp + "' OR a.SGO_EMP_NO = N'" + emp + "')");
            // Index layout used below: 0 query text, 1 page size, 2 current page, 3 and 4 outputs
            // for record and page counts, 5 sort.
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
            // Sort text goes to the procedure unchanged; a blank sort means newest SGO_CTREATE_DT
            // first.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "SGO_CTREATE_DT DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The total is read only after LoadData returns, once the output parameter has been
            // filled; the page count output is not read.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// Loads one goal by SGO_KEY through the same Select query, so Complete and UnComplete hold
        /// the counts for the goal's current window; returns null when no row matches.
        /// </summary>
        public TargetAndPlanData GetModel(int key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, Select(" WHERE a.SGO_KEY = @KEY"), out dt, Param("@KEY", key));
            if (dt == null || dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            TargetAndPlanData m = new TargetAndPlanData();
            m.SGO_KEY = Method.FixToInt(r["SGO_KEY"]);
            m.SGO_EMP_NO = Method.FixToString(r["SGO_EMP_NO"]);
            m.EMP_NAME = Method.FixToString(r["EMP_NAME"]);
            m.SGO_GOAL_TYP_CD = Method.FixToInt(r["SGO_GOAL_TYP_CD"]);
            m.SGO_PERIOD = Method.FixToInt(r["SGO_PERIOD"]);
            m.SGO_CALL_CNT = Method.FixToInt(r["SGO_CALL_CNT"]);
            m.SGO_TRAN_AMT = Method.FixToDec(r["SGO_TRAN_AMT"]);
            m.SGO_START_DT = Method.FixToDateTime(r["SGO_START_DT"]);
            m.SGO_END_DT = Method.FixToDateTime(r["SGO_END_DT"]);
            m.SGO_DEFAULT = Method.FixToString(r["SGO_DEFAULT"]);
            m.SGO_CREATE_BY = Method.FixToString(r["SGO_CREATE_BY"]);
            m.SGO_CTREATE_DT = Method.FixToDateTime(r["SGO_CTREATE_DT"]);
            m.Complete = Method.FixToInt(r["COMPLETE"]);
            m.UnComplete = Method.FixToInt(r["UNCOMPLETE"]);
            return m;
        }

        /// <summary>
        /// 新增任务计划 (编号为现有最大编号加一)，返回其编号
        /// </summary>
        public int Add(TargetAndPlanData m)
        {
            // The key is stored on m first so that the INSERT and the return value use the same
            // number.
            m.SGO_KEY = database.GetMaxID("SGO_KEY", "SALES_GOALS");
            // Creation and last-maintenance fields all come from the caller; a null SGO_DEFAULT is
            // stored as an empty string.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO SALES_GOALS (SGO_KEY, SGO_EMP_NO, SGO_GOAL_TYP_CD, SGO_PERIOD, SGO_CALL_CNT, SGO_TRAN_AMT,
 SGO_START_DT, SGO_END_DT, SGO_CREATE_BY, SGO_CTREATE_DT, SGO_LST_MAINT_BY, SGO_LST_MAINT_DT, SGO_DEFAULT)
 VALUES (@KEY, @EMP, @TYPE, @PERIOD, @CNT, @AMT, @START, @END, @CBY, @CDT, @UBY, @UDT, @DEFAULT)",
                Param("@KEY", m.SGO_KEY), Param("@EMP", m.SGO_EMP_NO), Param("@TYPE", m.SGO_GOAL_TYP_CD), Param("@PERIOD", m.SGO_PERIOD),
                Param("@CNT", m.SGO_CALL_CNT), Param("@AMT", m.SGO_TRAN_AMT), Param("@START", m.SGO_START_DT), Param("@END", m.SGO_END_DT),
                Param("@CBY", m.SGO_CREATE_BY), Param("@CDT", m.SGO_CTREATE_DT), Param("@UBY", m.SGO_LST_MAINT_BY), Param("@UDT", m.SGO_LST_MAINT_DT),
                Param("@DEFAULT", m.SGO_DEFAULT ?? ""));
            return m.SGO_KEY;
        }

        /// <summary>
        /// 更新任务计划 (建立人、建立时间不变)
        /// </summary>
        public void Update(TargetAndPlanData m)
        {
            // SGO_CREATE_BY and SGO_CTREATE_DT are absent from the SET list, so they keep their
            // inserted values; a key that matches no row changes nothing.
            database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE SALES_GOALS SET SGO_EMP_NO = @EMP, SGO_GOAL_TYP_CD = @TYPE, SGO_PERIOD = @PERIOD,
 SGO_CALL_CNT = @CNT, SGO_TRAN_AMT = @AMT, SGO_START_DT = @START, SGO_END_DT = @END, SGO_LST_MAINT_BY = @UBY, SGO_LST_MAINT_DT = @UDT,
 SGO_DEFAULT = @DEFAULT WHERE SGO_KEY = @KEY",
                Param("@EMP", m.SGO_EMP_NO), Param("@TYPE", m.SGO_GOAL_TYP_CD), Param("@PERIOD", m.SGO_PERIOD), Param("@CNT", m.SGO_CALL_CNT),
                Param("@AMT", m.SGO_TRAN_AMT), Param("@START", m.SGO_START_DT), Param("@END", m.SGO_END_DT), Param("@UBY", m.SGO_LST_MAINT_BY),
                Param("@UDT", m.SGO_LST_MAINT_DT), Param("@DEFAULT", m.SGO_DEFAULT ?? ""), Param("@KEY", m.SGO_KEY));
        }

        /// <summary>
        /// Removes the goal row by key and touches no other table.
        /// </summary>
        public void Delete(int key)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SALES_GOALS WHERE SGO_KEY = @KEY", Param("@KEY", key));
        }
    }
}
