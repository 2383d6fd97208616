/*
 * Seeds activities, memos and their REMIND rows with SQL, then checks which ones
 * RemindBL.GetRemindList returns for employee RMDEMP and in what order. The rows cover each case
 * the list must tell apart: closed, not yet due, assigned through MULTI_SELECT, and another
 * employee's memo. AutoCompleteAsyn.CheckRemindData is then called for an employee with due
 * reminders and for one without.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>The reminders that AutoCompleteAsyn's getremindlist / checkreminddata read.</summary>
    [Collection("site")]
    public class RemindTests
    {
        [Fact]
        public void RemindList_HoldsTheDueRemindersOfTheEmployeesOpenActivitiesAndMemos()
        {
            // Clears every RMDT row from the four tables before inserting, so reruns start from
            // the same data.
            SqlHelper db = SqlHelper.GetInstance();
            foreach (string sql in new[] {
                "DELETE FROM REMIND WHERE RMD_RELATE_KEY LIKE N'RMDT%'", "DELETE FROM ACTIVITY WHERE ACT_KEY LIKE N'RMDT%'",
                "DELETE FROM MEMO WHERE MEMO_KEY LIKE N'RMDT%'", "DELETE FROM MULTI_SELECT WHERE MS_RALATION_KEY LIKE N'RMDT%'",
                // assigned to RMDEMP: open (due), closed (status 2), open but not yet due; assigned to another, RMDEMP chosen for it
                @"INSERT INTO ACTIVITY (ACT_KEY, ACT_SUBJECT, ACT_ASSIGN_TO, ACT_STATUS, ACT_REMIND_FG, ACT_PLAN_START_DT) VALUES
 (N'RMDT1', N'open', N'RMDEMP', 1, 1, '2030-01-02 10:00'), (N'RMDT2', N'closed', N'RMDEMP', 2, 1, '2030-01-02 10:00'),
 (N'RMDT3', N'later', N'RMDEMP', 1, 1, '2030-01-02 10:00'), (N'RMDT4', N'chosen', N'OTHER', 1, 1, '2030-01-03 10:00')",
                "INSERT INTO MULTI_SELECT (MS_RALATION_CLASS, MS_RALATION_KEY, MS_SELECT_KEY) VALUES (N'Activity', N'RMDT4', N'RMDEMP')",
                // memos: RMDEMP's own, and another employee's
                @"INSERT INTO MEMO (MEMO_KEY, MEMO_TITLE, MEMO_DT, MEMO_REMIND_FG, MEMO_CREATE_BY) VALUES
 (N'RMDT5', N'memo', '2030-01-04 09:00', 1, N'RMDEMP'), (N'RMDT6', N'others memo', '2030-01-04 09:00', 1, N'OTHER')" })
                db.ExecuteNonquery(sql);
            // "past" is one hour ago, so it is already due; "future" is tomorrow, so it is not yet
            // due.
            DateTime past = DateTime.Now.AddHours(-1), future = DateTime.Now.AddDays(1);
            // Each tuple holds the related key, a type (1 for the activities, 2 for the memos) and
            // the reminder time. RMDT4 and RMDT5 are one and two minutes after "past", which fixes
            // their order after RMDT1.
            foreach (var r in new[] { Tuple.Create("RMDT1", 1, past), Tuple.Create("RMDT2", 1, past), Tuple.Create("RMDT3", 1, future),
                                      Tuple.Create("RMDT4", 1, past.AddMinutes(1)), Tuple.Create("RMDT5", 2, past.AddMinutes(2)), Tuple.Create("RMDT6", 2, past) })
                db.ExecuteNonqueryWithParam("INSERT INTO REMIND (RMD_RELATE_KEY, RMD_RELATE_TYP_CD, RMD_RMIND_TIME) VALUES (@k, @t, @d)",
                    new SqlParameter("@k", r.Item1), new SqlParameter("@t", r.Item2), new SqlParameter("@d", r.Item3));

            var list = new RemindBL().GetRemindList("RMDEMP");

            // RMDT2 is closed, RMDT3 is not yet due and RMDT6 is another employee's memo, so three
            // remain, ordered by reminder time.
            Assert.Equal(new[] { "open", "chosen", "memo" }, list.Select(m => m.RmdRmindTitle).ToArray());
            // The plan time of the memo is its MEMO_DT, not the reminder time.
            Assert.Equal(new DateTime(2030, 1, 4, 9, 0, 0), list[2].RmdPlanTime);
            // AutoCompleteAsyn's check for due reminders (checkreminddata).
            Assert.Equal("{\"result\": \"true\"}", new AutoCompleteAsyn().CheckRemindData("RMDEMP"));
            // An employee with no due reminders gets an empty string rather than a false result.
            Assert.Equal("", new AutoCompleteAsyn().CheckRemindData("NOBODY"));
        }
    }
}
