/*
 * Adds further e-mail addresses to a new customer on CustEmailInfo, then works with them on
 * CustEmailsList. Making a listed address the main one moves it into CUST.CUS_EMAIL and puts any
 * former main address back in the list. Deleting ticks a row's checkbox and posts the delete
 * button. The second test checks the page script of the save button, then calls the
 * AutoCompleteAsyn duplicate check directly, once for an address the customer already has and once
 * for one he doesn't.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's further e-mail addresses listed (CustEmailsList, entries made in CustEmailInfo):
    /// one made the main address, the former main one taking its place, and one deleted.
    /// </summary>
    [Collection("site")]
    public class CustEmailsListTests
    {
        private readonly SiteFixture site;

        public CustEmailsListTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void MainEmail_IsChosenAndEmailsDeleted()
        {
            // The name is unique per run and also becomes the mail domain, so addresses from
            // earlier runs can't match.
            string name = "邮" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-79");
                // One GET of a blank add form, then one save post, for each address.
                foreach (string mail in new[] { "a@" + name + ".cn", "b@" + name + ".cn", "c@" + name + ".cn" })
                {
                    client.Get("CustomerResource/CustEmailInfo.aspx?op=1&CustKey=" + key);
                    client.Post(new Dictionary<string, string> { { "txtEmail", mail }, { "btnSave", "保存" } });
                }
                client.Get("CustomerResource/CustEmailsList.aspx?custkey=" + key);
                // Captured in list order; the choices below take keys[0] as a@ and keys[1] as b@.
                MatchCollection keys = Regex.Matches(client.Html, "lblKey[^>]*>(\\d+)<");
                Assert.Equal(3, keys.Count);

                // a@ becomes the main address (the customer had none, so its row goes), then b@ takes over and a@ returns to the list.
                client.Post(new Dictionary<string, string> { { "ddlEmails", keys[0].Groups[1].Value }, { "btnConfirm", "设为主Email" } });
                client.Post(new Dictionary<string, string> { { "ddlEmails", keys[1].Groups[1].Value }, { "btnConfirm", "设为主Email" } });
                // Read straight from the CUST row, where the main address is kept.
                Assert.Equal("b@" + name + ".cn", SqlHelper.GetInstance().ExecuteScalar("SELECT CUS_EMAIL FROM CUST WHERE CUST_KEY = N'" + key + "'"));
                client.Get("CustomerResource/CustEmailsList.aspx?custkey=" + key);
                Assert.Contains(">a@" + name + ".cn<", client.Html);
                Assert.DoesNotContain(">b@" + name + ".cn<", client.Html);

                // Only the first checkbox is ticked; after the swap the list holds a@ and c@, and
                // the asserts expect a@ to be the row removed.
                string box = Regex.Match(client.Html, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">a@" + name + ".cn<", client.Html);
                Assert.Contains(">c@" + name + ".cn<", client.Html);
            }
        }

        /// <summary>CustEmailInfo's save button: its page function CheckEmailExist asks AutoCompleteAsyn
        /// (checkcustmoreemailexists) whether the customer has the address already: 1 for one he has, 0 for a new one.</summary>
        [Fact]
        public void AnAddressTheCustomerHas_IsFoundBeforeSaving()
        {
            string name = "邮" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-78");
                client.Get("CustomerResource/CustEmailInfo.aspx?op=1&CustKey=" + key);
                // The first address is saved, so the check below has an existing address to find.
                client.Post(new Dictionary<string, string> { { "txtEmail", "a@" + name + ".cn" }, { "btnSave", "保存" } });
                client.Get("CustomerResource/CustEmailInfo.aspx?op=1&CustKey=" + key);
                // The save button's onclick passes "0" and the box id, HTML-encoded.
                Assert.Contains("return CheckEmailExist(&#39;0&#39;,&#39;txtEmail&#39;", client.Html);
                Assert.Contains("var owner = '" + key + "';", client.Html);
                // The script sends the owner key and the address joined by a comma, which the
                // direct calls below reproduce.
                Assert.Contains("encodeURIComponent(owner + \",\" + email)", client.Html);
                // Each pair holds an address prefix and the expected flag: "a" was saved, "b" was
                // not.
                foreach (string[] mail in new[] { new[] { "a", "1" }, new[] { "b", "0" } })
                {
                    // The key and address are URL-escaped because the address contains "@".
                    client.Get("AutoCompleteAsyn.aspx?type=checkcustmoreemailexists&words=0&condition="
                        + Uri.EscapeDataString(key + "," + mail[0] + "@" + name + ".cn"));
                    // The answer is a JavaScript object literal in parentheses, carrying the flag
                    // as a string.
                    Assert.Equal("({value:\"" + mail[1] + "\"})", client.Html);
                }
            }
        }
    }
}
