/*
 * Reads and writes work-plan tasks in MY_TASK and the employees linked to each task in
 * MY_TASK_EMP_REL, through one shared SqlHelper instance. Add, Update and Delete each open the
 * helper's connection, run the task statement and its relation statements inside one local
 * transaction, and close the connection in a finally block. Linked employees travel as a
 * comma-separated list of employee numbers that ends with a comma. Each listed number becomes one
 * relation row whose key starts from GetMaxID and goes up by one per row. The read methods fill
 * typed DataSets passed in by the caller, either from built SELECT text or from stored procedures.
 */
using System;
using System.Data;
using System.Data.Common;

using System.Data.SqlClient;
using System.Text;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.DAL.SystemSetting;
using Lorrolio.CRMS.Entities.SystemSetting;
namespace Lorrolio.CRMS.DAL.Studio
{
    public class MyTaskDA
    {
        /// <summary>
        /// One helper shared by every instance and call. Its Conn property supplies the connection
        /// that the transactional methods open and close.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Prefix for Exists, which appends its own WHERE clause and reads the count as a scalar.
        /// </summary>
        public static readonly string EXIST_SQL = "SELECT COUNT(1) FROM MY_TASK ";

        public const string SEARCH_SQL = "SELECT * FROM MY_TASK ";
        /// <summary>
        /// {0} is the number of rows to return; SearchPlanOrTaskById formats it with 1.
        /// </summary>
        public static readonly string SEARCH_TOP_NUM = "SELECT TOP {0} * FROM MY_TASK ";

        /// <summary>
        /// 用于执行插入语句
        /// </summary>
        public static readonly string INSERT_TASK_EMP = "INSERT INTO MY_TASK_EMP_REL(MTER_KEY,MTER_MT_KEY,MTER_EMP_NO) VALUES({0},{1},'{2}')";

        /// <summary>
        /// 用于执行删除语句
        /// </summary>
        public static readonly string DEL_TASK_EMP = "DELETE MY_TASK_EMP_REL ";

        /// <summary>
        /// 获取任务中的所有跟进人员
        /// </summary>
        public static readonly string SEL_TASK_EMP = "SELECT * FROM MY_TASK_EMP_REL WHERE MTER_MT_KEY = {0} ";

        /// <summary>
        /// Doubles single quotes so that a value can sit inside a quoted SQL literal. Null becomes
        /// an empty string rather than the text "null".
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 获取主ID
        /// <summary>
        public int GetMaxId()
        {
            // Asks the helper for a new MT_KEY value; Add assigns it before it builds the insert.
            return MyTaskDA.database.GetMaxID("MT_KEY", "MY_TASK");
        }

        /// <summary>
        /// 是否已存在，但不考虑关联人员的情况
        /// <summary>
        public bool Exists(string pUserId, DateTime startDate, DateTime endDate, string theme,string content)
        {
            // When the user id is blank after trimming, the method answers false without querying.
            if ((pUserId.ToString().Trim() == "") || (startDate.ToString().Trim() == "") || (endDate.ToString().Trim() == ""))
            {
                return false;
            }

            #region SqlString
            StringBuilder strSql = new StringBuilder();
            // Matches on creator, exact start and end times to the second, title and content;
            // linked employees play no part in the match.
            strSql.AppendFormat(" where MT_CREATE_BY = '{0}' and MT_BEGIN_DT = '{1:yyyy-MM-dd HH:mm:ss}' and MT_END_DT = '{2:yyyy-MM-dd HH:mm:ss}' and MT_TITLE = '{3}' and MT_CONTENT = '{4}'", EscapeSql(pUserId), startDate, endDate, EscapeSql(theme), EscapeSql(content));
            #endregion
            object strObj = strSql.ToString();
            int cmdResult;
            if ((object.Equals(strObj, null)) || (object.Equals(strObj, DBNull.Value)))
            {
                cmdResult = 0;
            }
            else
            {
                cmdResult = int.Parse((database.ExecuteScalar(EXIST_SQL + strObj.ToString())).ToString());
            }

            // Any positive count means at least one matching task exists.
            if (cmdResult == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 判断新的人员列表是否与已存在的人员列表相同
        /// </summary>
        public bool ExistEmpList(string newEmpList, int taskId)
        {
            // Loads the current relation rows of the task so they can be joined into text in the
            // same shape the callers send.
            string getEmpListSql = string.Format(SEL_TASK_EMP, taskId);
            string oldEmpList = "";
            DataSet oldDS = new DataSet();
            database.LoadData(getEmpListSql, oldDS, "MY_TASK_EMP_REL");
            DataTable oldEmpDT = oldDS.Tables["MY_TASK_EMP_REL"];
            if (oldEmpDT.Rows.Count > 0)
            {
                // Joins the numbers in row order with commas and adds a trailing comma. For
                // example, rows A01 and B02 give "A01,B02,".
                for (int i = 0; i < oldEmpDT.Rows.Count; i++)
                {
                    if (i == 0)
                        oldEmpList = oldEmpDT.Rows[i]["MTER_EMP_NO"].ToString();
                    else
                        oldEmpList = oldEmpList + "," + oldEmpDT.Rows[i]["MTER_EMP_NO"].ToString();
                }
                oldEmpList = oldEmpList + ",";
            }
            // The comparison is plain string equality, so order and the trailing comma must match.
            // A task with no rows yields "", which equals only an empty new list.
            if (newEmpList == oldEmpList)
                return true;
            else
                return false;
        }
        #region  Studio(Add)

        /// <summary>
        /// 增加一条个人工作计划记录,并返回这个记录的工作计划编码
        /// </summary>
		public int Add(MyTaskData taskReal, MyTaskEmpRelData taskEmpReal)
		{
            int taskId = 0;
            // The insert below takes MT_KEY from the first MY_TASK row of taskReal, and that same
            // value is returned on success.
            taskReal.MtKey = GetMaxId();
            DataRow dr = taskReal.Tables["MY_TASK"].Rows[0];
            StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into MY_TASK(");
            strSql.Append("MT_KEY,MT_BEGIN_DT,MT_END_DT,MT_TITLE,MT_EMP_NO,MT_CONTENT,MT_STATUS_CD,MT_LEVEL_CD,MT_REMARK,MT_CREATE_BY,MT_CREATE_DT,MT_LST_MAINT_BY,MT_LST_MAINT_DT");
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append("" + dr["MT_KEY"] + ",");
            // Date columns are written as yyyy-MM-dd HH:mm:ss text. The casts need non-null
            // DateTime values in the row.
            strSql.Append("'" + ((DateTime)dr["MT_BEGIN_DT"]).ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("'" + ((DateTime)dr["MT_END_DT"]).ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("'" + EscapeSql(dr["MT_TITLE"]) + "',");
            strSql.Append("'" + EscapeSql(dr["MT_EMP_NO"]) + "',");
            strSql.Append("'" + EscapeSql(dr["MT_CONTENT"]) + "',");
            // Status and level codes go in unquoted, as numbers.
            strSql.Append("" + dr["MT_STATUS_CD"] + ",");
            strSql.Append("" + dr["MT_LEVEL_CD"] + ",");
            strSql.Append("'" + EscapeSql(dr["MT_REMARK"]) + "',");
            strSql.Append("'" + EscapeSql(dr["MT_CREATE_BY"]) + "',");
            strSql.Append("'" + ((DateTime)dr["MT_CREATE_DT"]).ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strSql.Append("'" + EscapeSql(dr["MT_LST_MAINT_BY"]) + "',");
            strSql.Append("'" + ((DateTime)dr["MT_LST_MAINT_DT"]).ToString("yyyy-MM-dd HH:mm:ss") + "'");
			strSql.Append(")");

            #region Update
            DbConnection conn = database.Conn;
            // Opened without a state check, so the shared connection must be closed on entry;
            // opening an open DbConnection throws.
            conn.Open();
            // Start a local transaction.
            DbTransaction dbTrans = conn.BeginTransaction();

            try
            {
                database.ExecuteNonquery(CommandType.Text, strSql.ToString(), dbTrans);

                // Relation rows are written only when the relation set has a first row. Only the
                // MTER_EMP_NO list in that row is read.
                if (taskEmpReal != null && taskEmpReal.Tables[0].Rows.Count > 0)
                {
                    string insertEmpSql = "";
                    int maxTaskKey = 0;
                    DataRow drEmp = taskEmpReal.Tables["MY_TASK_EMP_REL"].Rows[0];
                    string[] empNos = drEmp["MTER_EMP_NO"].ToString().Split(',');
                    if (empNos.Length > 0)
                    {
                        // Loops to one less than the number of split parts, because the trailing
                        // comma leaves an empty last part. "A01,B02," splits into three parts and
                        // gives two inserts.
                        for (int i = 0; i < drEmp["MTER_EMP_NO"].ToString().Split(',').Length - 1; i++)
                        {
                            // The first relation key comes from GetMaxID; every later one adds 1.
                            // If it returns 7, A01 gets 7 and B02 gets 8.
                            if (i == 0)
                                maxTaskKey = database.GetMaxID("MTER_KEY", "MY_TASK_EMP_REL");
                            else
                                maxTaskKey++;
                            insertEmpSql = string.Format(INSERT_TASK_EMP, maxTaskKey, dr["MT_KEY"], EscapeSql(drEmp["MTER_EMP_NO"].ToString().Split(',')[i]));
                            if (insertEmpSql.Trim() != "")
                                database.ExecuteNonquery(CommandType.Text, insertEmpSql.ToString(), dbTrans);
                        }
                    }
                }
                // Only a committed transaction sets taskId, so a return value of 0 means nothing
                // was saved.
                dbTrans.Commit();
                taskId = int.Parse(dr["MT_KEY"].ToString());
            }
            catch
            {
                // Any failure undoes the task insert and the relation inserts together. The
                // exception is swallowed, and the caller sees only the 0.
                dbTrans.Rollback();
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }
            #endregion
            return taskId;
		}
		#endregion  
		
		#region MyTask_Studio(Update)

		/// <summary>
		/// 更新一条工作计划
		/// </summary>
        public void Update(MyTaskData taskReal, MyTaskEmpRelData taskEmpReal)
		{

            #region StirngBuilder Update
            StringBuilder strTask = new StringBuilder();
			strTask.Append("update MY_TASK set ");
            // Overwrites every column of the task, creator fields included, with the values held
            // by taskReal.
            strTask.Append("MT_BEGIN_DT='" + taskReal.MtBeginDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strTask.Append("MT_END_DT='" + taskReal.MtEndDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strTask.Append("MT_TITLE='" + EscapeSql(taskReal.MtTitle) + "',");
            strTask.Append("MT_EMP_NO='" + EscapeSql(taskReal.MtEmpNo) + "',");
            strTask.Append("MT_CONTENT='" + EscapeSql(taskReal.MtContent) + "',");
            strTask.Append("MT_STATUS_CD=" + taskReal.MtStatusCd + ",");
            strTask.Append("MT_LEVEL_CD=" + taskReal.MtLevelCd + ",");
            strTask.Append("MT_REMARK='" + EscapeSql(taskReal.MtRemark) + "',");
            strTask.Append("MT_CREATE_BY='" + EscapeSql(taskReal.MtCreateBy) + "',");
            strTask.Append("MT_CREATE_DT='" + taskReal.MtCreateDt.ToString("yyyy-MM-dd HH:mm:ss") + "',");
            strTask.Append("MT_LST_MAINT_BY='" + EscapeSql(taskReal.MtLstMaintBy) + "',");
            strTask.Append("MT_LST_MAINT_DT='" + taskReal.MtLstMaintDt.ToString("yyyy-MM-dd HH:mm:ss") + "'");
            strTask.Append(" where MT_KEY=" + taskReal.MtKey + "");

            StringBuilder strUpdateEmp = new StringBuilder();
            strUpdateEmp.Append(DEL_TASK_EMP);
            // All existing relation rows of the task are deleted, then the new list is written in
            // full rather than merged.
            strUpdateEmp.AppendFormat(" WHERE MTER_MT_KEY = {0} ",taskReal.MtKey);

            DbConnection conn = MyTaskDA.database.Conn;
            // Unlike Add, this opens the shared connection only when it is closed.
            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }

            //Start a local Transaction
            DbTransaction dbTrans = conn.BeginTransaction();
            // Read once before the try; GetNewEmpDT numbers the new relation rows upward from this
            // value.
            int maxtaskId = database.GetMaxID("MTER_KEY", "MY_TASK_EMP_REL");
            try
            {
                database.ExecuteNonquery(CommandType.Text, strTask.ToString(), dbTrans);
                database.ExecuteNonquery(CommandType.Text, strUpdateEmp.ToString(), dbTrans);
                //将关联人员的更改持久化
                string selTaskEmpSql = string.Format(SEL_TASK_EMP, taskReal.MtKey);
                // An empty employee list yields null, so the task ends with no relation rows after
                // the delete above.
                DataTable dt = GetNewEmpDT(taskEmpReal.MterEmpNo, taskReal.MtKey, maxtaskId);
                if (dt != null)
                    UpdateEmp(selTaskEmpSql, dt, dbTrans);

                dbTrans.Commit();
            }
            catch
            {
                dbTrans.Rollback();
                // The exception is rethrown after the rollback, so the caller sees the failure.
                // Add reports failure only through its return value.
                throw;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
                // The transaction is disposed after the connection is closed.
                dbTrans.Dispose();
            }
            #endregion
		}
		
        #endregion（Update）

		#region GetMyTask
        /// <summary>
        /// 根据编号获取任务关联关系
        /// </summary>
        public void GetEmpByTaskId(int taskId, MyTaskEmpRelData planEmpReal)
        {
            // Fills the caller's dataset with every relation row of the task. An unknown id leaves
            // the table empty.
            string sql = string.Format(SEL_TASK_EMP, taskId);
            database.LoadData(sql, planEmpReal, "MY_TASK_EMP_REL");
        }

        /// <summary>
        /// 获取最终用于更新的新员工信息的DataTable
        /// </summary>
        /// <returns>存在关联人员时返回DataTable</returns>
        private DataTable GetNewEmpDT(string newEmpNo, int taskId, int startEmpId)
        {
            // A blank list returns null, and Update then writes no relation rows. A null list
            // would throw here.
            if (newEmpNo.Trim() == "")
                return null;
            MyTaskEmpRelData newEmpRelDS = new MyTaskEmpRelData();
            DataTable dt = newEmpRelDS.Tables["MY_TASK_EMP_REL"];
            // Uses the same count as Add: one less than the split parts, which skips the empty
            // part after the trailing comma.
            for (int i = 0; i < newEmpNo.Split(',').Length-1; i++)
            {
                if (i != 0)
                    startEmpId += 1;
                DataRow dr = dt.NewRow();
                // Columns are set by position: relation key, task key, employee number. With
                // startEmpId 10 and "A01,B02,", the rows are (10, task, A01) and (11, task, B02).
                dr[0] = startEmpId;
                dr[1] = taskId;
                dr[2] = newEmpNo.Split(',')[i]; ;
                // Rows are added in the Added state, so the adapter turns each one into an INSERT.
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// Writes the rows of dt through a SqlDataAdapter. The attached SqlCommandBuilder derives
        /// the insert command from the select text.
        /// </summary>
        private void UpdateEmp(string strSql, DataTable dt, DbTransaction dbTrans)
        {
            //创建SqlDataAdapter
            SqlCommandBuilder cb = new SqlCommandBuilder();
            SqlDataAdapter adapter = new SqlDataAdapter();
            cb.DataAdapter = adapter;
            adapter.SelectCommand = new SqlCommand();
            adapter.SelectCommand.CommandText = strSql;
            // The select runs on the transaction's own connection and transaction. SqlClient
            // rejects a command that omits the transaction while a local one is pending on its
            // connection.
            adapter.SelectCommand.Connection = (SqlConnection)dbTrans.Connection;
            adapter.SelectCommand.Transaction = (SqlTransaction)dbTrans;
            // Sends each added row as an INSERT inside the caller's transaction; the caller
            // commits or rolls back.
            adapter.Update(dt);
        }

        private void UpdateTaskEmp(int taskId, string[] arrOldEmp, string[] arrNewEmp)
        {
            // An empty new list removes every relation row of the task at once.
            if (arrNewEmp.Length <= 0)
            {
                DeleteTaskEmpByTaskId(taskId);
            }
            else
            {
                for (int i = 0; i < arrNewEmp.Length; i++)
                {
                    for (int j = 0; j < arrOldEmp.Length; j++)
                    {
                        if (arrNewEmp[i] == arrOldEmp[j])
                        {

                        }
                        else
                        {

                        }
                    }
                }
            }
        }

        private void DeleteItemByIndex(int index, Array opArr)
        {
            if (opArr.Length <= 0)
                return;
            for (int i = 0; i < opArr.Length; i++)
            {
            }
        }

        private void DeleteTaskEmp(int taskEmpId)
        {
            // Deletes a single relation row by its own MTER_KEY, outside any transaction.
            StringBuilder strDelete = new StringBuilder();
            strDelete.Append(DEL_TASK_EMP);
            strDelete.AppendFormat(" WHERE MTER_KEY = {0} ",taskEmpId);
            database.ExecuteNonquery(strDelete.ToString());
        }

        public void DeleteTaskEmpByTaskId(int taskId)
        {
            // Deletes every relation row of one task, outside any transaction.
            StringBuilder strDelete = new StringBuilder();
            strDelete.Append(DEL_TASK_EMP);
            strDelete.AppendFormat(" WHERE MTER_MT_KEY = {0} ", taskId);
            database.ExecuteNonquery(strDelete.ToString());
        }

        /// <summary>
        /// 删除一条工作计划记录
        /// </summary>
        public bool Delete(int MT_KEY)
        {
            StringBuilder strTask = new StringBuilder();
            strTask.Append("delete MY_TASK ");
            strTask.Append(" where MT_KEY=" + MT_KEY + "");

            StringBuilder strEmp = new StringBuilder();
            strEmp.Append(DEL_TASK_EMP);
            strEmp.AppendFormat(" where MTER_MT_KEY = {0} ",MT_KEY);

            DbConnection conn = database.Conn;
            if (conn.State == ConnectionState.Closed)
                conn.Open();

            DbTransaction dbTrans = conn.BeginTransaction();
            // Looks up the text description of the task's current status among the
            // STD_FINISH_STAT_CD codes.
            string strSql = "SELECT CDE_CODE_DESCR " +
              "  FROM CODE_DESCR " +
              " WHERE CDE_INT_TYP_CD='STD_FINISH_STAT_CD' " +
              " AND CDE_CODE = (SELECT MT_STATUS_CD FROM  MY_TASK WHERE MT_KEY = " + MT_KEY + ")";
            try
            {
                // Runs without dbTrans, through the helper's own command path.
                object FinishState = database.ExecuteScalar(strSql);
                if (FinishState != null)
                {
                    // Tasks whose status text equals either of these two values are refused, and
                    // false is returned before any delete runs. The finally block still closes the
                    // connection.
                    if (FinishState.ToString() == "暂停" || FinishState.ToString() == "进行中")
                    {
                        return false;
                    }
                }
                // The task row and its relation rows are deleted in one transaction. If the task
                // does not exist, the scalar is null, zero rows are deleted, and the result is
                // still true.
                database.ExecuteNonquery(CommandType.Text, strTask.ToString(), dbTrans);
                database.ExecuteNonquery(CommandType.Text, strEmp.ToString(), dbTrans);
                dbTrans.Commit();
                return true;
            }
            catch
            {
                // Any exception undoes both deletes and is reported only as false.
                dbTrans.Rollback();
                return false;
            }
            finally
            {
                if (conn.State == ConnectionState.Open) conn.Close();
            }

        }
        #endregion（Delete）


        #region MyTask
        /// <summary>
        /// 根据条件获取任务列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            MyTaskData dsMyTask = new MyTaskData();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from MY_TASK ");
            // A blank filter returns every task; otherwise the text is appended as given after
            // WHERE. Rows always come back ordered by MT_KEY.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by MT_KEY ");
            database.LoadData(strSql.ToString(), dsMyTask, "MY_TASK");
            return dsMyTask;
        }

         /// <summary>
         /// 获取任务状态清单
         /// </summary>
        public int GetListByUserId(string userId, string title, string content, string creator, int state, string beginDt1, string beginDt2, MyTaskData taskDS)
         {
             // Parameter sizes limit the text values. The two begin-date filters are passed as
             // text of at most 10 characters.
             SqlParameter[] paras ={
                                     new SqlParameter("@userId",SqlDbType.NVarChar,18),
                                     new SqlParameter("@title",SqlDbType.NVarChar,100),
                                     new SqlParameter("@content",SqlDbType.NVarChar,500),
                                     new SqlParameter("@creator",SqlDbType.NVarChar,18),
                                     new SqlParameter("@state",SqlDbType.SmallInt),
                                     new SqlParameter("@beginDt1",SqlDbType.NVarChar,10),
                                     new SqlParameter("@beginDt2",SqlDbType.NVarChar,10)};
             paras[0].Value = userId;
             paras[1].Value = title;
             paras[2].Value = content;
             paras[3].Value = creator;
             paras[4].Value = state;
             paras[5].Value = beginDt1;
             paras[6].Value = beginDt2;
             database.LoadData(CommandType.StoredProcedure, "GetTaskListByUseId", taskDS, "MY_TASK", paras);
             // The first column of the first returned row is converted to int and returned; no
             // rows gives 0.
             if (taskDS.Tables["MY_TASK"].Rows.Count > 0)
                 return Convert.ToInt32(taskDS.Tables["MY_TASK"].Rows[0][0]);
             return 0;
         }

        /// <summary>
		/// 根据条件获取任务，调用方法前设置参数。
		/// </summary>
        public void SearchPlanOrTask(string where, MyTaskData planOrTask)
        {
            // A null dataset is refused with ArgumentException. A null filter would throw when it
            // is trimmed.
            if (planOrTask == null)
            {
                throw new ArgumentException();
            }
            // A whitespace-only filter adds no WHERE clause, so every task is loaded.
            string strWhere = string.IsNullOrEmpty(where.Trim()) ? "" : " where " + where;
            database.LoadData(SEARCH_SQL + strWhere, planOrTask ,"MY_TASK");
        }

        /// <summary>
        /// Overload that calls a stored procedure with a user id and a row count. It returns the
        /// first column of the first row, or 0 when there are no rows.
        /// </summary>
        public int SearchPlanOrTask(string userId, int getNum, MyTaskData planOrTask)
        {
            SqlParameter[] paras ={
                                     new SqlParameter("@userId",SqlDbType.NVarChar,18),
                                     new SqlParameter("@showNum",SqlDbType.Int)};
            paras[0].Value = userId;
            paras[1].Value = getNum;
            database.LoadData(CommandType.StoredProcedure, "GetTaskListNumByUseId", planOrTask, "MY_TASK", paras);
            if (planOrTask.Tables["MY_TASK"].Rows.Count > 0)
                return Convert.ToInt32(planOrTask.Tables["MY_TASK"].Rows[0][0]);
            return 0;
        }

		
        public void SearchPlanOrTaskById(int planId,MyTaskData planOrTask)
        {
            if (planOrTask == null)
            {
                throw new ArgumentException();
            }
            StringBuilder strSql = new StringBuilder();
            // With planId 5 this gives "SELECT TOP 1 * FROM MY_TASK  where MT_KEY=5", at most one
            // row.
            strSql.AppendFormat(SEARCH_TOP_NUM, 1);
			strSql.Append(" where MT_KEY=" + planId + "");
            database.LoadData(strSql.ToString(), planOrTask, "MY_TASK");
        }

		
		#endregion  MyTask


        #region 任务来源
        /// <summary>
        /// 任务来源
        /// </summary>
        public string TaskComeFrom(string comeUserId)
        {
            // Fills an EmployeeData through Employee.GetEmployeeById and reads EMP_NAME from the
            // first EMPLOYEE row.
            EmployeeData emp = new EmployeeData();
            Employee da = new Employee();
            da.GetEmployeeById(emp, comeUserId);
            // An unknown employee id returns an empty string rather than null.
            if (emp.Tables["EMPLOYEE"].Rows.Count > 0)
                return emp.Tables["EMPLOYEE"].Rows[0]["EMP_NAME"].ToString();
            return "";
        }

        #endregion

    }
}
