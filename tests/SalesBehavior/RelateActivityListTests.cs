using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>061: the activities of a record (RelateActivityList, opened from an opportunity, a quotation, an order, a customer ...):
    /// those of the record listed, one deleted, over HTTP.</summary>
    [Collection("site")]
    public class RelateActivityListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RelateActivityListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>An activity as ActivityInfo saves it, related to a record of a module.</summary>
        private static void Activity(string key, string cust, string module, string relateKey)
        {
            db.ExecuteNonqueryWithParam(@"INSERT INTO ACTIVITY (ACT_KEY, ACT_SUBJECT, ACT_CUS_KEY, ACT_ASSIGN_TO, ACT_CREATE_BY, ACT_TYPE, ACT_STATUS, ACT_RELATE_MODULE, ACT_RELATE_KEY, ACT_CREATE_DT)
 VALUES (@k, @k, @c, N'1', N'1', 2, 1, @m, @r, GETDATE())", new SqlParameter("@k", key), new SqlParameter("@c", cust), new SqlParameter("@m", module), new SqlParameter("@r", relateKey));
        }

        [Fact]
        public void ActivitiesOfAnOpportunityAndOfACustomer_AreListed_OneDeleted()
        {
            string key = "R" + Guid.NewGuid().ToString("N").Substring(0, 9);
            Activity(key + "1", key + "C", "2", key + "O");
            Activity(key + "2", key + "C", "2", key + "O");
            Activity(key + "3", key + "C", "2", key + "P");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SalesBehavior/RelateActivityList.aspx?RelateModuleID=2&RelateKey=" + key + "O");
                Assert.Contains(">" + key + "1</a>", client.Html);
                Assert.Contains(">" + key + "2</a>", client.Html);
                Assert.DoesNotContain(key + "3", client.Html);

                string box = Regex.Match(client.Html, "name=\"([^\"]*chkSelect)\"(?:(?!</tr>).)*>" + key + "1<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">" + key + "1</a>", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM ACTIVITY WHERE ACT_KEY = N'" + key + "1'")));

                client.Get("SalesBehavior/RelateActivityList.aspx?RelateModuleID=1&RelateKey=" + key + "C");
                Assert.Contains(">" + key + "2</a>", client.Html);
                Assert.Contains(">" + key + "3</a>", client.Html);
            }
        }
    }
}
