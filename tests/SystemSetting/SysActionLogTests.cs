/*
 * Checks the login log page while two sessions are open, then filters it by employee name through
 * postbacks on the same client.
 */
using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>SysActionLog: the login log (BUSINESS_LOG rows of class 0) searched by employee and date.</summary>
    [Collection("site")]
    public class SysActionLogTests
    {
        private readonly SiteFixture site;

        public SysActionLogTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void LoginsAreListedAndSearched()
        {
            // A second logged-in client, never used, adds another login; only the inner client
            // reads the page.
            using (WebFormsClient.LoggedIn(site.BaseUrl))
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/SysActionLog.aspx");
                Assert.Contains("<th scope=\"col\"><a href=\"javascript:__doPostBack(&#39;gvLogList&#39;,&#39;Sort$LOG_OPERATE_DT&#39;)\">登录时间</a></th>", client.Html);
                Assert.Contains("<td>admin</td>", client.Html);
                Assert.Contains("<td>127.0.0.1</td>", client.Html);
                Assert.Contains("linkPath=SystemSetting/DeleteLog.aspx&amp;op=2", client.Html);

                // A name matching no one empties the list; the partial name adm finds admin's row
                // again with both dates cleared, so the employee filter matches part of a name.
                client.Post(new Dictionary<string, string> { { "txtOperEmp", "nobody" }, { "btSearch", "" } });
                Assert.DoesNotContain("<td>127.0.0.1</td>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtOperEmp", "adm" }, { "txtStartDT", "" }, { "txtEndDT", "" }, { "btSearch", "" } });
                Assert.Contains("<td>127.0.0.1</td>", client.Html);
            }
        }
    }
}
