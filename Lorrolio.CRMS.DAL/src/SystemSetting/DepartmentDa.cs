/*
 * Maintains the DEPARTMENT table: it reads all rows or one row by DEPT_NO, deletes several
 * departments in one statement, and inserts or updates a row. Statements come from the
 * format-string constants at the end of the class, filled with values passed through EscapeSql,
 * and they run on the shared SqlHelper. Every method catches exceptions and passes them to
 * ExceptionManager.HandleException with "CRMS". The exception is rethrown only when that call
 * returns true; otherwise the method returns normally with a fallback value.
 */
namespace Lorrolio.CRMS.DAL.SystemSetting
{
	public class DepartmentDa
	{
        public DepartmentDa()
        { }

        public static Lorrolio.CRMS.Common.SqlHelper database = Lorrolio.CRMS.Common.SqlHelper.GetInstance();

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        //检索部门
        public void GetDepartment(Lorrolio.CRMS.Entities.SystemSetting.DepartmentData depart)
        {
            try
            {
                // Nothing is returned; the caller reads the departments from the depart entity it
                // passed in.
                database.LoadData(GET_ALL_DEPART_SQL, depart, "DEPARTMENT");
            }
            catch (System.Exception ex)
            {
                // If the exception is not rethrown, depart keeps whatever it held before the
                // failure.
                if (Lorrolio.CRMS.Common.ExceptionManager.HandleException(ex,"CRMS"))
                {
                    throw ex;
                }
            }
        }

        //删除部门
        public int DeleDepartment(string[] deptIds)
        {
            string whereClause = string.Empty;
            // Each id adds one equality test followed by a trailing OR. For { "01", "02" } this
            // builds " DEPT_NO = '01' OR  DEPT_NO = '02' OR ".
            foreach (string deptId in deptIds)
            {
                whereClause += " DEPT_NO = '" + EscapeSql(deptId) + "' OR ";
            }

            // An empty array returns 1 without touching the database. A null array has already
            // thrown in the foreach.
            if (string.IsNullOrEmpty(whereClause)) return 1;

            // The clause is cut at the last "OR", which is always the trailing one, so the example
            // becomes " DEPT_NO = '01' OR  DEPT_NO = '02' ".
            whereClause = whereClause.Substring(0, whereClause.LastIndexOf("OR", whereClause.Length));
            string strSql = " DELETE DEPARTMENT WHERE " + whereClause;
            // int.MinValue is left as the result when an exception is handled without a rethrow,
            // which keeps it apart from any real row count.
            int result = int.MinValue;

            try
            {
                result = database.ExecuteNonquery(strSql);
            }
            catch (System.Exception ex)
            {
                if (Lorrolio.CRMS.Common.ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }

            return result;
        }

        public void GetDepartmentByDepartmentId(string deptId, Lorrolio.CRMS.Entities.SystemSetting.DepartmentData depart)
        {
            try
            {
                // The id is escaped and then placed inside the quotes around {0} in
                // GET_DEPART_BY_ID.
                database.LoadData(string.Format(GET_DEPART_BY_ID, EscapeSql(deptId)), depart, "DEPARTMENT");
            }
            catch (System.Exception ex)
            {
                if (Lorrolio.CRMS.Common.ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }
        }

        public int InsertDepartment(Lorrolio.CRMS.Entities.SystemSetting.DepartmentData dept)
        {
            // Every field is escaped before formatting, so a quote in a name or description cannot
            // end its literal early. A null field becomes an empty string in string.Format.
            string strDeptNo        = EscapeSql(dept.DeptNo);
            string strDeptName      = EscapeSql(dept.DeptName);
            string strDeptDesc      = EscapeSql(dept.DeptDesc);
            string strDeptCreateBy  = EscapeSql(dept.DeptCreateBy);
            string strDeptLstMaintBy = EscapeSql(dept.DeptLstMaintBy);

            try
            {                           
                // The arguments follow placeholders {0} to {4}. DEPT_CREATE_DT and
                // DEPT_LST_MAINT_DT are filled by getdate() on the server, not from the entity.
                return database.ExecuteNonquery(string.Format(INSERT_DEPARTMENT, strDeptNo, strDeptName, strDeptDesc, strDeptCreateBy, strDeptLstMaintBy)) ;
            }
            catch (System.Exception ex)
            {
                if (Lorrolio.CRMS.Common.ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }                
            }
            
            // This is reached only when an exception was handled without a rethrow, so 0 means the
            // insert failed.
            return 0;
        }

        public int UpdateDepartment(Lorrolio.CRMS.Entities.SystemSetting.DepartmentData dept)
        {
            string strDeptNo        = EscapeSql(dept.DeptNo);
            string strDeptName      = EscapeSql(dept.DeptName);
            string strDeptDesc      = EscapeSql(dept.DeptDesc);
            string strDeptCreateBy  = EscapeSql(dept.DeptCreateBy);
            string strDeptLstMaintBy = EscapeSql(dept.DeptLstMaintBy);

            try
            {
                // The order differs from the insert because UPDATE_DEPARTMENT uses {4} for DEPT_NO
                // in its WHERE clause. Neither date column is touched by this statement.
                return database.ExecuteNonquery(string.Format(UPDATE_DEPARTMENT, strDeptName,strDeptDesc,
                        strDeptCreateBy, strDeptLstMaintBy, strDeptNo)) ;
            }
            catch (System.Exception ex)
            {
                if (Lorrolio.CRMS.Common.ExceptionManager.HandleException(ex, "CRMS"))
                {
                    throw ex;
                }
            }            

            // As in InsertDepartment, 0 is returned only after an exception was handled without a
            // rethrow.
            return 0;
        }

        #region SQL

     

        /// <summary>
        /// 获取所有部门信息
        /// </summary>
        public const string GET_ALL_DEPART_SQL = @"SELECT DEPT_NO, DEPT_NAME, DEPT_DESC, DEPT_CREATE_BY, DEPT_CREATE_DT, DEPT_LST_MAINT_BY, DEPT_LST_MAINT_DT "
                                                 + @"  FROM DEPARTMENT"; 

        /// <summary>
        /// 根据部门编号获取部门信息
        /// </summary>
        public const string GET_DEPART_BY_ID = @"SELECT DEPT_NO, DEPT_NAME, DEPT_DESC, DEPT_CREATE_BY, DEPT_CREATE_DT, DEPT_LST_MAINT_BY, DEPT_LST_MAINT_DT " +
                                                 @"  FROM DEPARTMENT WHERE DEPT_NO = '{0}'";
        /// <summary>
        /// 插入部门记录
        /// </summary>
        public const string INSERT_DEPARTMENT = @" INSERT INTO DEPARTMENT(DEPT_NO,DEPT_NAME,DEPT_DESC,DEPT_CREATE_BY,DEPT_CREATE_DT,DEPT_LST_MAINT_BY,DEPT_LST_MAINT_DT)" +
                                                @"VALUES('{0}','{1}','{2}','{3}',getdate(),'{4}',getdate())";
        /// <summary>
        /// 更新部门记录
        /// </summary>
        public const string UPDATE_DEPARTMENT = @" UPDATE DEPARTMENT SET DEPT_NAME = '{0}',DEPT_DESC = '{1}' " +
                                               @",DEPT_CREATE_BY = '{2}',DEPT_LST_MAINT_BY = '{3}' WHERE DEPT_NO = '{4}'";
        #endregion
    }
}
