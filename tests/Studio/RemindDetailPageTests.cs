/*
 * Checks the 打开 links of the reminder list and where they lead. The test creates a uniquely named
 * customer, seeds reminders 9901–9904 for employee 1 with SQL and searches the list for their
 * text. It then follows a customer link and the complaint link, reads the target each page writes
 * into its script variable url, and loads the customer page that this target names.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>The reminder list: the 打开 link of a reminder of type 0, 5 or 6 (a customer's founding day,
    /// anniversary, contact cycle; RMD_KEY the customer) opens the customer through RemindMsgRedirector, one of type 1
    /// (service flow; RMD_KEY "number&amp;Type=2") the complaint through Responsepage, by the seeded SETREMID URLs.</summary>
    [Collection("site")]
    public class RemindDetailPageTests
    {
        private readonly SiteFixture site;

        public RemindDetailPageTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void OpenLinks_LeadToTheCustomerOrTheComplaint()
        {
            // The first 8 hex characters of a GUID make the name unique, so finding it on the
            // customer page proves it is this run's customer.
            string name = "RDP" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            string cust;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                cust = CustomerResource.CreateCustomerTests.NewCustomer(client, name, "0755-30");
            // The fixed reminder numbers are removed first so that the insert doesn't collide with
            // an earlier run.
            CareAndWakeTests.Exec("DELETE FROM SYS_REMIND WHERE RMD_NO IN (N'9901', N'9902', N'9903', N'9904')");
            // Types 0, 5 and 6 take the customer key as RMD_KEY. Type 1 takes "CMP9904&Type=2",
            // which the list copies into the link as ServerNO=CMP9904&Type=2. All four texts
            // contain "RDP" for the search.
            CareAndWakeTests.Exec(@"INSERT INTO SYS_REMIND (RMD_NO, RMD_TYPE, RMD_START_DT, RMD_TRUE_DT, RMD_EMP_ID, RMD_RECEIVED_FG, RMD_KEY, RMD_TEXT, RMD_CUSK_KEY) VALUES
 (N'9901', 0, GETDATE(), GETDATE(), N'1', 0, @c, N'RDP founding', @c), (N'9902', 5, GETDATE(), GETDATE(), N'1', 0, @c, N'RDP anniversary', @c),
 (N'9903', 6, GETDATE(), GETDATE(), N'1', 0, @c, N'RDP cycle', @c), (N'9904', 1, GETDATE(), GETDATE(), N'1', 0, N'CMP9904&Type=2', N'RDP complaint', @c)",
                new SqlParameter("@c", cust));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("Studio/CareAndWake/RemindMsgList.aspx");
                // 全部 selects all types and radlReceived 0 selects unread ones; the content filter
                // "RDP" matches the four seeded texts.
                string html = client.Post(new Dictionary<string, string> { { "ddlAlertType", "全部" }, { "radlReceived", "0" }, { "txtContent", "RDP" }, { "btnSearch", "" } });
                // No reminder in the result may fall back to the "no detail page" text.
                Assert.DoesNotContain("未指定详情页面", html);
                foreach (string no in new[] { "9901", "9902", "9903" })
                {
                    string link = "/Studio/CareAndWake/RemindMsgRedirector.aspx?URL=/CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey=" + cust + "&RMDNO=" + no;
                    Assert.Contains("href='" + link + "'", html);
                }
                Assert.Contains("href='/Studio/CareAndWake/Responsepage.aspx?ServerNO=CMP9904&Type=2&RMDNO=9904'", html);

                client.Get("Studio/CareAndWake/RemindMsgRedirector.aspx?URL=/CustomerResource/CustomerManage/CustomerInfoNew.aspx?CustKey=" + cust + "&RMDNO=9902");
                // The redirector doesn't redirect by itself; it puts its target into the script
                // variable url. The test follows that value with the leading slash trimmed, so it
                // resolves against the site base.
                string target = Regex.Match(client.Html, "var url = '([^']*)'").Groups[1].Value;
                Assert.Contains(name, client.Get(target.TrimStart('/')));      // the customer's page
                client.Get("Studio/CareAndWake/Responsepage.aspx?ServerNO=CMP9904&Type=2&RMDNO=9904");
                // Responsepage turns the complaint number into the complaint detail URL.
                Assert.Contains("var url = '/CustomerServiceCenter/Complain/ComplainDetail.aspx?CMPNO=CMP9904'", client.Html);
            }
        }
    }
}
