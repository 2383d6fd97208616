/*
 * Data access for activities and what belongs to them: reminders in REMIND with type code 1, and
 * members in MULTI_SELECT under class "Activity". Add and Update write the ACTIVITY row through
 * one shared parameter builder; only when a row was affected do they rewrite the reminder and
 * members. GetModel maps one row with joined customer and employee names and loads the opinions
 * list. GetList builds SELECT text and hands it with paging values to the Pagination stored
 * procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL
{
    /// <summary>
    /// 数据访问类 ACTIVITY (活动)
    /// </summary>
    public class ActivityDA
    {
        /// <summary>
        /// One SqlHelper instance, shared by every ActivityDA and by the static helpers.
        /// </summary>
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 按编号取活动，连同客户名称、被指派员工的姓名、上级意见与一并发送的员工；没有时返回null
        /// </summary>
        public Activity GetModel(string key)
        {
            DataTable dt;
            // The LEFT JOINs keep the activity when its customer or employee row is missing; those
            // names then map to "".
            database.LoadData(CommandType.Text, @"SELECT A.*, C.CUS_NM_LINE, E.EMP_NAME FROM ACTIVITY A LEFT JOIN CUST C ON C.CUST_KEY = A.ACT_CUS_KEY
 LEFT JOIN EMPLOYEE E ON E.EMP_EMP_NO = A.ACT_ASSIGN_TO WHERE A.ACT_KEY = @KEY", out dt, Param("@KEY", key));
            if (dt == null || dt.Rows.Count == 0) return null;
            DataRow r = dt.Rows[0];
            Activity m = new Activity();
            m.ActKey = Method.FixToString(r["ACT_KEY"]);
            m.ActSubject = Method.FixToString(r["ACT_SUBJECT"]);
            m.ActCusKey = Method.FixToString(r["ACT_CUS_KEY"]);
            m.ActCusName = Method.FixToString(r["CUS_NM_LINE"]);
            m.ActAssignTo = Method.FixToString(r["ACT_ASSIGN_TO"]);
            m.ActAssignToName = Method.FixToString(r["EMP_NAME"]);
            // Short and Date keep NULL as null rather than the 0 or MinValue that the Fix
            // converters would give.
            m.ActStatus = Short(r["ACT_STATUS"]);
            m.ActRemindFg = r["ACT_REMIND_FG"] == DBNull.Value ? (bool?)null : Convert.ToBoolean(r["ACT_REMIND_FG"]);
            m.ActPlanStartDt = Date(r["ACT_PLAN_START_DT"]);
            m.ActPlanEndDt = Date(r["ACT_PLAN_END_DT"]);
            m.ActRealStartDt = Date(r["ACT_REAL_START_DT"]);
            m.ActRealEndDt = Date(r["ACT_REAL_END_DT"]);
            // The column holds text: empty or NULL maps to null, otherwise the text is parsed, so
            // "3" becomes 3.
            m.ActRelateModule = string.IsNullOrEmpty(Method.FixToString(r["ACT_RELATE_MODULE"])) ? (short?)null : Method.FixToShort(r["ACT_RELATE_MODULE"]);
            m.ActRelateKey = Method.FixToString(r["ACT_RELATE_KEY"]);
            m.ActType = Short(r["ACT_TYPE"]);
            m.ActCcmKey = Method.FixToString(r["ACT_CCM_KEY"]);
            m.ActContactMode = Short(r["ACT_CONTACT_MODE"]);
            m.ActContactDesc = Method.FixToString(r["ACT_CONTACT_DESC"]);
            m.ActRemarks = Method.FixToString(r["ACT_REMARKS"]);
            m.ActDescription = Method.FixToString(r["ACT_DESCRIPTION"]);
            m.ActRemindTime = r["ACT_REMIND_TIME"] == DBNull.Value ? (int?)null : Method.FixToInt(r["ACT_REMIND_TIME"]);
            m.ActRemindType = Short(r["ACT_REMIND_TYPE"]);
            m.ActCreateBy = Method.FixToString(r["ACT_CREATE_BY"]);
            // These use FixToDateTime, so NULL becomes DateTime.MinValue, not null.
            m.ActCreateDt = Method.FixToDateTime(r["ACT_CREATE_DT"]);
            m.ActUpdateBy = Method.FixToString(r["ACT_UPDATE_BY"]);
            m.ActUpdateDt = Method.FixToDateTime(r["ACT_UPDATE_DT"]);
            // Opinions are loaded by a second query for each activity.
            m.ListActivityOpinions = new ActivityOpinionsDA().GetListArray(m.ActKey);
            return m;
        }

        private static short? Short(object value)
        {
            // Non-null text that cannot be parsed yields 0, not null.
            return value == DBNull.Value ? (short?)null : Method.FixToShort(value);
        }

        private static DateTime? Date(object value)
        {
            return value == DBNull.Value ? (DateTime?)null : Method.FixToDateTime(value);
        }

        private static object Db(object value)
        {
            // Turns a null nullable value into DBNull so the column is written as NULL.
            return value ?? DBNull.Value;
        }

        /// <summary>
        /// 修改活动 (建立人、建立时间不变)，连同提醒与一并发送的员工
        /// </summary>
        public bool Update(Activity m)
        {
            // ISNULL keeps the stored updater when @BY is NULL. The update time comes from the
            // database clock, and the creator columns are not touched.
            bool ok = database.ExecuteNonqueryWithParam(CommandType.Text, @"UPDATE ACTIVITY SET ACT_TYPE = @TYPE, ACT_SUBJECT = @SUBJECT, ACT_CUS_KEY = @CUS,
 ACT_CCM_KEY = @CCM, ACT_ASSIGN_TO = @ASSIGN, ACT_STATUS = @STATUS, ACT_REMIND_FG = @REMIND, ACT_PLAN_START_DT = @PLAN, ACT_PLAN_END_DT = @PLANEND,
 ACT_REAL_START_DT = @REAL, ACT_REAL_END_DT = @REALEND, ACT_RELATE_MODULE = @MODULE, ACT_RELATE_KEY = @RELATE, ACT_CONTACT_MODE = @MODE,
 ACT_CONTACT_DESC = @CONTACT, ACT_REMARKS = @REMARKS, ACT_DESCRIPTION = @DESC, ACT_REMIND_TIME = @RTIME, ACT_REMIND_TYPE = @RTYPE,
 ACT_UPDATE_BY = ISNULL(@BY, ACT_UPDATE_BY), ACT_UPDATE_DT = GETDATE() WHERE ACT_KEY = @KEY", Params(m)) > 0;
            if (ok)
            {
                // The reminder and members are rewritten only when the activity row was found and
                // updated.
                SaveRemindAndMembers(m);
            }
            return ok;
        }

        public bool Add(Activity model)
        {
            // The insert uses every value from Params, including the creator and both timestamps
            // that Update ignores.
            bool ok = database.ExecuteNonqueryWithParam(CommandType.Text, @"INSERT INTO ACTIVITY (ACT_KEY, ACT_TYPE, ACT_SUBJECT, ACT_CUS_KEY, ACT_CCM_KEY, ACT_RELATE_MODULE,
 ACT_RELATE_KEY, ACT_CONTACT_MODE, ACT_CONTACT_DESC, ACT_STATUS, ACT_REMARKS, ACT_ASSIGN_TO, ACT_DESCRIPTION, ACT_REMIND_FG, ACT_PLAN_START_DT,
 ACT_PLAN_END_DT, ACT_REAL_START_DT, ACT_REAL_END_DT, ACT_REMIND_TIME, ACT_REMIND_TYPE, ACT_CREATE_BY, ACT_CREATE_DT, ACT_UPDATE_BY, ACT_UPDATE_DT)
 VALUES (@KEY, @TYPE, @SUBJECT, @CUS, @CCM, @MODULE, @RELATE, @MODE, @CONTACT, @STATUS, @REMARKS, @ASSIGN, @DESC, @REMIND, @PLAN,
 @PLANEND, @REAL, @REALEND, @RTIME, @RTYPE, @CBY, @CDT, @BY, @UDT)", Params(model)) > 0;
            if (ok)
            {
                SaveRemindAndMembers(model);
            }
            return ok;
        }

        private static SqlParameter[] Params(Activity m)
        {
            // @MODULE is sent as text, so 3 goes as "3". A creation or update time of MinValue
            // means not set and is replaced by the web server's current time.
            return new SqlParameter[] {
                Param("@KEY", m.ActKey), Param("@TYPE", Db(m.ActType)), Param("@SUBJECT", m.ActSubject), Param("@CUS", m.ActCusKey),
                Param("@CCM", m.ActCcmKey), Param("@MODULE", m.ActRelateModule.HasValue ? (object)m.ActRelateModule.Value.ToString() : DBNull.Value),
                Param("@RELATE", m.ActRelateKey), Param("@MODE", Db(m.ActContactMode)), Param("@CONTACT", m.ActContactDesc), Param("@STATUS", Db(m.ActStatus)),
                Param("@REMARKS", m.ActRemarks), Param("@ASSIGN", m.ActAssignTo), Param("@DESC", m.ActDescription), Param("@REMIND", Db(m.ActRemindFg)),
                Param("@PLAN", Db(m.ActPlanStartDt)), Param("@PLANEND", Db(m.ActPlanEndDt)), Param("@REAL", Db(m.ActRealStartDt)),
                Param("@REALEND", Db(m.ActRealEndDt)), Param("@RTIME", Db(m.ActRemindTime)), Param("@RTYPE", Db(m.ActRemindType)),
                Param("@CBY", m.ActCreateBy), Param("@CDT", m.ActCreateDt == DateTime.MinValue ? DateTime.Now : m.ActCreateDt),
                Param("@BY", m.ActUpdateBy), Param("@UDT", m.ActUpdateDt == DateTime.MinValue ? DateTime.Now : m.ActUpdateDt) };
        }

        /// <summary>
        /// 提醒 (REMIND 类型 1)：计划开始前 ActRemindTime 个 ActRemindType 单位 (1 分钟，2 小时，3 天)，不提醒或无计划开始时删去；
        /// ListMultiSelect 不为 null 时以其替换一并发送的员工
        /// </summary>
        private static void SaveRemindAndMembers(Activity m)
        {
            // The old type-1 reminder is deleted first, so a save leaves at most one reminder from
            // this path, and turning reminders off leaves none.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM REMIND WHERE RMD_RELATE_TYP_CD = 1 AND RMD_RELATE_KEY = @KEY", Param("@KEY", m.ActKey));
            // Only a true flag counts, not null, and a reminder needs a planned start to count
            // back from.
            if (m.ActRemindFg == true && m.ActPlanStartDt.HasValue)
            {
                // A null ActRemindTime counts as 0, so the reminder falls at the planned start
                // itself.
                int before = m.ActRemindTime ?? 0;
                // Type 2 subtracts hours, type 3 days, and anything else minutes. For a 10:00
                // start: 30 with type 1 gives 09:30, 2 with type 2 gives 08:00, and 1 with type 3
                // gives 10:00 on the previous day.
                DateTime time = m.ActRemindType == 2 ? m.ActPlanStartDt.Value.AddHours(-before)
                    : m.ActRemindType == 3 ? m.ActPlanStartDt.Value.AddDays(-before) : m.ActPlanStartDt.Value.AddMinutes(-before);
                database.ExecuteNonqueryWithParam(CommandType.Text, "INSERT INTO REMIND (RMD_RELATE_KEY, RMD_RELATE_TYP_CD, RMD_RMIND_TIME) VALUES (@KEY, 1, @TIME)",
                    Param("@KEY", m.ActKey), Param("@TIME", time));
            }
            // A null list leaves existing members as they are; a non-null list, even an empty one,
            // goes to MultiSelectDA.Save.
            if (m.ListMultiSelect != null)
            {
                new Lorrolio.CRMS.DAL.SystemSetting.MultiSelectDA().Save("Activity", m.ActKey, 0, m.ListMultiSelect);
            }
        }

        /// <summary>
        /// 去掉活动的提醒 (提醒窗口打开活动时)
        /// </summary>
        public void RemoveRemind(string key, int remindType)
        {
            // Unlike the other reminder deletes, the type code comes from the caller.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM REMIND WHERE RMD_RELATE_KEY = @KEY AND RMD_RELATE_TYP_CD = @TYP",
                Param("@KEY", key), Param("@TYP", remindType));
        }

        /// <summary>
        /// 活动列表第 pageIndex 页：类型、关联模块、状态的说明 (字典 ActType_CD、Activity_RelateModule_CD、ActStatus_CD)，
        /// 客户与 empNo 的关系 CUST_REL，活动与 empNo 的关系 EMP_REL (负责、建立或为其成员)；strWhere 以 " and " 起首
        /// </summary>
        public DataTable GetList(int pageIndex, int pageSize, string strSort, string empNo, string strWhere, out int recordCount)
        {
            // empNo is spliced into N'...' literals, so each quote is doubled: O'Neil becomes
            // O''Neil, and null becomes "".
            string emp = (empNo ?? "").Replace("'", "''");
            // CUST_REL is 1 when the employee is linked to the customer. EMP_REL is 1 when the
            // employee is the assignee, the creator or a member. strWhere follows WHERE 1 = 1, so
            // it must start with " and ".
            string query = @"SELECT A.ACT_KEY, A.ACT_SUBJECT, A.ACT_CUS_KEY, C.CUS_NM_LINE, A.ACT_STATUS, A.ACT_PLAN_START_DT, A.ACT_PLAN_END_DT,
 A.ACT_REAL_START_DT, A.ACT_REAL_END_DT, A.ACT_CREATE_DT, A.ACT_ASSIGN_TO, T.CDE_CODE_DESCR AS ACT_TYPE_DESC, M.CDE_CODE_DESCR AS ACT_RELATE_MODULE_DESC,
 S.CDE_CODE_DESCR AS ACT_STATUS_DESC, R.RMD_RMIND_TIME, A.ACT_REMIND_FG, R.RMD_RELATE_TYP_CD, R.RMD_RELATE_KEY,
 CASE WHEN EXISTS (SELECT 1 FROM CUST_EMP_REL CER WHERE CER.CER_CUST_KEY = A.ACT_CUS_KEY AND CER.CER_EMP_NO = N'" + emp + @"') THEN 1 ELSE 0 END AS CUST_REL,
 CASE WHEN A.ACT_ASSIGN_TO = N'" + emp + "' OR A.ACT_CREATE_BY = N'" + emp + @"' OR EXISTS (SELECT 1 FROM MULTI_SELECT MS WHERE MS.MS_RALATION_CLASS = 'Activity'
 AND MS.MS_RALATION_KEY = A.ACT_KEY AND MS.MS_SELECT_KEY = N'" + emp + @"') THEN 1 ELSE 0 END AS EMP_REL
 FROM ACTIVITY A LEFT JOIN CUST C ON C.CUST_KEY = A.ACT_CUS_KEY
 LEFT JOIN REMIND R ON R.RMD_RELATE_KEY = A.ACT_KEY AND R.RMD_RELATE_TYP_CD = 1
 LEFT JOIN CODE_DESCR T ON T.CDE_INT_TYP_CD = N'ActType_CD' AND T.CDE_CODE = CAST(A.ACT_TYPE AS nvarchar(10))
 LEFT JOIN CODE_DESCR M ON M.CDE_INT_TYP_CD = N'Activity_RelateModule_CD' AND M.CDE_CODE = A.ACT_RELATE_MODULE
 LEFT JOIN CODE_DESCR S ON S.CDE_INT_TYP_CD = N'ActStatus_CD' AND S.CDE_CODE = CAST(A.ACT_STATUS AS nvarchar(10))
 WHERE 1 = 1 " + strWhere;
            // The whole SELECT, including strWhere, travels as a 4000-character parameter;
            // @RecordsCount and @PageCount are outputs.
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
            // A blank sort falls back to newest first, with ACT_KEY breaking ties between equal
            // creation times so rows keep their order across pages.
            param[5].Value = string.IsNullOrEmpty((strSort ?? "").Trim()) ? "ACT_CREATE_DT DESC, ACT_KEY DESC" : strSort;
            DataTable t = null;
            database.LoadData(CommandType.StoredProcedure, "Pagination", ref t, param);
            // The output is read after LoadData returns; @PageCount is not used.
            recordCount = (int)param[3].Value;
            return t;
        }

        /// <summary>
        /// 删除活动及其成员 (MULTI_SELECT 'Activity') 与提醒 (REMIND 类型 1)
        /// </summary>
        public bool Delete(string key)
        {
            // Members and the reminder are deleted even if the activity does not exist; the result
            // reflects only the ACTIVITY delete.
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM MULTI_SELECT WHERE MS_RALATION_CLASS = 'Activity' AND MS_RALATION_KEY = @KEY", Param("@KEY", key));
            database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM REMIND WHERE RMD_RELATE_TYP_CD = 1 AND RMD_RELATE_KEY = @KEY", Param("@KEY", key));
            return database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM ACTIVITY WHERE ACT_KEY = @KEY", Param("@KEY", key)) > 0;
        }

        /// <summary>
        /// 最新的三个活动 (条件以 " and " 起首)
        /// </summary>
        public DataTable GetTopList(string strWhere)
        {
            DataTable dt = null;
            // strWhere must begin with " and "; ties between equal creation times are returned in
            // no fixed order.
            database.LoadData("SELECT TOP 3 ACT_KEY, ACT_SUBJECT, ACT_PLAN_START_DT, ACT_CREATE_DT, ACT_CUS_KEY FROM ACTIVITY WHERE 1 = 1 " + strWhere + " ORDER BY ACT_CREATE_DT DESC", ref dt);
            return dt;
        }
    }
}
