/*
 * Checks that the customer trends report counts new customers per period. It reads the current
 * month's and year's counts, enters two customers through CreateCustomerTests.NewCustomer, and
 * then expects each count to be exactly 2 higher. NewCustomers reloads the report for every
 * reading.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The customer trends report (Reports/CustTrends.aspx): new customers entered on CreateCustomer counted per month and year.</summary>
    [Collection("site")]
    public class CustTrendsTests
    {
        private readonly SiteFixture site;

        public CustTrendsTests(SiteFixture site)
        {
            this.site = site;
        }

        // The new customers of the period (the report's row: period, new, deal done, closed); 0 when it has no row.
        private static int NewCustomers(WebFormsClient client, string interval, string period)
        {
            client.Get("Reports/CustTrends.aspx");
            string html = client.Post(new Dictionary<string, string> { { "drpTimeInteval", interval }, { "btnSearch", "x" } });
            // The count is taken from the second cell of the row whose first cell is the period.
            // If there is no such row the count is 0, so a period with no customers still gives a
            // baseline.
            Match row = Regex.Match(html, "<tr><td>" + period + "</td><td>(\\d+)</td>");
            return row.Success ? int.Parse(row.Groups[1].Value) : 0;
        }

        [Fact]
        public void CustTrends_CountsTheNewCustomersOfEachPeriod()
        {
            string month = DateTime.Now.ToString("yyyy-MM"), year = DateTime.Now.ToString("yyyy");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Interval "1" is read with the yyyy-MM period and "3" with the yyyy period; both
                // baselines are taken before the new customers exist.
                int byMonth = NewCustomers(client, "1", month), byYear = NewCustomers(client, "3", year);
                string name = "CT" + Guid.NewGuid().ToString("N").Substring(0, 6);
                CreateCustomerTests.NewCustomer(client, name + "甲", "0755-31");
                CreateCustomerTests.NewCustomer(client, name + "乙", "0755-32");

                Assert.Equal(byMonth + 2, NewCustomers(client, "1", month));
                Assert.Equal(byYear + 2, NewCustomers(client, "3", year));
            }
        }
    }
}
