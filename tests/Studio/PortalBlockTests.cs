/*
 * Checks the blocks of the frame's left panel against data made through the add dialogs or
 * straight SQL, then reads LeftPanelPage.aspx as the admin and matches its HTML. Each test clears
 * its own marked rows first, so reruns don't pile up entries. Rights are switched off on group 1
 * only inside try/finally, so that the other tests in the "site" collection still see the full
 * rights.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// The portal blocks in the sections of LeftStudioPanel, which the frame's left panel
    /// (LeftPanelPage.aspx) hosts: the latest bulletins, the plans or tasks and the calendar of the
    /// logged-in employee (admin is employee 1). Bulletins, plans or tasks and calendar entries are entered through their add
    /// dialogs.
    /// </summary>
    [Collection("site")]
    public class PortalBlockTests
    {
        /// <summary>
        /// Shared fixture of the "site" collection; only its BaseUrl is used here.
        /// </summary>
        private readonly SiteFixture site;

        public PortalBlockTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Runs SQL through the shared SqlHelper instance, for clearing marked rows and for
        /// switching group rights.
        /// </summary>
        private static void Exec(string sql, params SqlParameter[] ps)
        {
            SqlHelper.GetInstance().ExecuteNonqueryWithParam(sql, ps);
        }

        /// <summary>
        /// Logs in afresh and returns the left panel's HTML, so the page reflects every row written
        /// before the call.
        /// </summary>
        private string Show()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                return client.Get("LeftPanelPage.aspx");
        }

        [Fact]
        public void Bulletin_ShowsThePublishedBulletinsWithTitlesCut()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The fourth argument marks the bulletin as published; the third call passes
                // false, which the test expects to keep "Draft notice" out of the block.
                BulletinTests.Add(client, "Opening hours at the holidays", true, "", "");
                BulletinTests.Add(client, "Price list", true, "", "");
                BulletinTests.Add(client, "Draft notice", false, "", "");
            }

            string html = Show();
            // The long title is cut to its first 15 characters, "Opening hours a", followed by
            // "..."; "Price list" has 10 characters and stays whole.
            Assert.Contains(">Opening hours a...</span>", html);
            Assert.Contains(">Price list</span>", html);
            Assert.DoesNotContain("Draft notice", html);   // not published
        }

        [Fact]
        public void PlanOrTask_ShowsTheEmployeesFiveLatestPlansOrTasks()
        {
            // Clears earlier PTT rows so that only this run's six tasks compete for the five
            // places.
            Exec("DELETE FROM MY_TASK WHERE MT_TITLE LIKE N'PTT%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                for (int i = 1; i <= 6; i++)
                    PlanOrTaskTests.Add(client, "PTT" + i, "2040-01-0" + i, "0", false);
            // another employee's task, entered by him
            SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 60030, "11100000" } }, (user, login) => PlanOrTaskTests.Add(user, "PTT others", "2040-02-01", "0", false));

            string html = Show();
            // Six tasks are dated 2040-01-01 to 2040-01-06; newest first, PTT6 to PTT2 fill the
            // five places and PTT1 falls out. A "PTT others" row would show up as a bare "PTT" in
            // Titles.
            Assert.Equal(new[] { "PTT6", "PTT5", "PTT4", "PTT3", "PTT2" }, Titles(html, "PTT"));
        }

        [Fact]
        public void Calendar_MarksTheDaysOfTheEmployeesAppointments()
        {
            // The first day of the current month, so that days 10, 15 and 20 fall within the
            // calendar the panel shows.
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Exec("DELETE FROM MY_CALENDAR WHERE MC_TITLE LIKE N'CBT%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                foreach (int day in new[] { 10, 20 })
                    CalendarTests.Add(client, month.Year, month.Month, day, "09", "CBT", "");
            // another employee's appointment, entered by him
            SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 60040, "11100000" } }, (user, login) => CalendarTests.Add(user, month.Year, month.Month, 15, "09", "CBT", ""));

            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("LeftPanelPage.aspx");
                string link = "./Studio/MyCalendar/CalendarList.aspx?year=" + month.Year + "&month=" + month.Month + "&day=";
                // The admin's own days are wrapped in the calendar-event font; the other
                // employee's day 15 gets a plain link that carries flag=left.
                Assert.Contains("<a href=" + link + "10 target=main><font class='calendar-event'>10</font></a>", html);
                Assert.Contains("<a href=" + link + "20 target=main><font class='calendar-event'>20</font></a>", html);
                Assert.Contains("<a href=" + link + "15&flag=left target=main>15</a>", html);   // another employee's day
                // the day's link opens that day's list in the main frame
                html = client.Get(link + "10");
                Assert.Contains(">CBT<", html);
            }
        }

        [Fact]
        public void WithoutViewRights_TheBlocksAreHidden()
        {
            // Clears the all-rights flag of group 1; the finally block restores it even when an
            // assertion fails.
            Exec("UPDATE USER_GROUP SET UG_ALL_RIGHT_FG = 0 WHERE UG_ID = 1");
            try
            {
                string html = Show();
                // The panel's heading is still rendered; only the blocks' controls are missing.
                Assert.Contains(">公告</div>", html);
                Assert.DoesNotContain("ShrinkStudioPanel1_ctl00_hf", html);
                Assert.DoesNotContain("ShrinkStudioPanel2_ctl00_hf", html);
                Assert.DoesNotContain("ShrinkStudioPanel6_ctl00_Calendar1", html);
            }
            finally
            {
                Exec("UPDATE USER_GROUP SET UG_ALL_RIGHT_FG = 1 WHERE UG_ID = 1");
            }
        }

        /// <summary>
        /// Returns, in page order, the text after each "&lt;div&gt;" that starts with the prefix,
        /// up to the first space or '&lt;'. For example, "&lt;div&gt;PTT6&lt;" yields "PTT6".
        /// </summary>
        private static string[] Titles(string html, string prefix)
        {
            MatchCollection ms = Regex.Matches(html, "<div>(" + prefix + "[^ <]*)");
            string[] titles = new string[ms.Count];
            for (int i = 0; i < ms.Count; i++) titles[i] = ms[i].Groups[1].Value;
            return titles;
        }
    }
}
