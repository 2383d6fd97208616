/*
 * Checks that a customer's card lists only his latest activities. A customer is created, and four
 * activities are entered on ActivityInfo, each linked to him through RelateModuleID=1 and
 * RelateKey. RelateActivity's gvActivity grid must then show the later ones and leave out the
 * first.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The latest three activities of a customer on his card (RelateActivity), over HTTP.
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
                // The customer is created with the card helper, which also enters his main
                // contact.
                string key = CustomerCardTests.NewCustomer(client, name, "甲", "89000001");
                for (int i = 1; i <= 4; i++)   // entered on the activity form, opened from the customer
                {
                    client.Get("SalesBehavior/ActivityInfo.aspx?op=1&RelateModuleID=1&RelateKey=" + key);
                    // The four activities differ only in the number appended to the subject. Type,
                    // status and planned start are the same for all.
                    client.Post(new Dictionary<string, string> { { "txtActSubject", name + i }, { "drpActType", "1" }, { "drpActStatus", "0" }, { "txtActPlanStartDt", "2030-01-02 10:00" }, { "btnSave", "保存" } });
                }
                client.Get("CustomerResource/RelateActivity.aspx?custkey=" + key);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvActivity\".*?</table>", RegexOptions.Singleline).Value;
                // With three shown, activities 4 and 2 appear (3 lies between them).
                Assert.Contains(name + "4", grid);
                Assert.Contains(name + "2", grid);
                // The trailing '<' ties the match to the end of the subject cell, so only activity
                // 1's own subject can satisfy it.
                Assert.DoesNotContain(name + "1<", grid);
            }
        }
    }
}
