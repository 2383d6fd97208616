using System.Collections.Generic;
using Lorrolio.CRMS.BLL.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.Start
{
    /// <summary>
    /// 022's start pages: Main sends the user to the flow page of his role, ClosePage exits him.
    /// </summary>
    [Collection("site")]
    public class OldStartTests
    {
        private readonly SiteFixture site;

        public OldStartTests(SiteFixture site)
        {
            this.site = site;
        }

        private WebFormsClient LogIn()
        {
            WebFormsClient client = new WebFormsClient(site.BaseUrl);
            client.Get("LoginPage.aspx");
            client.Post(new Dictionary<string, string> { { "txtUser", "admin" }, { "txtPassword", "admin" }, { "btnLogin", "login" } });
            return client;
        }

        [Fact]
        public void Main_SendsTheMarketRoleToMarketFlow()
        {
            using (WebFormsClient client = LogIn())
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
            using (WebFormsClient client = LogIn())
            {
                client.Get("ClosePage.aspx");
                Assert.EndsWith("/LoginPage.aspx", client.Location.AbsolutePath);
                Assert.True(new OnlineManagerBA().IsForcedExit("admin"));
            }
        }
    }
}
