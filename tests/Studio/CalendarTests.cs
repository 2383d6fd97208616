/*
 * Drives the calendar pages over HTTP, both as the logged-in administrator and as users built by
 * GroupRightsTests.AsUserWith. Add enters each appointment through the add dialog, and Titles and
 * Key read the entries back from the list's detail links, so every check goes through the pages
 * rather than the table. The tests share the days of 2031, and the first test clears that year
 * before it starts. They check that a day's list holds only the caller's own entries, that a span
 * search, an edit and a delete take effect, and that missing rights or another employee's entry is
 * refused.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Resources;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// The calendar (Studio/MyCalendar/): the day's list of the logged-in employee (admin is
    /// employee 1), reached from the calendar block, with its add, edit and detail dialogs.
    /// </summary>
    [Collection("site")]
    public class CalendarTests
    {
        private readonly SiteFixture site;

        public CalendarTests(SiteFixture site)
        {
            this.site = site;
        }

        internal static void Exec(string sql, params SqlParameter[] ps)
        {
            SqlHelper.GetInstance().ExecuteNonqueryWithParam(sql, ps);
        }

        /// <summary>Enters an appointment through the add dialog the list's add button opens.</summary>
        internal static void Add(WebFormsClient client, int year, int month, int day, string hour, string title, string content)
        {
            // The dialog takes the list's day from the query string.
            client.Get("Studio/MyCalendar/AddCalendar.aspx?year=" + year + "&month=" + month + "&day=" + day);
            // The date is written unpadded, so March 14 appears as 2031-3-14.
            Assert.Contains("value=\"" + year + "-" + month + "-" + day + "\"", client.Html);   // the day comes in
            // The minute is always 30, so only the hour tells the entries apart.
            client.Post(new Dictionary<string, string> { { "ddlHour", hour }, { "ddlMinite", "30" }, { "txtTheme", title }, { "txtContent", content }, { "btnSave", "保存" } });
            // The continue-confirm script in the response is the sign that the save went through.
            Assert.Contains("AddContinueConfirm2(", client.Html);
        }

        private static string[] Titles(string html)
        {
            // The order of the page is not relied on, so callers sort the titles before comparing
            // them.
            return Regex.Matches(html, "href='MyCalendarDetail.aspx\\?id=\\d+' target=\"_blank\">([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static string Key(string html, string title)
        {
            // This returns an empty string when no link carries the title.
            return Regex.Match(html, "MyCalendarDetail.aspx\\?id=(\\d+)' target=\"_blank\">" + title + "<").Groups[1].Value;
        }

        [Fact]
        public void Calendar_EntersListsEditsAndDeletesTheDaysAppointments()
        {
            // Clearing 2031 first leaves the day lists holding only what this run entered.
            Exec("DELETE FROM MY_CALENDAR WHERE YEAR(MC_DT) = 2031");
            // A second user with a rights string for function 60040 puts an entry on the same day,
            // which the admin's list must leave out.
            SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 60040, "11100000" } }, (user, login) => Add(user, 2031, 3, 14, "10", "Of another employee", ""));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Add(client, 2031, 3, 14, "09", "Visit Acme", "Bring the price list");
                Add(client, 2031, 3, 14, "14", "Call Bolt", "About the order");
                // This entry is on another day: the day list skips it, but the span search must
                // find it.
                Add(client, 2031, 3, 20, "08", "Fair", "");

                // The day's list, from the calendar block's link: the employee's own, of that day.
                client.Get("Studio/MyCalendar/CalendarList.aspx?year=2031&month=3&day=14");
                // Only two titles appear, because the other employee's entry and the one on the
                // 20th are left out.
                Assert.Equal(new[] { "Call Bolt", "Visit Acme" }, Titles(client.Html).OrderBy(t => t).ToArray());
                // The link comes HTML-encoded, with its quotes written as &#39; and its ampersands
                // as &amp;.
                Assert.Contains("OpenerSubFeature(&#39;/Studio/MyCalendar/AddCalendar.aspx?year=2031&amp;month=3&amp;day=14&#39;", client.Html);
                string acme = Key(client.Html, "Visit Acme");
                Assert.Contains("OpenerSubFeature(&#39;EditCalendar.aspx?id=" + acme + "&#39;", client.Html);

                // A search over a span of days.
                client.Post(new Dictionary<string, string> { { "txtStartDate", "2031-3-14" }, { "txtEndDate", "2031-3-20" }, { "btnSearch", "查询" } });
                // The span is inclusive, so the entry of the 20th now appears.
                Assert.Equal(new[] { "Call Bolt", "Fair", "Visit Acme" }, Titles(client.Html).OrderBy(t => t).ToArray());

                // The edit dialog shows the entry and saves the change; the detail shows it.
                client.Get("Studio/MyCalendar/EditCalendar.aspx?id=" + acme);
                Assert.Contains("value=\"Visit Acme\"", client.Html);
                // The hour entered by Add is preselected in the dialog.
                Assert.Contains("<option selected=\"selected\" value=\"09\">09</option>", client.Html);
                // The content is not posted, and the detail page later shows that the original
                // content was kept.
                client.Post(new Dictionary<string, string> { { "ddlHour", "10" }, { "ddlMinite", "15" }, { "txtTheme", "Visit Acme again" }, { "btnSave", "保存" } });
                // The success message is the resource format filled in with the page's name.
                Assert.Contains(string.Format(ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "日程备忘录"), client.Html);
                client.Get("Studio/MyCalendar/MyCalendarDetail.aspx?id=" + acme);
                Assert.Contains(">Visit Acme again</span>", client.Html);
                Assert.Contains(">Bring the price list</span>", client.Html);
                // The new time 10:15 comes from the hour and minute just posted.
                Assert.Matches("id=\"lblCalendarDate\">[^<]*10:15", client.Html);

                // Delete the first of the day's entries chosen.
                client.Get("Studio/MyCalendar/CalendarList.aspx?year=2031&month=3&day=14");
                // The checkbox named ctl02 selects the grid's first data row.
                client.Post(new Dictionary<string, string> { { "gvCalendar$ctl02$chkSelect", "on" }, { "btnDel", "删除" } });
                // One entry is left both in the postback and on a fresh request, so the delete was
                // stored.
                Assert.Single(Titles(client.Html));
                client.Get("Studio/MyCalendar/CalendarList.aspx?year=2031&month=3&day=14");
                Assert.Single(Titles(client.Html));
            }
        }

        [Fact]
        public void WithoutTheUpdateRight_TheEditIsRefusedWithTheCodesMessage()
        {
            // A user of a group given on UserGroupList only the calendar's (RCBW) Review, which lets him list and enter.
            Dictionary<int, string> reviewOnly = new Dictionary<int, string> { { (int)Function.RCBW, "01000000" } };
            Lorrolio.CRMS.Tests.SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, reviewOnly, (client, login) =>
            {
                Add(client, 2031, 4, 2, "09", "Rights check", "");
                client.Get("Studio/MyCalendar/CalendarList.aspx?year=2031&month=4&day=2");
                string key = Key(client.Html, "Rights check");
                // The disabled image stands in for the edit link.
                Assert.Contains("src=\"../../Images/disedit.png\"", client.Html);   // no edit
                Assert.Contains("disabled", Regex.Match(client.Html, "<input[^>]*name=\"btnDel\"[^>]*>").Value);   // no delete
                client.Get("Studio/MyCalendar/EditCalendar.aspx?id=" + key);
                // Opening the edit page directly is refused, and the entry's data never reaches
                // the page.
                Assert.Contains("alert('" + ResourceManager.Resource.GetString("SYSTEM_PERMISSION_HAVENOT") + "')", client.Html);
                Assert.DoesNotContain("value=\"Rights check\"", client.Html);
            });
        }

        [Fact]
        public void TheDetailOfAnotherEmployeesEntry_IsRefusedWithTheCodesMessage()
        {
            // The key is captured inside the other user's session, so that the admin can use it
            // afterwards.
            string key = null;
            SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 60040, "11100000" } }, (user, login) =>
            {
                Add(user, 2031, 5, 6, "09", "Own note", "Kept to himself");
                user.Get("Studio/MyCalendar/CalendarList.aspx?year=2031&month=5&day=6");
                key = Key(user.Html, "Own note");
            });
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The admin has the full rights, yet the entry belongs to another employee, so the
                // detail is refused.
                client.Get("Studio/MyCalendar/MyCalendarDetail.aspx?id=" + key);
                Assert.Contains("alert('" + ResourceManager.Resource.GetString("SYSTEM_PERMISSION_HAVENOT") + "')", client.Html);
                Assert.DoesNotContain("Kept to himself", client.Html);
            }
        }
    }
}
