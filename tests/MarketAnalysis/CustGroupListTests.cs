using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// 025's customer group list (CustGroupList.aspx): groups made on 038's CreateCustomerGroup searched by name,
    /// one deleted, one a promotion uses kept. A promotion's use of a group is entered as a row: the promotion
    /// form (CreateOrEditPromotion) is not in the build.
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

        private static void UsedByPromotion(string groupKey)
        {
            db.ExecuteNonqueryWithParam("INSERT INTO PROM_CUST_GRP_REL (PCGR_PROM_ID, PCGR_GRP_KEY) VALUES (9025, @g)", new SqlParameter("@g", Convert.ToInt32(groupKey)));
        }

        private static string Search(WebFormsClient client, string name)
        {
            client.Get("MarketAnalysis/CustGroupList.aspx");
            client.Post(new Dictionary<string, string> { { "txtCustGroupName", name }, { "btnSearch", "查询" } });
            return Regex.Match(client.Html, "<table[^>]*id=\"gvCustGroupList\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string text)
        {
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "<input[^>]*name=\"([^\"]*chkSelect)\"[^>]*>").Value;
        }

        private static string Name(string box)
        {
            return Regex.Match(box, "name=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void Groups_SearchedByName_OneDeleted_OneInUseKept()
        {
            string name = "群" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CustomerGroupTests.NewGroup(client, name + "甲", "甲");
                UsedByPromotion(CustomerGroupTests.NewGroup(client, name + "乙", "乙"));
                string grid = Search(client, name);
                Assert.Contains(name + "甲", grid);
                Assert.Contains("disabled", Box(grid, name + "乙"));
                client.Post(new Dictionary<string, string> { { Name(Box(grid, name + "甲")), "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(name + "甲", client.Html);
                Assert.Contains(name + "乙", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUSTOMER_GROUP WHERE CG_GRP_DESC = N'" + name + "甲'")));
            }
        }

        [Fact]
        public void GroupTakenByAPromotionMeanwhile_IsNotDeleted()
        {
            string name = "用" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerGroupTests.NewGroup(client, name, "丙");
                string box = Name(Box(Search(client, name), name));
                UsedByPromotion(key);
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.Contains("客户群“" + name + "”已用于推广，不能删除！", client.Html);
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUSTOMER_GROUP WHERE CG_CUST_GRP_KEY = " + key)));
            }
        }
    }
}
