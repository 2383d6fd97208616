using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The users logged in (SystemSetting/LoginedUsers), over HTTP. The unregistered install admits
    /// one user at a time, so the list holds the administrator, whom the screen does not let force himself out.
    /// </summary>
    [Collection("site")]
    public class LoginedUsersTests
    {
        private readonly SiteFixture site;

        public LoginedUsersTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void List_ShowsTheLoggedInUserWithoutHisOwnBox()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/LoginedUsers.aspx");
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvLoginedUserList\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Matches("<span id=\"gvLoginedUserList_ctl\\d+_lblKey\">admin</span>", grid);
                Assert.Matches("<input[^>]*chkSelect\"[^>]*disabled=\"disabled\"|disabled=\"disabled\"[^>]*chkSelect", grid);
                Assert.Contains("真的要进行该操作吗", client.Html);
            }
        }
    }
}
