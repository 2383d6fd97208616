/*
 * Checks that the products sold statistic sums each product over the orders
 * DealDoneListTests.Orders puts in force today. The txtProdNo value PTO- matches only this run's
 * products.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The products sold statistic (Reports/ProdSoldStatistic.aspx) over the orders of DealDoneListTests.Orders.</summary>
    [Collection("site")]
    public class ProdSoldStatisticTests
    {
        private readonly SiteFixture site;

        public ProdSoldStatisticTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ProdSoldStatistic_SumsEachProductOfTheOrdersInForce()
        {
            string name = "PT" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos = DealDoneListTests.Orders(client, "PTO-", NewOrderTests.OwnedCustomer(client, name));
                client.Get("Reports/ProdSoldStatistic.aspx");
                // The expected rows are adjacent: P2 with quantity 2 and sum 200, then P1 with
                // quantity 2 and sum 100.
                string html = client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtProdNo", "PTO-" }, { "txtProdName", "" }, { "ddlType", "" }, { "btnSearch", "x" } });
                // The larger sum first; the order not in force left out.
                Assert.Matches("<td>PTO-P2</td><td>PTO-prod2</td><td>2[.0]*</td><td>200[.0]*</td></tr><tr><td>PTO-P1</td><td>PTO-prod1</td><td>2[.0]*</td><td>100[.0]*</td>", html);
                // P3 must not appear at all, not even as a zero row.
                Assert.DoesNotContain("PTO-P3", html);
            }
        }
    }
}
