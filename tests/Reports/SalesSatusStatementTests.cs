/*
 * Checks that the sales status statement lists one row per product of each order in force for a
 * fresh customer, filtered to today, owner admin and the customer's name.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The sales status statement (Reports/SalesSatusStatement.aspx) over the orders of DealDoneListTests.Orders.</summary>
    [Collection("site")]
    public class SalesSatusStatementTests
    {
        private readonly SiteFixture site;

        public SalesSatusStatementTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SalesSatusStatement_ListsTheProductsOfEachOrderInForce()
        {
            string name = "SS" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos = DealDoneListTests.Orders(client, "SSO-", NewOrderTests.OwnedCustomer(client, name));
                client.Get("Reports/SalesSatusStatement.aspx");
                string html = client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtEscOwner", "admin" }, { "txtCustName", name }, { "txtProdName", "" }, { "txtRemarks", "" }, { "btnSearch", "x" } });
                // The second order's prod2 row: quantity 2, an empty cell, then 100 and 200; [.0]*
                // accepts any trailing zeros.
                Assert.Matches("<td>" + name + "</td><td>admin</td><td>[^<]*</td><td>" + nos[1] + "</td><td>SSO-prod2</td><td>2[.0]*</td><td></td><td>100[.0]*</td><td>200[.0]*</td>", html);
                Assert.Contains("<td>SSO-prod1</td>", html);
                // prod3 must be absent, as in the other reports built on Orders.
                Assert.DoesNotContain("SSO-prod3", html);
            }
        }
    }
}
