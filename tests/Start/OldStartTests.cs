using Lorrolio.CRMS.BLL.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.Start
{
    /// <summary>
    /// The older-generation start pages: Main sends the user to the flow page of his role, ClosePage exits him.
    /// </summary>
    [Collection("site")]
    public class OldStartTests
    {
        private readonly SiteFixture site;

        public OldStartTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Main_SendsTheMarketRoleToMarketFlow()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The seeded administrator has role 1 (市场部).
                client.Get("Main.aspx");
                Assert.EndsWith("/MarketFlow.aspx", client.Location.AbsolutePath);
                Assert.Contains("lbtnNewMarketGeneralize", client.Html);
            }
        }

        [Fact]
        public void ClosePage_MarksTheUserLoggedOutAndGoesToTheLogin()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("ClosePage.aspx");
                Assert.EndsWith("/LoginPage.aspx", client.Location.AbsolutePath);
                Assert.True(new OnlineManagerBA().IsForcedExit("admin"));
            }
        }
    }
}
