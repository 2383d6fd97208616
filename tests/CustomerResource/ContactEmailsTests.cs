/*
 * Exercises a contact's extra e-mail addresses over HTTP. A customer is created so that its main
 * contact exists, then addresses are added and edited through CCMEmailInfo, and through
 * CCMEmailsList one is made the main address and another deleted. A second test checks the page
 * script that asks AutoCompleteAsyn whether the contact already has an address, then asks the host
 * directly. The last test posts a blank address and expects the required-field marker.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A contact's further e-mail addresses (CCMEmailsList with the CCMEmailInfo form it opens): entered,
    /// changed, one made the main address (the former main one takes its place), deleted; an empty one refused.
    /// </summary>
    [Collection("site")]
    public class ContactEmailsTests
    {
        private readonly SiteFixture site;

        public ContactEmailsTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new customer's main contact (himself, entered with the customer); its key.</summary>
        internal static string MainContact(WebFormsClient client, string name, string phone)
        {
            // The contact grid's first lblKey text is taken as the contact entered with the
            // customer.
            string key = CreateCustomerTests.NewCustomer(client, name, phone);
            client.Get("CustomerResource/ContactGrid.aspx?custkey=" + key);
            return Regex.Match(client.Html, "lblKey[^>]*>([^<]*)<").Groups[1].Value;
        }

        [Fact]
        public void Emails_AreEnteredChangedMadeMainAndDeleted()
        {
            string name = "箱" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string ccm = MainContact(client, name, "0755-75");
                // op=1 opens the form empty for a new address; CloseWindow() in the answer shows
                // that the save closed the dialog.
                foreach (string mail in new[] { "a@" + name + ".cn", "b@" + name + ".cn" })
                {
                    client.Get("CustomerResource/CCMEmailInfo.aspx?op=1&CCM_Key=" + ccm);
                    client.Post(new Dictionary<string, string> { { "txtEmail", mail }, { "btnSave", "保存" } });
                    Assert.Contains("CloseWindow()", client.Html);
                }
                client.Get("CustomerResource/CCMEmailsList.aspx?CCM_key=" + ccm);
                // Only digit keys count, so the grid must hold just the two new rows; from here on
                // keys[0] is treated as a@ and keys[1] as b@, in the grid's order.
                MatchCollection keys = Regex.Matches(client.Html, "lblKey[^>]*>(\\d+)<");
                Assert.Equal(2, keys.Count);

                // op=2 loads the row named by CCE_KEY for editing, and a@ is changed to c@.
                client.Get("CustomerResource/CCMEmailInfo.aspx?op=2&CCM_KEY=" + ccm + "&CCE_KEY=" + keys[0].Groups[1].Value);
                client.Post(new Dictionary<string, string> { { "txtEmail", "c@" + name + ".cn" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);

                // b@ becomes the contact's main address; the contact had none, so its row goes.
                client.Get("CustomerResource/CCMEmailsList.aspx?CCM_key=" + ccm);
                // ddlEmails takes a row's key as its value.
                client.Post(new Dictionary<string, string> { { "ddlEmails", keys[1].Groups[1].Value }, { "btnConfirm", "设为主Email" } });
                Assert.DoesNotContain("b@" + name + ".cn", client.Html);
                client.Get("CustomerResource/ContactsInfo.aspx?op=view&custkey=&key=" + ccm);
                // The contact's form must now show b@ as its e-mail; the pattern expects the value
                // attribute to come before name.
                Assert.Matches("value=\"b@" + name + "\\.cn\"[^>]*name=\"txtEmail\"", client.Html);

                client.Get("CustomerResource/CCMEmailsList.aspx?CCM_key=" + ccm);
                Assert.Contains("c@" + name + ".cn", client.Html);
                // c@ is the only row left, so the first checkbox is its box.
                string box = Regex.Match(client.Html, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain("c@" + name + ".cn", client.Html);
            }
        }

        /// <summary>The save button's page function CheckEmailExist asks AutoCompleteAsyn (checkccmmoreemailexists) whether
        /// the contact has the address already; the host answers 1 for an address he has, 0 for a new one.</summary>
        [Fact]
        public void AnAddressTheContactHas_IsFoundBeforeSaving()
        {
            string name = "箱" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string ccm = MainContact(client, name, "0755-77");
                client.Get("CustomerResource/CCMEmailInfo.aspx?op=1&CCM_Key=" + ccm);
                client.Post(new Dictionary<string, string> { { "txtEmail", "a@" + name + ".cn" }, { "btnSave", "保存" } });
                client.Get("CustomerResource/CCMEmailInfo.aspx?op=1&CCM_Key=" + ccm);
                Assert.Contains("return CheckEmailExist(&#39;0&#39;,&#39;txtEmail&#39;", client.Html);
                Assert.Contains("var owner = '" + ccm + "';", client.Html);
                Assert.Contains("AutoCompleteAsyn.aspx?type=checkccmmoreemailexists&words=\" + key", client.Html);
                Assert.Contains("encodeURIComponent(owner + \",\" + email)", client.Html);
                // a@ was saved just above and b@ never was, so the host must answer 1 for the
                // first and 0 for the second.
                foreach (string[] mail in new[] { new[] { "a", "1" }, new[] { "b", "0" } })
                {
                    // words carries 0, and condition carries the contact key and the address
                    // joined by a comma, as the page script builds it.
                    client.Get("AutoCompleteAsyn.aspx?type=checkccmmoreemailexists&words=0&condition="
                        + Uri.EscapeDataString(ccm + "," + mail[0] + "@" + name + ".cn"));
                    // The whole answer is compared, so any extra text fails.
                    Assert.Equal("({value:\"" + mail[1] + "\"})", client.Html);
                }
            }
        }

        [Fact]
        public void EmptyEmail_IsRefused()
        {
            string name = "箱" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string ccm = MainContact(client, name, "0755-76");
                client.Get("CustomerResource/CCMEmailInfo.aspx?op=1&CCM_Key=" + ccm);
                // A single space stands for an empty address.
                client.Post(new Dictionary<string, string> { { "txtEmail", " " }, { "btnSave", "保存" } });
                // The save is answered by the rdfddress validator showing its * marker.
                Assert.Matches("<span id=\"rdfddress\"[^>]*>\\*</span>", client.Html);
            }
        }
    }
}
