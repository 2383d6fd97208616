/*
 * Checks the column heads of two contact grids by scraping the rendered tables. The first test
 * makes a customer with CustomerCardTests and opens its MoreContactsList. It compares the text of
 * each th, tags stripped, with field labels. The second test logs in with language key 1028 and
 * expects the search grid's heads in traditional Chinese.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The contact lists of module 10020 (here the customer's MoreContactsList) head their columns with the labels of
    /// the list's fields (SETWINDOW.SW_NAME), over HTTP.
    /// </summary>
    [Collection("site")]
    public class ContactListHeadsTests
    {
        private readonly SiteFixture site;

        public ContactListHeadsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ContactList_ShowsTheFieldLabelsAsHeads()
        {
            string name = "头" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerCardTests.NewCustomer(client, name, "甲" + name, "89000004");
                client.Get("CustomerResource/MoreContactsList.aspx?custkey=" + key);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvContactList\".*?</table>", RegexOptions.Singleline).Value;
                // Inner tags such as sort links are removed and whitespace is trimmed, so a head
                // rendered as a link still equals its label.
                string[] heads = Regex.Matches(grid, "<th[^>]*>(.*?)</th>", RegexOptions.Singleline).Cast<Match>()
                    .Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]+>", "").Trim()).ToArray();
                Assert.Contains("甲" + name, grid);
                Assert.Contains("姓名", heads);
                Assert.Contains("决策级别", heads);
                // A raw column name as a head would mean the label was not looked up.
                Assert.DoesNotContain("CCM_NAME", heads);
            }
        }

        [Fact]
        public void ContactGrid_HeadsTheFieldsInTheChosenLanguage()
        {
            // LinkManGridView (here on SearchContact) heads its columns with SETWINDOW's stored names, language keys
            string name = "繁" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CustomerContactTests.NewCustomer(name);
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("LoginPage.aspx");
                // Logs in by hand instead of LoggedIn so the language field of the login form can
                // be changed before posting.
                Dictionary<string, string> form = WebFormsClient.LoginForm("admin", "admin");
                form["hdfCurrentLangKey"] = "1028";
                client.Post(form);
                client.Get("CustomerRelation/SearchContact.aspx");
                client.Post(new Dictionary<string, string> { { "txtName", name }, { "btnSearch", "x" } });
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"LinkManGridView1_gvLink\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(name, grid);
                // Each head must be the whole text of a th: the > and </th> around it leave no
                // room for other text.
                foreach (string head in new[] { "決策級別", "聯繫電話", "主聯繫人", "備註", "客戶名稱" })
                    Assert.Contains(">" + head + "</th>", grid);
            }
        }
    }
}
