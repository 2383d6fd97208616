/*
 * Enters, lists, searches, edits, shows and deletes plans or tasks through the pages under
 * Studio/MyPlanOrTask, and checks the state rules they keep. Add enters one through the add
 * dialog, optionally choosing admin as responsible first. Rows scrapes the list into
 * title-to-key-and-state, and Check turns a title into the grid checkbox name for its row. The
 * main test clears old PT rows and their employee links, then runs its steps in order, each using
 * the keys found by the one before. The other tests make their own rows and check that a started
 * one is locked, that an oversized remark is not reported saved, and the empty-delete message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common.Resources;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// The plans or tasks (Studio/MyPlanOrTask/): the list of the logged-in employee's plans or
    /// tasks (admin is employee 1, "admin") with its add, edit and detail dialogs. States
    /// (STD_FINISH_STAT_CD): 0 未开始, 1 进行中, 2 暂停, 3 已完成; priorities 0 低, 1 中, 2 高.
    /// </summary>
    [Collection("site")]
    public class PlanOrTaskTests
    {
        private const string List = "Studio/MyPlanOrTask/PlanOrTaskGeneral.aspx";
        private readonly SiteFixture site;

        public PlanOrTaskTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Enters a plan or task through the add dialog, with admin as the one responsible when asked.</summary>
        internal static void Add(WebFormsClient client, string title, string start, string state, bool responsible)
        {
            client.Get("Studio/MyPlanOrTask/AddPlanOrTask.aspx");
            // The picker step is a separate postback before the save; state and priority are sent
            // with it as well as with the save.
            if (responsible)
            {
                // the colleague picker fills the hidden fields, the button takes them into the box
                client.Post(new Dictionary<string, string> { { "ddlState", state }, { "ddlPriority", "1" }, { "inpHidEmpNo", "1" }, { "inpHidEmpName", "admin" }, { "btnSelectMen", "选择" } });
                // The select button must have put admin, employee 1, into the responsible list
                // before the save.
                Assert.Contains("<option value=\"1\">admin</option>", client.Html);
            }
            // The end date is fixed at 2031-12-31, after every start date used here; priority "2"
            // is 高.
            client.Post(new Dictionary<string, string> { { "txtTheme", title }, { "txtStartDate", start }, { "txtEndDate", "2031-12-31" }, { "ddlState", state }, { "ddlPriority", "2" }, { "txtContent", "Content of " + title }, { "btnSave", "保存" } });
            Assert.Contains("AddContinueConfirm('计划或任务',2)", client.Html);
        }

        private static Dictionary<string, string> Rows(string html)
        {
            // title -> "key state"
            return Regex.Matches(html, "PlanOrTaskDetail.aspx\\?id=(\\d+)' target=\"_blank\">(PT [^<]*)</a>[\\s\\S]*?class=\"state\">([^<]*)<")
                .Cast<Match>().ToDictionary(m => m.Groups[2].Value, m => m.Groups[1].Value + " " + m.Groups[3].Value);
        }

        private static string Check(string html, string title)
        {
            // The index counts every detail link on the page, not only PT rows, because the grid
            // numbers all of its rows.
            int row = Regex.Matches(html, "PlanOrTaskDetail.aspx\\?id=\\d+' target=\"_blank\">([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).ToList().IndexOf(title);
            // Padded to two digits: index 0 gives gvPlanOrTask$ctl02$chkSelect and index 9 gives
            // ctl11.
            return "gvPlanOrTask$ctl" + (row + 2).ToString("00") + "$chkSelect";
        }

        [Fact]
        public void PlansOrTasks_AreEnteredListedSearchedEditedShownAndDeleted()
        {
            // Removes old PT tasks, then the employee links still pointing at tasks that no longer
            // exist.
            CalendarTests.Exec("DELETE FROM MY_TASK WHERE MT_TITLE LIKE N'PT %'");
            CalendarTests.Exec("DELETE FROM MY_TASK_EMP_REL WHERE MTER_MT_KEY NOT IN (SELECT MT_KEY FROM MY_TASK)");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Add(client, "PT Visit Acme", "2031-03-01", "0", true);
                Add(client, "PT Call Bolt", "2031-04-01", "1", false);

                client.Get(List);
                var rows = Rows(client.Html);
                Assert.Equal(new[] { "PT Call Bolt", "PT Visit Acme" }, rows.Keys.OrderBy(t => t).ToArray());
                // Entered with state "1", so it is listed as 进行中.
                Assert.EndsWith(" 进行中", rows["PT Call Bolt"]);
                string acme = rows["PT Visit Acme"].Split(' ')[0];
                // The edit link goes to EidtPlanOrTask.aspx, the page's name as it stands.
                Assert.Contains("OpenerSubFeature(&#39;EidtPlanOrTask.aspx?id=" + acme + "&#39;", client.Html);
                Assert.Contains("来源于自己", client.Html);

                // Search by title, by state, by start dates.
                client.Post(new Dictionary<string, string> { { "txtTitle", "PT Visit" }, { "ddlState", "-1" }, { "btnSearch", "查询" } });
                Assert.Equal(new[] { "PT Visit Acme" }, Rows(client.Html).Keys.ToArray());
                client.Post(new Dictionary<string, string> { { "txtTitle", "PT" }, { "ddlState", "1" }, { "btnSearch", "查询" } });
                Assert.Equal(new[] { "PT Call Bolt" }, Rows(client.Html).Keys.ToArray());
                // The start range from 2031-02-01 to 2031-03-01 includes its end day, so Visit
                // Acme, starting 2031-03-01, is found and Call Bolt, starting 2031-04-01, is not.
                client.Post(new Dictionary<string, string> { { "txtTitle", "PT" }, { "ddlState", "-1" }, { "iptStartDate1", "2031-02-01" }, { "iptStartDate2", "2031-03-01" }, { "btnSearch", "查询" } });
                Assert.Equal(new[] { "PT Visit Acme" }, Rows(client.Html).Keys.ToArray());

                // Edit the one not started; the detail shows the change and who is responsible.
                client.Get("Studio/MyPlanOrTask/EidtPlanOrTask.aspx?id=" + acme);
                // Not yet started (state "0"), so the edit page opens with the stored title and
                // with admin still listed as responsible.
                Assert.Contains("value=\"PT Visit Acme\"", client.Html);
                Assert.Contains("<option value=\"1\">admin</option>", client.Html);
                // State "3" and priority "0" come back on the detail page as 已完成 and 低.
                client.Post(new Dictionary<string, string> { { "txtTheme", "PT Visit Acme twice" }, { "ddlState", "3" }, { "ddlPriority", "0" }, { "btnSave", "保存" } });
                Assert.Contains(string.Format(ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "计划或任务"), client.Html);
                client.Get("Studio/MyPlanOrTask/PlanOrTaskDetail.aspx?id=" + acme);
                Assert.Contains(">PT Visit Acme twice</span>", client.Html);
                Assert.Contains("id=\"lblState\">已完成</span>", client.Html);
                Assert.Contains("id=\"lblPriority\">低</span>", client.Html);
                Assert.Contains("id=\"lblResponseMen\">admin,</span>", client.Html);
                // The content, not posted in the edit, keeps the text that Add gave it.
                Assert.Contains(">Content of PT Visit Acme</td>", client.Html);

                // Delete: the finished one goes, the one in progress stays, with the code's message.
                client.Get(List);
                // Both rows are ticked, by names worked out from the current page; ddlState "-1"
                // goes along with the delete.
                client.Post(new Dictionary<string, string> { { Check(client.Html, "PT Visit Acme twice"), "on" }, { Check(client.Html, "PT Call Bolt"), "on" }, { "ddlState", "-1" }, { "btnDel", "删除" } });
                // The finished task is deleted and the one in progress is refused, and the alert
                // counts both.
                Assert.Contains("alert('成功删除 1 条, 1条不能删除,状态为:进行中或暂停')", client.Html);
                Assert.Equal(new[] { "PT Call Bolt" }, Rows(client.Html).Keys.ToArray());
            }
        }

        [Fact]
        public void OneAlreadyStarted_CannotBeChangedButItsState()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // State "2", 暂停, counts as already started.
                Add(client, "PT Paused", "2031-05-01", "2", false);
                client.Get(List);
                string key = Rows(client.Html)["PT Paused"].Split(' ')[0];
                client.Get("Studio/MyPlanOrTask/EidtPlanOrTask.aspx?id=" + key);
                // Theme and priority are disabled, the priority list through either the disabled
                // attribute or the aspNetDisabled class, while the state list stays open.
                Assert.Matches("<input[^>]*name=\"txtTheme\"[^>]*disabled", client.Html);
                Assert.Matches("<select[^>]*name=\"ddlPriority\"[^>]*(disabled|aspNetDisabled)", client.Html);
                Assert.DoesNotMatch("<select[^>]*name=\"ddlState\"[^>]*(disabled|aspNetDisabled)", client.Html);
            }
        }

        [Fact]
        public void AnEditThatIsNotSaved_IsNotReportedSaved()
        {
            string title = "PT Long note " + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Add(client, title, "2031-06-01", "0", false);
                string key = Rows(client.Get(List))[title].Split(' ')[0];
                // a remark longer than MT_REMARK's 500 characters: the update fails and the page does not say it is saved
                client.Get("Studio/MyPlanOrTask/EidtPlanOrTask.aspx?id=" + key);
                // 501 characters, one past MT_REMARK's 500, so the update fails; only the absence
                // of the success text is checked.
                client.Post(new Dictionary<string, string> { { "txtMemo", new string('x', 501) }, { "btnSave", "保存" } });
                Assert.DoesNotContain(string.Format(ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "计划或任务"), client.Html);
            }
        }

        [Fact]
        public void DeleteWithNothingTicked_GivesTheCodesMessage()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(List);
                // No checkbox is posted, so the page answers with the SYS_NO_DELETE_ITEM alert.
                client.Post(new Dictionary<string, string> { { "ddlState", "-1" }, { "btnDel", "删除" } });
                Assert.Contains("alert('" + ResourceManager.Resource.GetString("SYS_NO_DELETE_ITEM") + "')", client.Html);
            }
        }
    }
}
