/*
 * Drives a contact's further phones through their whole life: two numbers are added, the first is
 * edited, the second is deleted by its list checkbox, and an empty number is rejected.
 * EnterChangeDelete takes a form URL ending in "?" or "&" and a list URL. It re-reads the list
 * after each change and takes record keys from the lblKey spans in list order. The fact creates
 * the owning contact through ContactEmailsTests.MainContact and takes the customer key from the
 * client's current address.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// Further phones of a contact (ContactManTelList with the ContactManTelInfo form it opens): entered,
    /// changed, deleted; an empty number refused.
    /// </summary>
    [Collection("site")]
    public class ContactPhonesTests
    {
        private readonly SiteFixture site;

        public ContactPhonesTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Enters two phones on the form, changes the first and deletes the second from the list.</summary>
        internal static void EnterChangeDelete(WebFormsClient client, string form, string list, string tag)
        {
            // For tag "6607" the numbers are "66071" and "66072", which the list shows as >66071<
            // and >66072<.
            foreach (string no in new[] { tag + "1", tag + "2" })
            {
                client.Get(form + "op=new");
                // the save button's CheckPhone (js/PageFunctions.js, which the form loads) clicks btnAdd, which saves
                Assert.Contains("<script type=\"text/javascript\" src=\"../js/PageFunctions.js\"></script>", client.Html);
                Assert.Matches("name=\"btnSave\"[^>]*onclick=\"return CheckPhone\\([^\"]*&#39;btnAdd&#39;\\);\"", client.Html);
                // Posts btnAdd directly, the button that CheckPhone would click in a browser.
                client.Post(new Dictionary<string, string> { { "txtAreaCode", "0755" }, { "txtTel", no }, { "btnAdd", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
            }
            client.Get(list);
            Assert.Contains(">" + tag + "1<", client.Html);
            Assert.Contains(">" + tag + "2<", client.Html);
            MatchCollection keys = Regex.Matches(client.Html, "lblKey[^>]*>(\\d+)<");
            // Exactly two rows must exist, so keys[0] is one of the two numbers just entered.
            Assert.Equal(2, keys.Count);

            client.Get(form + "op=edit&key=" + keys[0].Groups[1].Value);
            client.Post(new Dictionary<string, string> { { "txtTel", tag + "9" }, { "btnAdd", "保存" } });
            Assert.Contains("保存成功！", client.Html);

            client.Get(list);
            // Index 1 picks the second row's checkbox; the checks after the post require that row
            // to have been tag+"2" and the edited tag+"9" to remain.
            string box = Regex.Matches(client.Html, "name=\"([^\"]*chkSelect)\"")[1].Groups[1].Value;
            client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
            Assert.Contains(">" + tag + "9<", client.Html);
            Assert.DoesNotContain(">" + tag + "2<", client.Html);

            client.Get(form + "op=new");
            // An empty number must keep the form open, and the row count checked afterwards must
            // stay at one.
            client.Post(new Dictionary<string, string> { { "txtTel", "" }, { "btnAdd", "保存" } });
            Assert.DoesNotContain("CloseWindow()", client.Html);
            client.Get(list);
            Assert.Equal(1, Regex.Matches(client.Html, "lblKey").Count);
        }

        [Fact]
        public void ContactPhones_AreEnteredChangedAndDeleted()
        {
            string name = "话" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string ccm = ContactEmailsTests.MainContact(client, name, "0755-77");
                // The customer key comes from the custkey parameter of the address MainContact
                // leaves the client on.
                string cust = Regex.Match(client.Location.Query, "custkey=([^&]*)").Groups[1].Value;
                EnterChangeDelete(client, "CustomerResource/ContactManTelInfo.aspx?ccmkey=" + ccm + "&",
                    "CustomerResource/ContactManTelList.aspx?CCM_key=" + ccm + "&custkey=" + cust, "6607");
            }
        }
    }
}
