/*
 * Exercises the data-access layer directly against the database built from the db/ schema, with no
 * web pages involved. Login and user lookup go through UserDA. Task tests build typed MyTaskData
 * and MyTaskEmpRelData datasets with the private helpers and pass them to myTask, which writes
 * them. The tests then read the results back through myTask's search and MyTaskDA. Each task gets
 * a fresh random title, so tests can count their own rows in a shared database.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.Security;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.DAL;
using Lorrolio.CRMS.Entities.Studio;
using Xunit;

namespace Lorrolio.CRMS.Tests.Database
{
    /// <summary>The libraries' own data access, through the SQL Server stand-in and the schema of db/.</summary>
    [Collection("site")]
    public class DataAccessTests
    {
        public DataAccessTests(SiteFixture site) { }

        [Fact]
        public void LoginValidateAnswersThroughItsOutputParameter()
        {
            // The password is passed as the MD5 hex digest, the form LoginUser compares with. The
            // three results show 1 for a match, 3 for a wrong password and 2 for an unknown login.
            string md5 = FormsAuthentication.HashPasswordForStoringInConfigFile("admin", "MD5");
            Assert.Equal(1, UserDA.LoginUser("admin", md5));
            Assert.Equal(3, UserDA.LoginUser("admin", FormsAuthentication.HashPasswordForStoringInConfigFile("wrong", "MD5")));
            Assert.Equal(2, UserDA.LoginUser("nobody", md5));
        }

        [Fact]
        public void UserIsReadWithItsLookupsThroughSqlHelper()
        {
            // GetUserByID returns a DataSet; the assertions need its USER table to carry the
            // joined lookup columns emp_name and department as well as the user row.
            DataTable user = UserDA.GetUserByID("admin").Tables["USER"];
            DataRow row = Assert.Single(user.Rows.Cast<DataRow>());
            Assert.Equal("admin", row["emp_name"]);
            Assert.Equal("总部", row["department"]);
        }

        /// <summary>
        /// Builds a dataset holding one MY_TASK row with every column filled, so the insert has no
        /// nulls to refuse; the dates run from today to two days on.
        /// </summary>
        private static MyTaskData NewTask(string title)
        {
            MyTaskData task = new MyTaskData();
            DataRow row = task.Tables["MY_TASK"].NewRow();
            row["MT_BEGIN_DT"] = DateTime.Today.ToString("yyyy-MM-dd");
            row["MT_END_DT"] = DateTime.Today.AddDays(2).ToString("yyyy-MM-dd");
            row["MT_TITLE"] = title;
            row["MT_EMP_NO"] = "1";
            row["MT_CONTENT"] = "content";
            row["MT_STATUS_CD"] = "1";
            row["MT_LEVEL_CD"] = "1";
            row["MT_REMARK"] = "";
            row["MT_CREATE_BY"] = "1";
            row["MT_CREATE_DT"] = DateTime.Now;
            row["MT_LST_MAINT_BY"] = "1";
            row["MT_LST_MAINT_DT"] = DateTime.Now;
            task.Tables["MY_TASK"].Rows.Add(row);
            return task;
        }

        /// <summary>
        /// The employee numbers go in as one comma-terminated string such as "2,3,", in a single
        /// row. The task key is left at 0.
        /// </summary>
        private static MyTaskEmpRelData Employees(string list)
        {
            MyTaskEmpRelData rel = new MyTaskEmpRelData();
            DataRow row = rel.Tables["MY_TASK_EMP_REL"].NewRow();
            row["MTER_EMP_NO"] = list;
            row["MTER_MT_KEY"] = 0;
            rel.Tables["MY_TASK_EMP_REL"].Rows.Add(row);
            return rel;
        }

        /// <summary>
        /// Counts the tasks the search finds for a title; because titles are unique, the count is 1
        /// after an insert and 0 after a rollback.
        /// </summary>
        private static int CountTasks(string title)
        {
            return new myTask().SearchPlanOrTask("1", title, "", "", "").Tables["MY_TASK"].Rows.Count;
        }

        [Fact]
        public void TaskIsInsertedInATransactionAndItsEmployeesUpdatedThroughTheCommandBuilder()
        {
            // Ten hex characters of a new GUID keep this title apart from every other test's
            // tasks.
            string title = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            myTask tasks = new myTask();
            int id = tasks.Add(NewTask(title), Employees("1,"));
            Assert.NotEqual(0, id);
            Assert.Equal(1, CountTasks(title));
            Assert.Equal(new[] { "1" }, EmployeesOf(id));

            // the employee list is written back by an adapter whose commands SqlCommandBuilder builds
            MyTaskData changed = NewTask(title);
            // Setting MtKey makes Update act on the inserted task rather than a new one; the list
            // "2,3," then replaces employee 1.
            changed.MtKey = id;
            tasks.Update(changed, Employees("2,3,"));
            Assert.Equal(new[] { "2", "3" }, EmployeesOf(id));
        }

        /// <summary>
        /// The employee numbers are sorted, so the comparison does not depend on the order in which
        /// rows come back.
        /// </summary>
        private static string[] EmployeesOf(int taskId)
        {
            MyTaskEmpRelData rel = new MyTaskEmpRelData();
            new Lorrolio.CRMS.DAL.Studio.MyTaskDA().GetEmpByTaskId(taskId, rel);
            return rel.Tables["MY_TASK_EMP_REL"].Rows.Cast<DataRow>().Select(r => r["MTER_EMP_NO"].ToString()).OrderBy(e => e).ToArray();
        }

        [Fact]
        public void FailedTaskInsertIsRolledBack()
        {
            // The rollback is only visible if the task row written first is gone too, which
            // CountTasks checks through the unique title.
            string title = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // an employee number longer than its column fails the second insert of the transaction
            Assert.Equal(0, new myTask().Add(NewTask(title), Employees(new string('9', 40) + ",")));
            Assert.Equal(0, CountTasks(title));
        }
    }
}
