using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// 071: the activity list (ActivityList listed by a saved custom query of the activity module, an activity deleted with
    /// its members and reminder; another's activity kept from editing and deletion). The activities stand as rows: their form
    /// (ActivityInfo) is not in the build; the customer is entered on CreateCustomer.
    /// </summary>
    [Collection("site")]
    public class ActivityListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ActivityListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static void Activity(string key, string subject, string custKey, string empNo)
        {
            db.ExecuteNonqueryWithParam(@"INSERT INTO ACTIVITY (ACT_KEY, ACT_SUBJECT, ACT_CUS_KEY, ACT_ASSIGN_TO, ACT_CREATE_BY, ACT_TYPE, ACT_STATUS, ACT_RELATE_MODULE, ACT_CREATE_DT)
 VALUES (@k, @s, @c, @e, @e, 2, 1, N'1', GETDATE());
 INSERT INTO MULTI_SELECT (MS_RALATION_CLASS, MS_RALATION_KEY, MS_SELECT_KEY) VALUES ('Activity', @k, @e);
 INSERT INTO REMIND (RMD_RELATE_KEY, RMD_RELATE_TYP_CD, RMD_RMIND_TIME) VALUES (@k, 1, GETDATE())",
                new SqlParameter("@k", key), new SqlParameter("@s", subject), new SqlParameter("@c", custKey), new SqlParameter("@e", empNo));
        }

        /// <summary>The activities whose subject holds the text, listed through a saved query of the activity module.</summary>
        private static string Listed(WebFormsClient client, string text)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30100");
            client.Post(new Dictionary<string, string> { { "txtSearchName", text }, { "AdvancedSearchControl1$txtValue0", text }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + Regex.Escape(text) + "<").Groups[1].Value;
            client.Get("SalesBehavior/ActivityList.aspx");
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            return Regex.Match(client.Html, "<table[^>]*id=\"gvActivity\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Row(string grid, string key)
        {
            return Regex.Match(grid, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(key) + "<.*?</tr>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Activities_ListedAndOneDeletedWithItsMembersAndReminder()
        {
            string key = "A" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string custKey = CreateCustomerTests.NewCustomer(client, key, "0755-73");
                Activity(key + "1", key + "拜访一", custKey, "1");
                Activity(key + "2", key + "拜访二", custKey, "1");
                string grid = Listed(client, key);
                Assert.Contains(key + "拜访一", grid);
                Assert.Contains(key + "拜访二", grid);
                Assert.Matches("<td>电话</td>.*" + key + "1", Row(grid, key + "1"));
                Assert.Contains("<td>客户</td><td>进行中</td>", Row(grid, key + "1"));

                string box = Regex.Match(Row(grid, key + "1"), "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(key + "拜访一", client.Html);
                Assert.Contains(key + "拜访二", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM ACTIVITY WHERE ACT_KEY = '" + key + "1'")));
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM MULTI_SELECT WHERE MS_RALATION_KEY = '" + key + "1'")));
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM REMIND WHERE RMD_RELATE_KEY = '" + key + "1'")));
            }
        }

        [Fact]
        public void AnotherEmployeesActivity_CanNeitherBeEditedNorDeleted()
        {
            string key = "B" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string custKey = CreateCustomerTests.NewCustomer(client, key, "0755-74");
                Activity(key + "1", key + "别人的", custKey, "OTHER");
                string row = Row(Listed(client, key), key + "1");
                Assert.Matches("<input[^>]*chkSelect\"[^>]*disabled=\"disabled\"", row);
                Assert.Contains("disedit.png", row);
            }
        }
    }
}
