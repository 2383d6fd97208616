using System;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// Further phones of a customer (ContactTelList with the ContactTelInfo form it opens): entered,
    /// changed, deleted; an empty number refused.
    /// </summary>
    [Collection("site")]
    public class CustomerPhoneListTests
    {
        private readonly SiteFixture site;

        public CustomerPhoneListTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void CustomerPhones_AreEnteredChangedAndDeleted()
        {
            string name = "话" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-78");
                ContactPhonesTests.EnterChangeDelete(client, "CustomerResource/ContactTelInfo.aspx?custkey=" + cust + "&",
                    "CustomerResource/ContactTelList.aspx?custkey=" + cust, "7707");
            }
        }
    }
}
