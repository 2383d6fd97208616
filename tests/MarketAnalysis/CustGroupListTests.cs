/*
 * Drives the customer group list page over HTTP in one logged-in session. Groups are made with
 * CustomerGroupTests.NewGroup and one is tied to a promotion with PromotionFormTests.Enter. The
 * list is then searched and a delete is posted back, and the result is checked both in the
 * returned HTML and in the CUSTOMER_GROUP table. Search, Box and Name work as a chain: Search cuts
 * the grid out of the page, Box finds the selection checkbox in the row holding a text, and Name
 * reads the field name that checkbox posts under.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The customer group list (CustGroupList.aspx): groups made on CreateCustomerGroup searched by name,
    /// one deleted, one a promotion uses kept. The promotion is entered on the promotion form (CreateOrEditPromotion).
    /// </summary>
    [Collection("site")]
    public class CustGroupListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustGroupListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Leaves the client on the searched list page, so the caller's next Post is a postback of
        /// that page and can carry a row's checkbox.
        /// </summary>
        private static string Search(WebFormsClient client, string name)
        {
            client.Get("MarketAnalysis/CustGroupList.aspx");
            client.Post(new Dictionary<string, string> { { "txtCustGroupName", name }, { "btnSearch", "查询" } });
            return Regex.Match(client.Html, "<table[^>]*id=\"gvCustGroupList\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string text)
        {
            // The tempered group stops at the row's own </tr>, so the match cannot begin in an
            // earlier row and run on into the row that holds text.
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
            // Returns the whole input tag rather than only its name, so a caller can also check
            // attributes such as disabled.
            return Regex.Match(row, "<input[^>]*name=\"([^\"]*chkSelect)\"[^>]*>").Value;
        }

        private static string Name(string box)
        {
            return Regex.Match(box, "name=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void Groups_SearchedByName_OneDeleted_OneInUseKept()
        {
            // Eight hex characters of a new GUID keep this run's group names apart from rows left
            // by other runs.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string name = "群" + tag;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CustomerGroupTests.NewGroup(client, name + "甲", "甲");
                CustomerGroupTests.NewGroup(client, name + "乙", "乙");
                PromotionFormTests.Enter(client, tag, "推" + tag, name + "乙");
                string grid = Search(client, name);
                Assert.Contains(name + "甲", grid);
                // A group a promotion uses is listed with its checkbox disabled, so it cannot be
                // ticked for deletion.
                Assert.Contains("disabled", Box(grid, name + "乙"));
                client.Post(new Dictionary<string, string> { { Name(Box(grid, name + "甲")), "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(name + "甲", client.Html);
                Assert.Contains(name + "乙", client.Html);
                // Checks that the row is gone from the table itself, not only from the page.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUSTOMER_GROUP WHERE CG_GRP_DESC = N'" + name + "甲'")));
            }
        }

        [Fact]
        public void GroupTakenByAPromotionMeanwhile_IsNotDeleted()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string name = "用" + tag;
            using (WebFormsClient other = WebFormsClient.LoggedIn(site.BaseUrl))
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerGroupTests.NewGroup(client, name, "丙");
                // The checkbox name is read while the group is still free, before the other
                // session ties a promotion to it.
                string box = Name(Box(Search(client, name), name));
                PromotionFormTests.Enter(other, tag, "推" + tag, name);
                // Posts from the page loaded before the promotion existed, so the refusal checked
                // below can only come from the check the server makes at delete time.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.Contains("客户群“" + name + "”已用于推广，不能删除！", client.Html);
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUSTOMER_GROUP WHERE CG_CUST_GRP_KEY = " + key)));
            }
        }
    }
}
