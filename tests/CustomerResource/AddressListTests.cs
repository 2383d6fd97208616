/*
 * Drives a customer's address screens end to end through a logged-in WebFormsClient. Each test
 * first makes its own customer with CreateCustomerTests.NewCustomer and passes the returned key as
 * custkey to every page. The first test saves two addresses and reads their keys from the list's
 * lblKey labels. It then edits the first address and deletes the second by ticking its row's check
 * box. The second test posts a blank address and checks that no row was listed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's addresses (AddressList with the AddressInfo form it opens): entered, listed, changed,
    /// deleted, and an empty address refused, over HTTP.
    /// </summary>
    [Collection("site")]
    public class AddressListTests
    {
        private readonly SiteFixture site;

        public AddressListTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Addresses_AreEnteredListedChangedAndDeleted()
        {
            // Eight hex digits of a fresh GUID, as in 址3f9a0c1b, so the asserted texts only match
            // rows this run made.
            string name = "址" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-71");
                foreach (string line in new[] { "科技园一路" + name, "南山大道" + name })
                {
                    client.Get("CustomerResource/AddressInfo.aspx?op=new&custkey=" + key);
                    client.Post(new Dictionary<string, string> { { "txtAddress", line }, { "txtZipCode", "518000" }, { "btnSave", "保存" } });
                    Assert.Contains("CloseWindow()", client.Html);
                }
                client.Get("CustomerResource/AddressList.aspx?custkey=" + key);
                Assert.Contains("科技园一路" + name, client.Html);
                Assert.Contains("南山大道" + name, client.Html);
                // Captures the digits inside each lblKey element. keys[0] must be the first
                // address entered, as the content check on the edit page below confirms.
                MatchCollection keys = Regex.Matches(client.Html, "lblKey[^>]*>(\\d+)<");
                Assert.Equal(2, keys.Count);

                client.Get("CustomerResource/AddressInfo.aspx?op=edit&custkey=" + key + "&key=" + keys[0].Groups[1].Value);
                Assert.Contains("科技园一路" + name, client.Html);
                client.Post(new Dictionary<string, string> { { "txtAddress", "前海路" + name }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);

                client.Get("CustomerResource/AddressList.aspx?custkey=" + key);
                // Index 1 takes the second row's check box. The deletion must then keep the
                // changed first address and remove the second, so the list is expected in entry
                // order.
                string box = Regex.Matches(client.Html, "name=\"([^\"]*chkSelect)\"")[1].Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.Contains("前海路" + name, client.Html);
                Assert.DoesNotContain("南山大道" + name, client.Html);
            }
        }

        [Fact]
        public void EmptyAddress_IsRefused()
        {
            string name = "址" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-72");
                client.Get("CustomerResource/AddressInfo.aspx?op=new&custkey=" + key);
                client.Post(new Dictionary<string, string> { { "txtAddress", " " }, { "btnSave", "保存" } });
                // Whitespace alone is refused: the validator span rdfddress shows its asterisk
                // instead of the window closing. The list then has no check box at all.
                Assert.Matches("<span id=\"rdfddress\"[^>]*>\\*</span>", client.Html);
                client.Get("CustomerResource/AddressList.aspx?custkey=" + key);
                Assert.Empty(Regex.Matches(client.Html, "chkSelect"));
            }
        }
    }
}
