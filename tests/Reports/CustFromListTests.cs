/*
 * Reads the value distribution's count for today, adds two customers, and expects that count to
 * rise by exactly two. A range with no customers must show the empty label instead of the report.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The customer value distribution (Reports/CustFromList.aspx) of customers entered on CreateCustomer.</summary>
    [Collection("site")]
    public class CustFromListTests
    {
        private readonly SiteFixture site;

        public CustFromListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(WebFormsClient client, string start, string end)
        {
            client.Get("Reports/CustFromList.aspx");
            // ddlReportDR is posted as 1 for every search.
            return client.Post(new Dictionary<string, string> { { "ddlReportDR", "1" }, { "txtStartDT", start }, { "txtEndDT", end }, { "btnSearch", "x" } });
        }

        [Fact]
        public void CustFromList_CountsTheCustomersCreatedInTheRangeByValue()
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The count sits in a row with an empty first cell. When no such row exists, it is
                // taken as 0.
                Match before = Regex.Match(Search(client, today, today), "<tr><td></td><td>(\\d+)</td></tr>");
                int count = before.Success ? int.Parse(before.Groups[1].Value) : 0;
                string name = "CF" + Guid.NewGuid().ToString("N").Substring(0, 6);
                CreateCustomerTests.NewCustomer(client, name + "甲", "0755-41");
                CreateCustomerTests.NewCustomer(client, name + "乙", "0755-42");

                // For example, a count of 5 before must read 7 after the two new customers.
                Assert.Contains("<tr><td></td><td>" + (count + 2) + "</td></tr>", Search(client, today, today));
                // None created in the range: the code's empty label instead of the report.
                string empty = Search(client, "2001-01-01", "2001-01-31");
                Assert.Contains("id=\"lblEmpty\"", empty);
                Assert.DoesNotContain("data-source=", empty);
            }
        }
    }
}
