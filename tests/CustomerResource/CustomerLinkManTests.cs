/*
 * Checks a customer's contact page over HTTP and in the CUST_CONTACTMAN table: every customer
 * starts with one contact for himself, a second one is added, and the main-contact drop-down and
 * its flags are read back. Uc holds the name prefix of the control inside the master page's
 * content placeholder, so the posted field names reach that control.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's contacts (CustomerManage/CustomerLinkMan, hosting the CustomerLinkMan control): the list,
    /// the main contact chosen, a delete with nothing chosen, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerLinkManTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Uc = "ctl00$ContentPlaceHolder1$CustomerLinkMan1$";
        private readonly SiteFixture site;

        public CustomerLinkManTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Page(string key)
        {
            return "CustomerResource/CustomerManage/CustomerLinkMan.aspx?CustKey=" + key + "&Status=EDIT";
        }

        /// <summary>
        /// Returns the value of the first option marked selected anywhere in the page, or an empty
        /// string when there is none; the page has to have just the one drop-down with a selection.
        /// </summary>
        private static string Selected(string html)
        {
            return Regex.Match(html, "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void Contacts_ListedAndTheMainOneChosen()
        {
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerDetailsTests.NewCustomer(name);
                string main = Convert.ToString(db.ExecuteScalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = '" + key + "'"));   // the customer himself
                // The second contact's key comes back from the shared save helper and is later
                // posted as the drop-down choice.
                string other = CustomerContactTests.SaveNew(client, key, new Dictionary<string, string> { { "txtName", name + "乙" }, { "rblSex", "1" } });
                client.Get(Page(key));
                Assert.Contains(">" + name + "<", client.Html);
                Assert.Contains(">" + name + "乙<", client.Html);
                Assert.Equal(main, Selected(client.Html));                              // the main contact first

                // Choosing other in drpLinkMans and posting btnSet makes that contact the main
                // one.
                client.Post(new Dictionary<string, string> { { Uc + "drpLinkMans", other }, { Uc + "btnSet", "x" } });
                Assert.Equal(other, Selected(client.Html));
                // Both CCM_CHIEFLY_FG flags are joined into one string, other's first and main's
                // second, so a single scalar checks that the new main contact has 1 and the old
                // one 0.
                Assert.Equal("1|0", db.ExecuteScalar("SELECT CAST((SELECT CCM_CHIEFLY_FG FROM CUST_CONTACTMAN WHERE CCM_KEY = '" + other + "') AS nvarchar(2)) + '|' + CAST((SELECT CCM_CHIEFLY_FG FROM CUST_CONTACTMAN WHERE CCM_KEY = '" + main + "') AS nvarchar(2))"));
            }
        }

        [Fact]
        public void Delete_WithNothingChosen_SaysSo()
        {
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerDetailsTests.NewCustomer(name);   // himself his contact
                client.Get(Page(key));
                // Only the delete button is posted, with no contact ticked.
                client.Post(new Dictionary<string, string> { { Uc + "btnDelete", "x" } });
                Assert.Contains("alert('删除警告')", client.Html);
                // The customer's own contact is still listed after the refused delete.
                Assert.Contains(">" + name + "<", client.Html);
            }
        }
    }
}
