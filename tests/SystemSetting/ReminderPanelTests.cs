using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.Studio;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The reminder panel (SystemSetting/Usercontrols/AwareShow.ascx, the old left panel's, which no page
    /// hosts: it opens in CommonPage.aspx?Val=...): the logged-in employee's due, unread reminders counted
    /// by type, the types switched off left out. The reminders are those of CareAndWakeTests.
    /// </summary>
    [Collection("site")]
    public class ReminderPanelTests
    {
        private const string Panel = "CommonPage.aspx?Val=~/SystemSetting/Usercontrols/AwareShow.ascx";
        private readonly SiteFixture site;

        public ReminderPanelTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ThePanelCountsTheDueRemindersByType()
        {
            CareAndWakeTests.WriteReminders();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Panel);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"ctl02_gvAwareShow\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Matches("<td>0</td><td>客户生日</td><td>2</td>", grid);
                Assert.Matches("<td>3</td><td>客户投诉</td><td>1</td>", grid);   // the one read is not counted
                Assert.DoesNotContain("客户预约", grid);                          // type 4 is switched off

                // With every reminder read there is nothing to show.
                CareAndWakeTests.Exec("UPDATE SYS_REMIND SET RMD_RECEIVED_FG = 1 WHERE RMD_EMP_ID = N'1'");
                client.Get(Panel);
                Assert.DoesNotContain("<td>客户生日</td>", client.Html);
            }
        }
    }
}
