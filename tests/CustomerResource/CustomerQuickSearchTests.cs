/*
 * Creates two customers that share a fresh name stem but have different contacts and phones, then
 * runs the quick search through one logged-in client. After each query it keeps only the result
 * grid, so the echoed search boxes elsewhere on the page cannot satisfy the assertions.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The customer search (CustSearchList): customers found by name, by phone and by contact, and a search without a
    /// condition refused with the code's message, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerQuickSearchTests
    {
        private readonly SiteFixture site;

        public CustomerQuickSearchTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(WebFormsClient client, string name, string phone, string contact)
        {
            // All three fields are posted every time, so each call clears the conditions of the
            // previous one. The post goes back to the page last loaded, so the search page must be
            // fetched first.
            client.Post(new Dictionary<string, string> { { "txtCustName", name }, { "txtContactNum", phone }, { "txtConactMan", contact }, { "btnSearch", "查询" } });
            return Regex.Match(client.Html, "<table[^>]*id=\"gvCustList\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Customers_AreFoundByNamePhoneAndContact()
        {
            // The GUID fragment keeps customers from earlier runs out of the results. For example,
            // a time of 14:03:27.45 gives the phone stem "8714032745", and the suffixes 1 and 2
            // make the two customers' numbers differ.
            string name = "查" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string phone = "87" + DateTime.Now.ToString("HHmmssff");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CustomerCardTests.NewCustomer(client, name + "甲", "张" + name, phone + "1");
                CustomerCardTests.NewCustomer(client, name + "乙", "李" + name, phone + "2");
                client.Get("CustomerResource/CustSearchList.aspx");

                string grid = Search(client, name, "", "");
                Assert.Contains(name + "甲", grid);
                Assert.Contains(name + "乙", grid);
                // Only 乙 was created with the suffix "2", so this phone must pick out 乙 alone.
                grid = Search(client, "", phone + "2", "");
                Assert.DoesNotContain(name + "甲", grid);
                Assert.Contains(name + "乙", grid);
                // "张" + name is only 甲's contact.
                grid = Search(client, "", "", "张" + name);
                Assert.Contains(name + "甲", grid);
                Assert.DoesNotContain(name + "乙", grid);

                // The result is ignored because the refusal message is looked for in the whole
                // page, not in the grid.
                Search(client, "", "", "");
                Assert.Contains("请至少输入一个查询条件！", client.Html);
            }
        }
    }
}
