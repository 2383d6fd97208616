/*
 * Drives the related-customer screens through a logged-in WebFormsClient against the site the
 * shared fixture serves, and checks the pages and the CUST_CUST_REL table. Each test names its
 * customers with a fresh Guid part, so rows left by other runs never satisfy an assert. Every step
 * posts the fields the page's controls would post.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's related customers: related (MoreCustRelList, as the customer selection fills the chosen one),
    /// shown on both cards (RelatonCustGrid), a relation removed, and a customer no longer there refused, over HTTP.
    /// </summary>
    [Collection("site")]
    public class RelatedCustomersTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RelatedCustomersTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Cuts out the table with the given id, from its opening tag to the first closing table
        /// tag after it, so text elsewhere on the page cannot satisfy an assert.
        /// </summary>
        private static string Grid(string html, string id)
        {
            return Regex.Match(html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static void Relate(WebFormsClient client, string relType, string name, string key)
        {
            // Posts the relation form as the customer selection leaves it: the relation type, the
            // shown name and the hidden customer key. The second test changes only the key.
            client.Post(new Dictionary<string, string> { { "ddlRelationType", relType }, { "txtCustName", name }, { "hdnCustKey", key }, { "btnConfirm", "确定" } });
        }

        [Fact]
        public void Customers_AreRelatedShownAndUnrelated()
        {
            string name = "关" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = CustomerCardTests.NewCustomer(client, name + "甲", "甲", "85000001");
                string second = CustomerCardTests.NewCustomer(client, name + "乙", "乙", "85000002");
                string third = CustomerCardTests.NewCustomer(client, name + "丙", "丙", "85000003");

                client.Get("CustomerResource/MoreCustRelList.aspx?custkey=" + first);
                // Relation type 2 shows in the grid with the caption asserted below; the third
                // customer is related with type 3.
                Relate(client, "2", name + "乙", second);
                Relate(client, "3", name + "丙", third);
                string grid = Grid(client.Html, "gvMoreCustReleList");
                Assert.Contains("子公司", grid);
                Assert.Contains(name + "丙", grid);

                // The second customer's card lists the first, so a relation saved from one
                // customer shows from the other side too.
                client.Get("CustomerResource/RelatonCustGrid.aspx?custkey=" + second);
                Assert.Contains(name + "甲", Grid(client.Html, "gvRelation"));

                client.Get("CustomerResource/MoreCustRelList.aspx?custkey=" + first);
                grid = Grid(client.Html, "gvMoreCustReleList");
                // The tempered part lets no closing row tag come between the opening tag and the
                // name. The match is then the third customer's row and not a run starting in an
                // earlier row, and its checkbox name carries the grid's generated row prefix.
                string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + name + "丙.*?</tr>", RegexOptions.Singleline).Value;
                client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*chbSelect)\"").Groups[1].Value, "on" }, { "btnDel", "删除" } });
                grid = Grid(client.Html, "gvMoreCustReleList");
                Assert.DoesNotContain(name + "丙", grid);
                Assert.Contains(name + "乙", grid);
            }
        }

        [Fact]
        public void CustomerNoLongerThere_IsNotRelated()
        {
            string name = "关" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = CustomerCardTests.NewCustomer(client, name, "丁", "85000004");
                client.Get("CustomerResource/MoreCustRelList.aspx?custkey=" + first);
                // NOSUCHCUST is no customer key, so the save is refused with the deleted-customer
                // message and no relation row is written for the first customer.
                Relate(client, "1", name + "无", "NOSUCHCUST");
                Assert.Contains("该客户已被删除！", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_CUST_REL WHERE CCR_CUST_KEY = '" + first + "'")));
            }
        }
    }
}
