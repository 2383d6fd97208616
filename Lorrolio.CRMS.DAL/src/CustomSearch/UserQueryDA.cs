/*
 * Keeps saved searches: a USER_QUERY header with its USER_QUERY_DETAIL column conditions, the
 * columns a module offers from MODULE_COLUMN, and each employee's default query per module in
 * EMPLOYEE_QUERY_REL. Save inserts or renames the header and then replaces all condition rows, so
 * the stored conditions always mirror the list last saved. SetDefault clears the employee's flags
 * in a module before it marks one query. InsertDefaultQueryForNewEmployee seeds defaults only in
 * modules where the employee has no relation row yet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomSearch;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.CustomSearch
{
    /// <summary>
    /// 数据访问类 USER_QUERY / EMPLOYEE_QUERY_REL (自定义查询与员工默认查询)
    /// </summary>
    public class UserQueryDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 员工是否已有默认查询
        /// </summary>
        public bool ExistDefaultQuery(string empNo)
        {
            SqlParameter[] pms = { new SqlParameter("@EQR_EmpNo", SqlDbType.NVarChar, 20) };
            // A null empNo becomes DBNull, which matches no row, so the answer is then false.
            pms[0].Value = (object)empNo ?? DBNull.Value;
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT COUNT(1) FROM EMPLOYEE_QUERY_REL WHERE EQR_EmpNo = @EQR_EmpNo AND EQR_DefaultFg = 1", ref dt, pms);
            // The count spans every module, so a default in any single module makes this true.
            return dt != null && dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        /// <summary>
        /// 为员工按各模块的系统查询建立默认查询
        /// </summary>
        public int InsertDefaultQueryForNewEmployee(string empNo)
        {
            // Inserts one row per module that has system queries and picks the lowest system query
            // id; for example, system queries 7 and 3 in module 2 give query 3. Modules where the
            // employee already has any relation row are skipped, so a second run inserts nothing.
            // The method returns the number of modules seeded.
            string sql = @"INSERT INTO EMPLOYEE_QUERY_REL (EQR_EmpNo, EQR_ModuleID, EQR_QueryID, EQR_DefaultFg)
 SELECT @EQR_EmpNo, Q.UQ_ModuleID, MIN(Q.UQ_QueryID), 1 FROM USER_QUERY Q
 WHERE Q.UQ_SystemFg = 1 AND NOT EXISTS (SELECT 1 FROM EMPLOYEE_QUERY_REL R WHERE R.EQR_EmpNo = @EQR_EmpNo AND R.EQR_ModuleID = Q.UQ_ModuleID)
 GROUP BY Q.UQ_ModuleID";
            SqlParameter[] pms = { new SqlParameter("@EQR_EmpNo", SqlDbType.NVarChar, 20) };
            pms[0].Value = (object)empNo ?? DBNull.Value;
            return database.ExecuteNonqueryWithParam(CommandType.Text, sql, pms);
        }

        /// <summary>
        /// 查询本身，没有时返回null
        /// </summary>
        public UserQuery GetQuery(int queryId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT UQ_QueryID, UQ_ModuleID, UQ_QueryName, EMP_NO, UQ_WhereString, UQ_JoinString FROM USER_QUERY WHERE UQ_QueryID = @UQ_QueryID",
                ref dt, Param("@UQ_QueryID", queryId));
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            UserQuery model = new UserQuery();
            model.UQ_QueryID = Method.FixToInt(row["UQ_QueryID"]);
            model.UQ_ModuleID = Method.FixToInt(row["UQ_ModuleID"]);
            model.UQ_QueryName = Method.FixToString(row["UQ_QueryName"]);
            model.EMP_NO = Method.FixToString(row["EMP_NO"]);
            model.UQ_WhereString = Method.FixToString(row["UQ_WhereString"]);
            model.UQ_JoinString = Method.FixToString(row["UQ_JoinString"]);
            return model;
        }

        /// <summary>
        /// 查询的条件
        /// </summary>
        public List<UserQueryDetail> GetDetails(int queryId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT UQD_QueryID, UQD_ColumnID, UQD_ColumnValue, UQD_ColumnDisplayFG FROM USER_QUERY_DETAIL WHERE UQD_QueryID = @UQD_QueryID ORDER BY UQD_ColumnID",
                ref dt, Param("@UQD_QueryID", queryId));
            List<UserQueryDetail> list = new List<UserQueryDetail>();
            foreach (DataRow row in dt.Rows)
            {
                UserQueryDetail detail = new UserQueryDetail();
                detail.UQD_QueryID = Method.FixToInt(row["UQD_QueryID"]);
                detail.UQD_ColumnID = Method.FixToInt(row["UQD_ColumnID"]);
                detail.UQD_ColumnValue = Method.FixToString(row["UQD_ColumnValue"]);
                // A null display flag stays null instead of becoming a number, so callers can tell
                // an unset flag from 0.
                detail.UQD_ColumnDisplayFG = row["UQD_ColumnDisplayFG"] == DBNull.Value ? (int?)null : Method.FixToInt(row["UQD_ColumnDisplayFG"]);
                list.Add(detail);
            }
            return list;
        }

        /// <summary>
        /// 模块的可查询列
        /// </summary>
        public List<ModuleColumn> GetModuleColumns(int moduleId)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, "SELECT MC_ColumnID, MC_ModuleID, MC_ColumnName, MC_ControlType, MC_ShowFG FROM MODULE_COLUMN WHERE MC_ModuleID = @MC_ModuleID ORDER BY MC_Order, MC_ColumnID",
                ref dt, Param("@MC_ModuleID", moduleId));
            List<ModuleColumn> list = new List<ModuleColumn>();
            foreach (DataRow row in dt.Rows)
            {
                ModuleColumn column = new ModuleColumn();
                column.MC_ColumnID = Method.FixToInt(row["MC_ColumnID"]);
                column.MC_ModuleID = Method.FixToInt(row["MC_ModuleID"]);
                column.MC_ColumnName = Method.FixToString(row["MC_ColumnName"]);
                column.MC_ControlType = Method.FixToInt(row["MC_ControlType"]);
                // Convert.ToBoolean throws on DBNull, so every MODULE_COLUMN row read here must
                // hold a value in MC_ShowFG.
                column.ShowFG = Convert.ToBoolean(row["MC_ShowFG"]);
                list.Add(column);
            }
            return list;
        }

        /// <summary>
        /// 新增或修改查询与其条件，返回查询编号
        /// </summary>
        public int Save(UserQuery query)
        {
            int queryId = query.UQ_QueryID;
            // An id of 0 marks a new query. It is inserted as a personal query with UQ_SystemFg 0,
            // and its identity is read back from the same batch.
            if (queryId == 0)
            {
                DataTable dt = null;
                database.LoadData(CommandType.Text,
                    "INSERT INTO USER_QUERY (UQ_ModuleID, UQ_QueryName, EMP_NO, UQ_SystemFg) VALUES (@UQ_ModuleID, @UQ_QueryName, @EMP_NO, 0); SELECT CAST(SCOPE_IDENTITY() AS int)",
                    ref dt, Param("@UQ_ModuleID", query.UQ_ModuleID), Param("@UQ_QueryName", query.UQ_QueryName), Param("@EMP_NO", query.EMP_NO));
                queryId = Convert.ToInt32(dt.Rows[0][0]);
            }
            else
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE USER_QUERY SET UQ_QueryName = @UQ_QueryName WHERE UQ_QueryID = @UQ_QueryID",
                    Param("@UQ_QueryName", query.UQ_QueryName), Param("@UQ_QueryID", queryId));
                // For an existing query only the name changes on the header, and all old
                // conditions are deleted before the list below is inserted, so any condition left
                // out of the list is gone afterwards.
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_QUERY_DETAIL WHERE UQD_QueryID = @UQD_QueryID", Param("@UQD_QueryID", queryId));
            }
            // With a null list, a new query has no conditions and an existing query is left with
            // none.
            if (query.ListUserQueryDetail != null)
            {
                foreach (UserQueryDetail detail in query.ListUserQueryDetail)
                {
                    database.ExecuteNonqueryWithParam(CommandType.Text,
                        "INSERT INTO USER_QUERY_DETAIL (UQD_QueryID, UQD_ColumnID, UQD_ColumnValue, UQD_ColumnDisplayFG) VALUES (@UQD_QueryID, @UQD_ColumnID, @UQD_ColumnValue, @UQD_ColumnDisplayFG)",
                        Param("@UQD_QueryID", queryId), Param("@UQD_ColumnID", detail.UQD_ColumnID), Param("@UQD_ColumnValue", detail.UQD_ColumnValue),
                        Param("@UQD_ColumnDisplayFG", detail.UQD_ColumnDisplayFG));
                }
            }
            return queryId;
        }

        /// <summary>
        /// 删除查询、其条件与员工关系，返回删除的查询数
        /// </summary>
        public int Delete(int queryId)
        {
            // a system query stays, with its conditions and the employees' choice of it
            int deleted = database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_QUERY WHERE UQ_QueryID = @ID AND UQ_SystemFg = 0", Param("@ID", queryId));
            // The conditions and employee links are removed only when a personal query row was
            // actually deleted. The result is 0 for a missing id or a system query and 1
            // otherwise.
            if (deleted > 0)
            {
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM USER_QUERY_DETAIL WHERE UQD_QueryID = @ID", Param("@ID", queryId));
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM EMPLOYEE_QUERY_REL WHERE EQR_QueryID = @ID", Param("@ID", queryId));
            }
            return deleted;
        }

        /// <summary>
        /// 把查询设为员工在模块中的默认查询
        /// </summary>
        public bool SetDefault(EmployeeQueryRel rel, int moduleId)
        {
            // Clearing every flag in the module first means the query named below is the only one
            // that can be flagged afterwards.
            database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE EMPLOYEE_QUERY_REL SET EQR_DefaultFg = 0 WHERE EQR_EmpNo = @EQR_EmpNo AND EQR_ModuleID = @EQR_ModuleID",
                Param("@EQR_EmpNo", rel.EQR_EmpNo), Param("@EQR_ModuleID", moduleId));
            int rows = database.ExecuteNonqueryWithParam(CommandType.Text,
                "UPDATE EMPLOYEE_QUERY_REL SET EQR_DefaultFg = @EQR_DefaultFg WHERE EQR_EmpNo = @EQR_EmpNo AND EQR_ModuleID = @EQR_ModuleID AND EQR_QueryID = @EQR_QueryID",
                Param("@EQR_DefaultFg", rel.EQR_DefaultFg), Param("@EQR_EmpNo", rel.EQR_EmpNo), Param("@EQR_ModuleID", moduleId), Param("@EQR_QueryID", rel.EQR_QueryID));
            // No relation row exists yet for this employee, module and query, so one is inserted
            // carrying the requested flag.
            if (rows == 0)
            {
                rows = database.ExecuteNonqueryWithParam(CommandType.Text,
                    "INSERT INTO EMPLOYEE_QUERY_REL (EQR_EmpNo, EQR_ModuleID, EQR_QueryID, EQR_DefaultFg) VALUES (@EQR_EmpNo, @EQR_ModuleID, @EQR_QueryID, @EQR_DefaultFg)",
                    Param("@EQR_EmpNo", rel.EQR_EmpNo), Param("@EQR_ModuleID", moduleId), Param("@EQR_QueryID", rel.EQR_QueryID), Param("@EQR_DefaultFg", rel.EQR_DefaultFg));
            }
            // True when the update or the insert touched a row; the count from the clearing step
            // is not part of the result.
            return rows > 0;
        }
    }
}
