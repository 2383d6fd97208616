/*
 * Checks the customer's full contact list over HTTP: the main contact is moved to another contact,
 * a contact named in a communication is refused for deletion, and the former main contact is
 * deleted. A customer is created with a main contact, two further contacts are saved through
 * CustomerContactTests.SaveNew, and the third is tied to a communication. Box finds the selection
 * checkbox of a named contact, so each delete posts exactly that row's box.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// All contacts of a customer (MoreContactsList): another contact made the main one, the former main contact
    /// deleted, a contact in use kept with the code's message, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerContactsListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerContactsListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Box(string html, string name)
        {
            string grid = Regex.Match(html, "<table[^>]*id=\"gvContactList\".*?</table>", RegexOptions.Singleline).Value;
            // Wrapping the name in > and < means it must fill a whole cell. The tempered group
            // keeps the match to one row, and an empty string comes back when no row matches.
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*>" + name + "<.*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "name=\"([^\"]*chbSelect)\"").Groups[1].Value;
        }

        [Fact]
        public void MainContact_IsChangedAndTheFormerDeleted()
        {
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerCardTests.NewCustomer(client, name, "主" + name, "89000003");
                string second = CustomerContactTests.SaveNew(client, key, new Dictionary<string, string> { { "txtName", "乙" + name }, { "rblSex", "1" } });
                string third = CustomerContactTests.SaveNew(client, key, new Dictionary<string, string> { { "txtName", "丙" + name }, { "rblSex", "1" } });
                // the third contact is named in a communication entered on the communication form (its select's script fills contactkey)
                client.Get("CustomerResource/CommunicationInfo.aspx?op=1&custkey=" + key);
                // Both the select and the hidden contactkey are posted, because in a browser a
                // script copies the one into the other.
                client.Post(new Dictionary<string, string> { { "txtSubject", "x" }, { "ddlContact", third }, { "contactkey", third }, { "btnSave", "保存" } });

                string url = "CustomerResource/MoreContactsList.aspx?custkey=" + key;
                client.Get(url);
                // btnConfirm makes the contact chosen in ddlContacts the main one; the flagged
                // contact read back must be that key.
                client.Post(new Dictionary<string, string> { { "ddlContacts", second }, { "btnConfirm", "设为主联系人" } });
                Assert.Equal(second, Convert.ToString(db.ExecuteScalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_CHIEFLY_FG = 1 AND CCM_CUST_KEY = N'" + key + "'")));

                client.Get(url);
                client.Post(new Dictionary<string, string> { { Box(client.Html, "丙" + name), "on" }, { "btnDel", "删除" } });
                // The page refuses to delete a contact who is still referenced, and names him in
                // its message.
                Assert.Contains("“丙" + name + "”已被引用，不能删除！", client.Html);

                client.Get(url);
                // The list is fetched again before each post, so every post starts from a freshly
                // rendered page.
                client.Post(new Dictionary<string, string> { { Box(client.Html, "主" + name), "on" }, { "btnDel", "删除" } });
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvContactList\".*?</table>", RegexOptions.Singleline).Value;
                Assert.DoesNotContain("主" + name, grid);
                // The contact whose deletion was refused is still listed.
                Assert.Contains("丙" + name, grid);
            }
        }
    }
}
