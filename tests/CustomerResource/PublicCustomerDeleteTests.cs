/*
 * Switches SYS_INFO 26 on, makes two public customers with the PublicCustomerTests helpers, lists
 * both through a saved query, ticks one and deletes it. It checks the grid and that the CUST row
 * is gone, and the finally block switches the setting off even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer of the public pool (CustPublicList) is chosen and deleted with the list's 删除 button, over HTTP.
    /// </summary>
    [Collection("site")]
    public class PublicCustomerDeleteTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PublicCustomerDeleteTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void PublicCustomer_IsDeletedFromThePool()
        {
            string name = "删" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Must be set before PublicCustomer runs, which changes the customer's status on his
            // card.
            db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = N'True' WHERE SYS_ID = 26");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    string gone = PublicCustomerTests.PublicCustomer(client, name + "甲");
                    PublicCustomerTests.PublicCustomer(client, name + "乙");
                    // The saved query filters on this run's name, so only these two customers are
                    // listed.
                    PublicCustomerTests.ListPool(client, name);
                    string grid = PublicCustomerTests.Grid(client.Html);
                    // Only 甲's box is ticked; 乙 must stay listed.
                    client.Post(new Dictionary<string, string> { { PublicCustomerTests.Box(grid, name + "甲"), "on" }, { "btnDelete", "删除" } });
                    grid = PublicCustomerTests.Grid(client.Html);
                    Assert.DoesNotContain(name + "甲", grid);
                    Assert.Contains(name + "乙", grid);
                    // The customer's CUST row itself is removed, not just his place in the list.
                    Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST WHERE CUST_KEY = '" + gone + "'")));
                }
            }
            finally
            {
                // The setting is written back as 'False', not as whatever it held before.
                db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = N'False' WHERE SYS_ID = 26");
            }
        }
    }
}
