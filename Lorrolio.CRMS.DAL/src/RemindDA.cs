/*
 * Reads reminders from REMIND, where each row points at an activity (type 1) or a memo (type 2)
 * through RMD_RELATE_KEY. GetRemindList gathers both kinds that are due now for one employee,
 * taking the title and planned time from the related activity or memo. GetModel reads the reminder
 * of a single activity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL
{
    /// <summary>
    /// 数据访问类 REMIND (活动、备忘的提醒)
    /// </summary>
    public class RemindDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// 员工到时的提醒：指派给他或选了他的未结束活动 (类别 1)，他写的备忘 (类别 2)；按提醒时间排列
        /// </summary>
        public List<Remind> GetRemindList(string empNo)
        {
            // Activity branch: the reminder is due, the activity's reminder flag is set (NULL
            // counts as off), its status is not 2 (NULL counts as 0), and the employee is either
            // the assignee or listed in MULTI_SELECT for that activity. Memo branch: due, flagged,
            // and created by this employee. UNION ALL keeps every row, and ORDER BY sorts the
            // combined result by the shared alias.
            string sql = @"SELECT R.RMD_RELATE_KEY, R.RMD_RELATE_TYP_CD, R.RMD_RMIND_TIME, A.ACT_SUBJECT AS RMD_RMIND_TITLE, A.ACT_PLAN_START_DT AS RMD_PLAN_TIME
 FROM REMIND R INNER JOIN ACTIVITY A ON A.ACT_KEY = R.RMD_RELATE_KEY
 WHERE R.RMD_RELATE_TYP_CD = 1 AND R.RMD_RMIND_TIME <= @NOW AND ISNULL(A.ACT_REMIND_FG, 0) = 1 AND ISNULL(A.ACT_STATUS, 0) <> 2
 AND (A.ACT_ASSIGN_TO = @EMP_NO OR EXISTS (SELECT 1 FROM MULTI_SELECT S WHERE S.MS_RALATION_CLASS = N'Activity' AND S.MS_RALATION_KEY = A.ACT_KEY AND S.MS_SELECT_KEY = @EMP_NO))
 UNION ALL
 SELECT R.RMD_RELATE_KEY, R.RMD_RELATE_TYP_CD, R.RMD_RMIND_TIME, M.MEMO_TITLE AS RMD_RMIND_TITLE, M.MEMO_DT AS RMD_PLAN_TIME
 FROM REMIND R INNER JOIN MEMO M ON M.MEMO_KEY = R.RMD_RELATE_KEY
 WHERE R.RMD_RELATE_TYP_CD = 2 AND R.RMD_RMIND_TIME <= @NOW AND M.MEMO_REMIND_FG = 1 AND M.MEMO_CREATE_BY = @EMP_NO
 ORDER BY RMD_RMIND_TIME";
            DataTable dt;
            // @NOW is the application's local clock, so a reminder counts as due once its time is
            // at or before the moment of the call.
            database.LoadData(CommandType.Text, sql, out dt, Param("@NOW", DateTime.Now), Param("@EMP_NO", empNo));
            List<Remind> list = new List<Remind>();
            // A missing table yields an empty list rather than null.
            if (dt == null)
            {
                return list;
            }
            foreach (DataRow dr in dt.Rows)
            {
                Remind model = new Remind();
                model.RmdRelateKey = dr["RMD_RELATE_KEY"].ToString();
                model.RmdRelateTypCd = Convert.ToInt32(dr["RMD_RELATE_TYP_CD"]);
                model.RmdRmindTime = dr["RMD_RMIND_TIME"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["RMD_RMIND_TIME"]);
                model.RmdRmindTitle = dr["RMD_RMIND_TITLE"].ToString();
                model.RmdPlanTime = dr["RMD_PLAN_TIME"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(dr["RMD_PLAN_TIME"]);
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 活动的提醒 (类别 1)，没有时返回null
        /// </summary>
        public Remind GetModel(string actKey)
        {
            DataTable dt;
            // Only activity reminders (type 1) are looked at. Returns null when the activity has
            // none.
            database.LoadData(CommandType.Text, "SELECT RMD_RELATE_KEY, RMD_RELATE_TYP_CD, RMD_RMIND_TIME FROM REMIND WHERE RMD_RELATE_TYP_CD = 1 AND RMD_RELATE_KEY = @KEY",
                out dt, Param("@KEY", actKey ?? ""));
            if (dt == null || dt.Rows.Count == 0) return null;
            Remind m = new Remind();
            m.RmdRelateKey = Method.FixToString(dt.Rows[0]["RMD_RELATE_KEY"]);
            m.RmdRelateTypCd = Method.FixToInt(dt.Rows[0]["RMD_RELATE_TYP_CD"]);
            // A NULL reminder time stays null instead of going through FixToDateTime.
            m.RmdRmindTime = dt.Rows[0]["RMD_RMIND_TIME"] == DBNull.Value ? (DateTime?)null : Method.FixToDateTime(dt.Rows[0]["RMD_RMIND_TIME"]);
            return m;
        }
    }
}
