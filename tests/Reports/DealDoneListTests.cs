using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The deals done report (Reports/DealDoneList.aspx); the customer is entered on CreateCustomer, his orders on NewOrder.</summary>
    [Collection("site")]
    public class DealDoneListTests
    {
        private readonly SiteFixture site;

        public DealDoneListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Three orders of the customer by the administrator entered on NewOrder, 2 of product {prefix}P1/2/3 ({prefix}prod1/2/3)
        /// each, and given to <paramref name="made"/>; the first two (100 and 200) then confirmed (NewOrderTests.Confirm) and so in force
        /// today (AuditProcessInfo set meanwhile to let an order take effect on its confirmation), the third (400) not; their numbers.</summary>
        internal static string[] Orders(WebFormsClient client, string prefix, string custKey, Action<string[]> made = null)
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM SALES_ORDER_DETAIL WHERE SOD_PROD_NO LIKE N'" + prefix + "P%'");   // earlier runs' lines
            string[] nos = new string[3];
            foreach (int n in new[] { 1, 2, 3 })
            {
                string price = (50 * (n == 3 ? 4 : n)).ToString();
                NewOrderTests.SaveOrder(client, custKey, prefix + "商机" + n, new[] { prefix + "P" + n, prefix + "prod" + n, price, "2", price });
                nos[n - 1] = NewOrderTests.Value(client.Html, "txtOrderNO");
            }
            if (made != null) made(nos);
            NewOrderTests.InForceOnConfirmation(client, () =>
            {
                foreach (string no in new[] { nos[0], nos[1] })
                    Assert.Contains("window.returnValue = true;", NewOrderTests.Confirm(client, no));
            });
            return nos;
        }

        [Fact]
        public void DealDoneList_SumsTheOrdersInForceByCustomerAndSalesman()
        {
            string name = "DD" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Orders(client, "DDO-", NewOrderTests.OwnedCustomer(client, name));
                client.Get("Reports/DealDoneList.aspx");
                string html = client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtEscOwner", "admin" }, { "btnSearch", "x" } });
                Assert.Matches("<td>" + name + "</td><td>admin</td><td>2</td><td>300[.0]*</td>", html);

                client.Get("Reports/DealDoneList.aspx");
                Assert.DoesNotContain(name, client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtEscOwner", "nobody" }, { "btnSearch", "x" } }));
            }
        }
    }
}
