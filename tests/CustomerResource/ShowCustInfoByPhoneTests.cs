/*
 * Creates three customers through the site, two sharing one phone number and one with its own,
 * then checks the calling-number page. The shared number lists exactly those two in the customer
 * grid. The single number redirects straight to that customer's card in view mode. The random tag
 * in the names and numbers keeps runs apart on a shared database.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The customers of a calling number (ShowCustInfoByPhone): all customers with the number listed; a number of one
    /// customer opens his card at once, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ShowCustInfoByPhoneTests
    {
        private readonly SiteFixture site;

        public ShowCustInfoByPhoneTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ACallingNumber_ListsItsCustomers_OrOpensTheOnlyOne()
        {
            // The eight hex characters after the prefix make each run's names unique. Characters 1
            // to 6 of the name become the phone suffix, so both numbers are fresh as well.
            string name = "电" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string shared = "0755-" + name.Substring(1, 6), own = "0756-" + name.Substring(1, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, name + "甲", shared);
                CreateCustomerTests.NewCustomer(client, name + "乙", shared);
                string single = CreateCustomerTests.NewCustomer(client, name + "丙", own);

                client.Get("CustomerResource/ShowCustInfoByPhone.aspx?CallNum=" + shared + "&CallTime=10:00");
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCustList\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(name + "甲", grid);
                Assert.Contains(name + "乙", grid);
                Assert.DoesNotContain(name + "丙", grid);

                client.Get("CustomerResource/ShowCustInfoByPhone.aspx?CallNum=" + own);
                Assert.EndsWith("/CustomerResource/EditCustInfo.aspx", client.Location.AbsolutePath);
                Assert.Equal("?op=view&custkey=" + single, client.Location.Query);
            }
        }
    }
}
