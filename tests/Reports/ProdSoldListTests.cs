/*
 * Checks the products sold report against the orders that DealDoneListTests.Orders builds for a
 * fresh customer. A search by product name lists the products of the orders in force, and a search
 * by product number narrows the rows to one product.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The products sold report (Reports/ProdSoldList.aspx) over the orders of DealDoneListTests.Orders.</summary>
    [Collection("site")]
    public class ProdSoldListTests
    {
        private readonly SiteFixture site;

        public ProdSoldListTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ProdSoldList_ListsTheProductsOfTheOrdersInForce()
        {
            string name = "PS" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos = DealDoneListTests.Orders(client, "PSO-", NewOrderTests.OwnedCustomer(client, name));
                client.Get("Reports/ProdSoldList.aspx");
                // The date range is today, when the orders were made, and PSO-prod matches every
                // product name of this run. The first row checked is P1 on the first order, with
                // quantity 2 and amount 100.
                string html = client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtProdNo", "" }, { "txtProdName", "PSO-prod" }, { "btnSearch", "x" } });
                Assert.Matches("<td>PSO-P1</td><td>PSO-prod1</td><td>[^<]*</td><td>" + nos[0] + "</td><td>" + name + "</td><td>2[.0]*</td><td>100[.0]*</td>", html);
                Assert.Contains("<td>PSO-P2</td>", html);
                Assert.DoesNotContain("PSO-P3", html);   // its order is not in force

                client.Get("Reports/ProdSoldList.aspx");
                // Searching by the number PSO-P2 alone must drop P1 and still list product 2.
                html = client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtProdNo", "PSO-P2" }, { "txtProdName", "" }, { "btnSearch", "x" } });
                Assert.DoesNotContain("PSO-P1", html);
                Assert.Contains("PSO-prod2", html);
            }
        }
    }
}
