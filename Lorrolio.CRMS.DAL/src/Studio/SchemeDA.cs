/*
 * Reads and writes work plans in SCHEME. GetModel maps one row to a Scheme, Add and Update stamp
 * maintenance times from DateTime.Now at call time, and Delete removes a row by key. GetList shows
 * the plans an employee created or is listed on in MULTI_SELECT under class 'SCHEME'. It adds code
 * descriptions and the creator's name, then pages in memory.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.Studio
{
    /// <summary>
    /// 数据访问类：工作方案 (SCHEME)
    /// </summary>
    public class SchemeDA
    {
        /// <summary>
        /// One SqlHelper from SqlHelper.GetInstance, shared by every method of this class.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// A NULL start date, end date, status or priority becomes a null property; an unknown key
        /// returns null.
        /// </summary>
        public Scheme GetModel(string key)
        {
            DataTable dt;
            database.LoadData(CommandType.Text, "SELECT * FROM SCHEME WHERE SCH_KEY = @SCH_KEY", out dt, Param("@SCH_KEY", key));
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            Scheme model = new Scheme();
            model.SCH_KEY = dr["SCH_KEY"].ToString();
            model.SCH_TITLE = dr["SCH_TITLE"].ToString();
            model.SCH_START_DT = dr["SCH_START_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["SCH_START_DT"]);
            model.SCH_END_DT = dr["SCH_END_DT"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["SCH_END_DT"]);
            model.SCH_STATUS_CD = dr["SCH_STATUS_CD"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["SCH_STATUS_CD"]);
            model.SCH_PRIORITY = dr["SCH_PRIORITY"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["SCH_PRIORITY"]);
            model.SCH_CONTENT = dr["SCH_CONTENT"].ToString();
            model.SCH_REMARKS = dr["SCH_REMARKS"].ToString();
            model.SCH_CREATE_BY = dr["SCH_CREATE_BY"].ToString();
            return model;
        }

        public bool Add(Scheme model)
        {
            // Creation and maintenance times share one @NOW value; returns true when a row was
            // inserted.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"INSERT INTO SCHEME (SCH_KEY, SCH_TITLE, SCH_START_DT, SCH_END_DT, SCH_STATUS_CD, SCH_PRIORITY, SCH_CONTENT, SCH_REMARKS, SCH_CREATE_BY, SCH_CREATE_DT, SCH_LST_MAINT_BY, SCH_LST_MAINT_DT)
 VALUES (@SCH_KEY, @SCH_TITLE, @SCH_START_DT, @SCH_END_DT, @SCH_STATUS_CD, @SCH_PRIORITY, @SCH_CONTENT, @SCH_REMARKS, @SCH_CREATE_BY, @NOW, @SCH_LST_MAINT_BY, @NOW)",
                Param("@SCH_KEY", model.SCH_KEY), Param("@SCH_TITLE", model.SCH_TITLE), Param("@SCH_START_DT", model.SCH_START_DT), Param("@SCH_END_DT", model.SCH_END_DT),
                Param("@SCH_STATUS_CD", model.SCH_STATUS_CD), Param("@SCH_PRIORITY", model.SCH_PRIORITY), Param("@SCH_CONTENT", model.SCH_CONTENT),
                Param("@SCH_REMARKS", model.SCH_REMARKS), Param("@SCH_CREATE_BY", model.SCH_CREATE_BY), Param("@SCH_LST_MAINT_BY", model.SCH_LST_MAINT_BY), Param("@NOW", DateTime.Now)) > 0;
        }

        public bool Update(Scheme model)
        {
            // SCH_CREATE_BY and SCH_CREATE_DT are left out of SET, so they keep their inserted
            // values; returns false when no row has the key.
            return database.ExecuteNonqueryWithParam(CommandType.Text,
                @"UPDATE SCHEME SET SCH_TITLE = @SCH_TITLE, SCH_START_DT = @SCH_START_DT, SCH_END_DT = @SCH_END_DT, SCH_STATUS_CD = @SCH_STATUS_CD, SCH_PRIORITY = @SCH_PRIORITY,
 SCH_CONTENT = @SCH_CONTENT, SCH_REMARKS = @SCH_REMARKS, SCH_LST_MAINT_BY = @SCH_LST_MAINT_BY, SCH_LST_MAINT_DT = @NOW WHERE SCH_KEY = @SCH_KEY",
                Param("@SCH_KEY", model.SCH_KEY), Param("@SCH_TITLE", model.SCH_TITLE), Param("@SCH_START_DT", model.SCH_START_DT), Param("@SCH_END_DT", model.SCH_END_DT),
                Param("@SCH_STATUS_CD", model.SCH_STATUS_CD), Param("@SCH_PRIORITY", model.SCH_PRIORITY), Param("@SCH_CONTENT", model.SCH_CONTENT),
                Param("@SCH_REMARKS", model.SCH_REMARKS), Param("@SCH_LST_MAINT_BY", model.SCH_LST_MAINT_BY), Param("@NOW", DateTime.Now)) > 0;
        }

        /// <summary>
        /// Deletes only the SCHEME row; participant rows in MULTI_SELECT are not removed here.
        /// </summary>
        public void Delete(string key)
        {
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM SCHEME WHERE SCH_KEY = @SCH_KEY", Param("@SCH_KEY", key));
        }

        /// <summary>
        /// 一页方案：本人创建或参与 (MULTI_SELECT 'SCHEME') 的；strWhere 以 " AND S. ..." 接在条件后，strSort 为空时按开始日期。
        /// 优先级、状态的名称 SCH_PRIORITY_NM、SCH_STATUS_NM，来源 (创建人姓名) SCH_SOURCE
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strWhere, string strSort, string empNo, out int totalCount)
        {
            DataTable dt;
            // Participation is tested with EXISTS rather than a join, so a plan listed several
            // times for the same employee still appears once. Priority and status codes are cast
            // to text to match CDE_CODE, and a code without a description gives NULL names.
            // strWhere must start with AND and may use alias S; strSort is used unchanged.
            database.LoadData(CommandType.Text, @"SELECT S.*, P.CDE_CODE_DESCR AS SCH_PRIORITY_NM, T.CDE_CODE_DESCR AS SCH_STATUS_NM, E.EMP_NAME AS SCH_SOURCE
 FROM SCHEME S LEFT JOIN CODE_DESCR P ON P.CDE_INT_TYP_CD = N'SCH_PRIORITY' AND P.CDE_CODE = CAST(S.SCH_PRIORITY AS nvarchar(10))
 LEFT JOIN CODE_DESCR T ON T.CDE_INT_TYP_CD = N'SCH_STATUS_CD' AND T.CDE_CODE = CAST(S.SCH_STATUS_CD AS nvarchar(10))
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = S.SCH_CREATE_BY
 WHERE (S.SCH_CREATE_BY = @EMP_NO OR EXISTS (SELECT 1 FROM MULTI_SELECT M WHERE M.MS_RALATION_CLASS = N'SCHEME' AND M.MS_RALATION_KEY = S.SCH_KEY AND M.MS_SELECT_KEY = @EMP_NO)) "
                + strWhere + " ORDER BY " + (string.IsNullOrEmpty(strSort) ? "S.SCH_START_DT DESC" : strSort), out dt, Param("@EMP_NO", empNo));
            // totalCount counts every match before paging; pageIndex 1 with pageSize 20 then
            // copies rows 0 to 19, and pageIndex 0 is treated the same as 1.
            totalCount = dt.Rows.Count;
            DataTable page = dt.Clone();
            int start = Math.Max(pageIndex - 1, 0) * pageSize;
            for (int i = start; i < dt.Rows.Count && i < start + pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }
    }
}
