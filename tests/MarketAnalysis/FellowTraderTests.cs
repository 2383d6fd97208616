/*
 * Covers competitors over HTTP: two are added on FellowTraderInfo, then a custom query of module
 * 40040 is saved that lists them by name. FellowTraderList runs that query, the grid's row keys
 * are read, and the first row is deleted. The surviving row is then edited and viewed, and the
 * deleted one must report that it is gone. A competitor with a blank name must not be saved, which
 * is checked by the table's total row count.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The competitors: FellowTraderInfo (add, edit, view) and FellowTraderList listed by a saved custom
    /// query of module 40040 (AdvancedCustomSearch), one deleted, over HTTP.
    /// </summary>
    [Collection("site")]
    public class FellowTraderTests
    {
        private const string Info = "MarketAnalysis/FellowTraderInfo.aspx";
        private readonly SiteFixture site;

        public FellowTraderTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Grid(string html)
        {
            // Cuts the gvList table out of the page, so names that appear elsewhere on the page,
            // such as in search fields, do not count.
            return Regex.Match(html, "<table[^>]*id=\"gvList\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Competitors_AddedListedEditedAndDeleted()
        {
            string name = "对" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (string s in new[] { "甲", "乙" })
                {
                    client.Get(Info + "?op=1");
                    client.Post(new Dictionary<string, string> { { "txtName", name + s }, { "txtLeader", "负责" + s }, { "btnSave", "保存" } });
                    // CloseWindow is written only when the competitor is saved.
                    Assert.Contains("CloseWindow()", client.Html);
                }
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=40040");
                // The query's first condition value is the shared name prefix, so it finds both
                // competitors.
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                // The id of the saved query is read from the option that carries its name.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;

                client.Get("MarketAnalysis/FellowTraderList.aspx");
                // Selecting the query in drpAllSearch posts back and fills the grid with its
                // results.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "甲", grid);
                Assert.Contains("负责乙", grid);
                // Keys are taken in grid order before the delete, so keys[0] is the row deleted
                // below and keys[1] the one kept.
                MatchCollection keys = Regex.Matches(grid, "hfKey\" value=\"([^\"]*)\"");
                // Regex.Match finds the first checkbox, which is the first row's.
                string box = Regex.Match(grid, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                // One row is left after the delete.
                Assert.Single(Regex.Matches(Grid(client.Html), "hfKey\" value="));

                string kept = keys[1].Groups[1].Value;
                client.Get(Info + "?op=2&key=" + kept);
                client.Post(new Dictionary<string, string> { { "txtName", name + "丙" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                client.Get(Info + "?op=0&key=" + kept);
                Assert.Contains("value=\"" + name + "丙\"", client.Html);
                client.Get(Info + "?op=0&key=" + keys[0].Groups[1].Value);
                // Opening the deleted competitor gives the message that it has been deleted.
                Assert.Contains("alert('该资料已被删除！')", client.Html);
            }
        }

        [Fact]
        public void CompetitorWithoutName_IsNotSaved()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // A nameless row cannot be found by name, so the table's total count is compared
                // before and after.
                int before = Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM RIVALIFO"));
                client.Get(Info + "?op=1");
                client.Post(new Dictionary<string, string> { { "txtName", " " }, { "txtLeader", "无名" }, { "btnSave", "保存" } });
                // Req2's red marker shows the name was refused.
                Assert.Matches("<span id=\"Req2\" style=\"color:Red;\">\\*</span>", client.Html);
                Assert.DoesNotContain("CloseWindow()", client.Html);
                Assert.Equal(before, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM RIVALIFO")));
            }
        }
    }
}
