/*
 * Exercises the related-activity list page through a logged-in web client. It makes a customer
 * with two opportunities and three activities, two on the first opportunity and one on the second.
 * It then checks that the opportunity view (RelateModuleID=2) shows only its own two, and deletes
 * one through its row checkbox, checking both the page and the ACTIVITY table. Last, it checks
 * that the customer view (RelateModuleID=1) still lists the two remaining activities from both
 * opportunities.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>The activities of a record (RelateActivityList, opened from an opportunity, a quotation, an order, a customer ...):
    /// those of the record listed, one deleted, over HTTP.</summary>
    [Collection("site")]
    public class RelateActivityListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RelateActivityListTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ActivitiesOfAnOpportunityAndOfACustomer_AreListed_OneDeleted()
        {
            // "R" plus nine hex digits of a fresh GUID, so every title this run makes is unique
            // and the lookups by title find only its rows.
            string key = "R" + Guid.NewGuid().ToString("N").Substring(0, 9);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Activities entered on ActivityInfo from two opportunities of one customer.
                string cust = NewOrderTests.OwnedCustomer(client, key);
                string o = OpportunityTests.NewOpportunity(client, cust, key + "O", "100", "0"), p = OpportunityTests.NewOpportunity(client, cust, key + "P", "100", "0");
                // Each pair is a title suffix and an opportunity: "1" and "2" go on o, "3" on p.
                foreach (string[] a in new[] { new[] { "1", o }, new[] { "2", o }, new[] { "3", p } })
                    ActivityInfoTests.NewActivity(client, a[1], key + a[0], new Dictionary<string, string>(), "2");
                // Maps a suffix to the ACT_KEY of the activity titled key plus that suffix, e.g.
                // "3" gives the key of the activity on p.
                Func<string, string> act = n => ActivityInfoTests.Activity(key + n)["ACT_KEY"].ToString();
                string first = act("1"), second = act("2"), third = act("3");
                client.Get("SalesBehavior/RelateActivityList.aspx?RelateModuleID=2&RelateKey=" + o);
                Assert.Contains(">" + first + "</a>", client.Html);
                Assert.Contains(">" + second + "</a>", client.Html);
                // The third belongs to p, so o's list must not show it at all.
                Assert.DoesNotContain(third, client.Html);

                // Finds the chkSelect checkbox whose row reaches the link text first without
                // crossing a </tr>. Singleline lets the dot span line breaks in the row markup.
                // Group 1 is the full control name to post back.
                string box = Regex.Match(client.Html, "name=\"([^\"]*chkSelect)\"(?:(?!</tr>).)*>" + first + "<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">" + first + "</a>", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM ACTIVITY WHERE ACT_KEY = N'" + first + "'")));

                // The customer view gathers activities across its opportunities, so both the
                // second and the third show here.
                client.Get("SalesBehavior/RelateActivityList.aspx?RelateModuleID=1&RelateKey=" + cust);
                Assert.Contains(">" + second + "</a>", client.Html);
                Assert.Contains(">" + third + "</a>", client.Html);
            }
        }
    }
}
