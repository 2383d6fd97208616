using System;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// 070: the latest three activities of a customer on his card (RelateActivity), over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerActivitiesTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerActivitiesTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void LatestActivities_AreShownOnTheCard()
        {
            string name = "动" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerCardTests.NewCustomer(client, name, "甲", "89000001");
                // activities as the activity form (SalesBehavior/ActivityInfo, not in the build) leaves them
                for (int i = 1; i <= 4; i++)
                {
                    db.ExecuteNonqueryWithParam("INSERT INTO ACTIVITY (ACT_KEY, ACT_SUBJECT, ACT_CUS_KEY, ACT_CREATE_DT) VALUES (N'" + name + i + "', N'主题" + i + "', N'" + key
                        + "', DATEADD(minute, " + i + ", GETDATE()))");
                }
                client.Get("CustomerResource/RelateActivity.aspx?custkey=" + key);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvActivity\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(name + "4", grid);
                Assert.Contains(name + "2", grid);
                Assert.DoesNotContain(name + "1<", grid);
            }
        }
    }
}
