/*
 * Walks the reminder list, its detail page and its redirector as employee 1 over the reminders
 * that CareAndWakeTests.WriteReminders writes. Texts pulls the visible reminder texts out of the
 * list's grid, and most checks compare those texts after sorting. Some steps depend on order: the
 * detail page marks a reminder read on its first visit, so the second visit and the later unread
 * list show the change. Rights are switched off only inside try/finally.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common.Resources;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// The reminder list (Studio/CareAndWake/RemindMsgList.aspx): search the logged-in employee's
    /// reminders by type, read flag and content, open one (SysRemindDetail.aspx, which marks it read)
    /// or go to its record (RemindMsgRedirector.aspx). The reminders are those of CareAndWakeTests.
    /// </summary>
    [Collection("site")]
    public class RemindMsgListTests
    {
        private readonly SiteFixture site;

        public RemindMsgListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Collects the link text of each grid row's lkRemind anchor in page order; cut texts keep
        /// their trailing "...".
        /// </summary>
        private static string[] Texts(string html)
        {
            return Regex.Matches(html, "id=\"grList_ctl\\d+_lkRemind\"[^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void RemindMsgList_SearchesTheEmployeesReminders_AndTheDetailMarksOneRead()
        {
            // Resets the CareAndWakeTests reminders, so the counts below don't depend on earlier
            // tests.
            CareAndWakeTests.WriteReminders();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Points every reminder of employee 1 at a new customer "Ann Lee", whose name the
                // detail page later shows.
                CareAndWakeTests.Exec("UPDATE SYS_REMIND SET RMD_CUSK_KEY = @k WHERE RMD_EMP_ID = N'1'",
                    new SqlParameter("@k", CustomerResource.CreateCustomerTests.NewCustomer(client, "Ann Lee", "0755-31")));
                // The frame's left panel links each type of unread reminder to the list of that type.
                client.Get("LeftPanelPage.aspx");
                Assert.Contains("'Studio/CareAndWake/RemindMsgList.aspx?&rmdType=0'", client.Html);
                client.Get("Studio/CareAndWake/RemindMsgList.aspx?&rmdType=0");
                // Sorted because only the set of type-0 reminders matters here, not the grid
                // order.
                Assert.Equal(new[] { "Birthday of Ann", "Birthday of Bob" }, Texts(client.Html).OrderBy(t => t).ToArray());

                // Unread, all types switched on, of this employee.
                client.Get("Studio/CareAndWake/RemindMsgList.aspx");
                // "Complaint about deli..." is the first 20 characters of the text plus "...". The
                // read complaint is absent because the default list shows only unread reminders.
                Assert.Equal(new[] { "Birthday of Ann", "Birthday of Bob", "Complaint about deli..." }, Texts(client.Html).OrderBy(t => t).ToArray());
                Assert.Contains("ViewInfo(&#39;SysRemindDetail.aspx?RMDNO=1&#39;)", client.Html);   // texts cut at 20 characters
                Assert.Contains("href='/Studio/CareAndWake/RemindMsgRedirector.aspx?URL=/CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey=1&RMDNO=1'", client.Html);

                // Complaints, read or not; then by content.
                client.Post(new Dictionary<string, string> { { "ddlAlertType", "3" }, { "radlReceived", "" }, { "btnSearch", "" } });
                Assert.Equal(new[] { "Complaint about deli...", "Complaint already re..." }, Texts(client.Html).OrderBy(t => t).ToArray());
                // All types, unread only, filtered by content: only Bob's birthday contains "Bob".
                client.Post(new Dictionary<string, string> { { "ddlAlertType", "全部" }, { "radlReceived", "0" }, { "txtContent", "Bob" }, { "btnSearch", "" } });
                Assert.Equal(new[] { "Birthday of Bob" }, Texts(client.Html));

                // The detail shows the reminder and marks it read, so the unread list drops it.
                client.Get("Studio/CareAndWake/SysRemindDetail.aspx?RMDNO=2");
                Assert.Contains("<span id=\"lblType\">客户生日</span>", client.Html);
                Assert.Contains("<span id=\"lblReaded\">未读</span>", client.Html);
                Assert.Contains("<span id=\"lblCustomerName\">Ann Lee</span>", client.Html);
                Assert.Contains("<span id=\"lblContent\">Birthday of Bob</span>", client.Html);
                client.Get("Studio/CareAndWake/SysRemindDetail.aspx?RMDNO=2");
                Assert.Contains("<span id=\"lblReaded\">已读</span>", client.Html);
                // The uppercase RMDTYPE parameter also filters to type 0, and reminder 2 is gone
                // now that it is read.
                client.Get("Studio/CareAndWake/RemindMsgList.aspx?RMDTYPE=0");
                Assert.Equal(new[] { "Birthday of Ann" }, Texts(client.Html));

                // The redirector sends the browser to the reminder's record.
                client.Get("Studio/CareAndWake/RemindMsgRedirector.aspx?URL=/CustomerResource/CustomerInfo.aspx&RMDNO=1");
                Assert.Contains("var url = '/CustomerResource/CustomerInfo.aspx';", client.Html);
            }
        }

        [Fact]
        public void RemindMsgList_PagesByTen()
        {
            CareAndWakeTests.WriteReminders();
            // Leaves employee 1 with exactly the twelve reminders inserted below: numbers 101–112
            // used as number, key and text, due on the next 12 days.
            CareAndWakeTests.Exec("DELETE FROM SYS_REMIND WHERE RMD_EMP_ID = N'1'");
            for (int i = 1; i <= 12; i++)
                CareAndWakeTests.Exec("INSERT INTO SYS_REMIND (RMD_NO, RMD_TYPE, RMD_START_DT, RMD_TRUE_DT, RMD_EMP_ID, RMD_RECEIVED_FG, RMD_KEY, RMD_TEXT) VALUES (@n, 0, GETDATE(), @d, N'1', 0, @n, @n)",
                    new SqlParameter("@n", (100 + i).ToString()), new SqlParameter("@d", System.DateTime.Today.AddDays(i)));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("Studio/CareAndWake/RemindMsgList.aspx");
                // The first page holds 10 of the 12.
                Assert.Equal(10, Texts(client.Html).Length);
                // Raises the pager's postback with argument 2. Sorted by due date newest first,
                // 112–103 fill page 1, which leaves 102 and 101 for page 2.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "pagerItem" }, { "__EVENTARGUMENT", "2" } });
                Assert.Equal(new[] { "102", "101" }, Texts(client.Html));   // latest first
            }
        }

        [Fact]
        public void RemindMsgList_WithoutViewRight_IsRefused()
        {
            // Clears the all-rights flag of group 1; the finally block always sets it back.
            CareAndWakeTests.Exec("UPDATE USER_GROUP SET UG_ALL_RIGHT_FG = 0 WHERE UG_ID = 1");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("Studio/CareAndWake/RemindMsgList.aspx");
                    // The page shows the no-right text of language 2052 in place of the grid.
                    Assert.Contains(Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage("COMMON_Not_Right_Opertation", 2052), client.Html);
                    Assert.DoesNotContain("grList", client.Html);
                }
            }
            finally
            {
                CareAndWakeTests.Exec("UPDATE USER_GROUP SET UG_ALL_RIGHT_FG = 1 WHERE UG_ID = 1");
            }
        }

        [Fact]
        public void SysRemindDetail_WithoutOrWithAnUnknownNumber_SaysSo()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Without RMDNO, the response starts with the 参数有误! text; an unknown number
                // produces a script alert with the SYSREMIND_NOT_FOUND resource.
                client.Get("Studio/CareAndWake/SysRemindDetail.aspx");
                Assert.StartsWith("参数有误!", client.Html);
                client.Get("Studio/CareAndWake/SysRemindDetail.aspx?RMDNO=999999");
                Assert.Contains("alert('" + ResourceManager.Resource.GetString("SYSREMIND_NOT_FOUND") + "')", client.Html);
            }
        }
    }
}
