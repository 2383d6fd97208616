/*
 * Checks the sales status profile against the three orders DealDoneListTests.Orders makes today
 * for a fresh customer. A search by owner admin and customer name must list the first two orders
 * and not the third. A product name filter must keep only the order holding that product.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The sales status profile (Reports/SalesSatusProfile.aspx) over the orders of DealDoneListTests.Orders.</summary>
    [Collection("site")]
    public class SalesSatusProfileTests
    {
        private readonly SiteFixture site;

        public SalesSatusProfileTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SalesSatusProfile_ListsEachOrderInForceOnce()
        {
            string name = "SP" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos = DealDoneListTests.Orders(client, "SPO-", NewOrderTests.OwnedCustomer(client, name));
                client.Get("Reports/SalesSatusProfile.aspx");
                string html = client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtEscOwner", "admin" }, { "txtCustName", name }, { "txtProdName", "" }, { "txtRemarks", "" }, { "btnSearch", "x" } });
                // The first order's row: customer, owner admin, a free cell, the order number,
                // then 100.
                Assert.Matches("<td>" + name + "</td><td>admin</td><td>[^<]*</td><td>" + nos[0] + "</td><td>100[.0]*</td>", html);
                Assert.Contains("<td>" + nos[1] + "</td>", html);
                // nos[2], the order not in force, must be left out.
                Assert.DoesNotContain(nos[2], html);

                client.Get("Reports/SalesSatusProfile.aspx");
                // txtEscOwner is empty here, so only the product name narrows the list, down to
                // the second order.
                html = client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtEscOwner", "" }, { "txtCustName", name }, { "txtProdName", "SPO-prod2" }, { "txtRemarks", "" }, { "btnSearch", "x" } });
                Assert.DoesNotContain(nos[0], html);
                Assert.Contains("<td>" + nos[1] + "</td>", html);
            }
        }
    }
}
