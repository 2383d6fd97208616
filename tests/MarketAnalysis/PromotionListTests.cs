using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// 025's promotion list (PromotionList.aspx) listed by a saved custom query of module 40020: a new promotion
    /// deleted, a running one kept. Promotions are entered as rows: the promotion form (CreateOrEditPromotion) is
    /// not in the build.
    /// </summary>
    [Collection("site")]
    public class PromotionListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PromotionListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static void NewPromotion(string name, int state)
        {
            db.ExecuteNonqueryWithParam("INSERT INTO PROMOTION (PRO_PROM_NM, PRO_START_DT, PRO_END_DT, PRO_STAT_CD) VALUES (@n, '2030-03-01', '2030-03-31', @s)",
                new SqlParameter("@n", name), new SqlParameter("@s", state));
        }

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
            return Regex.Match(html, "<table[^>]*id=\"gvPromotionList\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string text)
        {
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "<input[^>]*name=\"([^\"]*chkSelect)\"[^>]*>").Value;
        }

        [Fact]
        public void Promotions_ListedByQuery_NewOneDeleted_RunningOneKept()
        {
            string name = "推" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NewPromotion(name + "甲", 0);
            NewPromotion(name + "乙", 2);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string grid = List(client, name);
                Assert.Contains("新建", grid);
                Assert.Contains("执行", grid);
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
            string name = "启" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NewPromotion(name, 0);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string box = Regex.Match(Box(List(client, name), name), "name=\"([^\"]*)\"").Groups[1].Value;
                db.ExecuteNonqueryWithParam("UPDATE PROMOTION SET PRO_STAT_CD = 1 WHERE PRO_PROM_NM = @n", new SqlParameter("@n", name));
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.Contains("资料状态已改变，不能删除！", client.Html);
                Assert.Contains(name, Grid(client.Html));
            }
        }
    }
}
