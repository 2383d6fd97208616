/*
 * Makes a customer owned by the logged-in user and enters two opportunities for it in different
 * stages. It then saves an advanced search for module 30020 that matches their shared name and
 * picks it on SelectOpportunity.aspx to list them. Deleting the tracking-stage opportunity is
 * refused and the other one is removed, and the SALES_REFERRL count for the customer confirms one
 * is left. Choosing the remaining one closes the window.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>The opportunity selection (SelectOpportunity, through a saved query of module 30020): opportunities listed, one chosen,
    /// one deleted, and one in the tracking stage refused with the code's message, over HTTP.</summary>
    [Collection("site")]
    public class SelectOpportunityTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public SelectOpportunityTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Box(string html, string subject)
        {
            // The pattern takes the checkbox whose name ends in ckbSelect, from the row that shows
            // the subject as link text.
            return Regex.Match(html, "name=\"([^\"]*ckbSelect)\"(?:(?!</tr>).)*>" + subject + "<", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void Opportunities_ListedByASavedQuery_ChosenAndDeleted_OneInTrackingKept()
        {
            string name = "选" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                // Two opportunities entered on OpportunityInfo, the first in the tracking stage (1), the second in the first stage (0).
                foreach (string stage in new[] { "1", "0" })
                {
                    client.Get("SalesBehavior/OpportunityInfo.aspx?op=new&key=&custkey=" + cust + "&saleskey=");
                    // The subjects differ only in their last character, so the shared name prefix
                    // matches both.
                    client.Post(new Dictionary<string, string> { { "txtSubject", name + (stage == "1" ? "甲" : "乙") }, { "ddlPresentStage", stage }, { "btnSave", "保存" } });
                    Assert.Contains("保存成功！", client.Html);
                }

                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30020");
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                // The saved query's id is read from the option whose text is the query's name.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
                client.Get("SalesBehavior/SelectOpportunity.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                Assert.Contains(">" + name + "甲</a>", client.Html);
                Assert.Contains(">" + name + "乙</a>", client.Html);

                client.Post(new Dictionary<string, string> { { Box(client.Html, name + "甲"), "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('该资料的状态已被改变！')", client.Html);
                client.Post(new Dictionary<string, string> { { Box(client.Html, name + "乙"), "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">" + name + "乙</a>", client.Html);
                // One row is left for the customer: the tracking-stage opportunity whose deletion
                // was refused.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM SALES_REFERRL WHERE SRF_CUST_KEY = N'" + cust + "'")));

                // The postback target is read, between its escaped quotes, from the first link
                // whose control name ends in SubTitil.
                string link = Regex.Match(client.Html, "__doPostBack\\(&#39;([^&]*SubTitil)&#39;").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link } });
                Assert.Contains("CloseWindow()", client.Html);
            }
        }
    }
}
