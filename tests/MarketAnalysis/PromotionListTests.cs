/*
 * Tests the promotion list, filtered by a saved custom query of module 40020. List saves a query
 * whose first condition is the name, chooses that query on the list page and returns the grid.
 * Grid cuts the table from any response, and Box finds the checkbox of the row that holds a given
 * text. The tests delete through those boxes and read the grid back.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The promotion list (MarketAnalysis/PromotionList.aspx) listed by a saved custom query of module 40020: a new promotion
    /// deleted, a running one kept. Promotions are entered and launched on the promotion form (CreateOrEditPromotion).
    /// </summary>
    [Collection("site")]
    public class PromotionListTests
    {
        private readonly SiteFixture site;

        public PromotionListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// The query's id comes from the dropdown option labelled with its name. Choosing it
        /// through an __EVENTTARGET postback filters the list.
        /// </summary>
        private static string List(WebFormsClient client, string name)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=40020");
            client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
            client.Get("MarketAnalysis/PromotionList.aspx");
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            return Grid(client.Html);
        }

        private static string Grid(string html)
        {
            // Singleline lets the dot cross line breaks, and the lazy .*? stops at the first
            // </table> after gvPromotionList.
            return Regex.Match(html, "<table[^>]*id=\"gvPromotionList\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string text)
        {
            // The match starts at the first <tr> whose text before its own </tr> holds the given
            // text; the negative lookahead keeps it from spanning an earlier row. The whole
            // checkbox input tag is returned, so callers can test it for disabled or read its
            // name.
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "<input[^>]*name=\"([^\"]*chkSelect)\"[^>]*>").Value;
        }

        [Fact]
        public void Promotions_ListedByQuery_NewOneDeleted_RunningOneKept()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string name = "推" + tag;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                PromotionFormTests.Enter(client, tag + "a", name + "甲");
                PromotionFormTests.Launch(client, PromotionFormTests.Enter(client, tag + "b", name + "乙"));
                string grid = List(client, name);
                Assert.Contains("新建", grid);
                Assert.Contains("执行", grid);
                // A launched promotion's box is disabled, so it can't be picked for deletion.
                Assert.Contains("disabled", Box(grid, name + "乙"));
                string box = Regex.Match(Box(grid, name + "甲"), "name=\"([^\"]*)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(name + "甲", grid);
                Assert.Contains(name + "乙", grid);
            }
        }

        [Fact]
        public void PromotionStartedMeanwhile_IsNotDeleted()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string name = "启" + tag;
            using (WebFormsClient other = WebFormsClient.LoggedIn(site.BaseUrl))
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string id = PromotionFormTests.Enter(other, tag, name);
                // client reads the box while the promotion is new and its box is enabled. other
                // then launches it, so client's later delete must be refused and the row kept.
                string box = Regex.Match(Box(List(client, name), name), "name=\"([^\"]*)\"").Groups[1].Value;
                PromotionFormTests.Launch(other, id);
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.Contains("资料状态已改变，不能删除！", client.Html);
                Assert.Contains(name, Grid(client.Html));
            }
        }
    }
}
