/*
 * Fills a fresh customer's service history and reads the service panel of the customer card
 * through a logged-in WebFormsClient. Three consultations are entered on RequestInfo and then one
 * complaint on ComplainInfo. The panel is expected to show only the newest three of these four
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The service panel of the customer card (ServiceGrid): the customer's newest three consultations and complaints,
    /// entered through the forms its buttons open, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ServiceGridTests
    {
        private readonly SiteFixture site;

        public ServiceGridTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ServiceGrid_ShowsTheNewestThreeRequestsAndComplaints()
        {
            string name = "服" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CustomerContactTests.NewCustomer(name);
                foreach (string subject in new[] { "咨询一", "咨询二", "咨询三" })
                {
                    client.Get("CustomerService/RequestInfo.aspx?op=new&reqKey=&custkey=" + cust);
                    client.Post(new Dictionary<string, string> { { "txtSummar", name + subject }, { "txtDesc", subject }, { "btnSave", "保存" } });
                    // Each consultation must save before the next, so the order of entry is known.
                    Assert.Contains("保存成功！", client.Html);
                }
                client.Get("CustomerService/ComplainInfo.aspx?op=new&custkey=" + cust);
                // A postback from the complaint type list comes first, as the list's automatic
                // postback would, before the full form is saved.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlComplaintType" }, { "ddlComplaintType", "1" }, { "ddlStatus", "1" } });
                client.Post(new Dictionary<string, string> { { "ddlComplaintType", "1" }, { "ddlObjectType", "1" }, { "ddlSource", "1" }, { "ddlStatus", "1" },
                    { "txtSubject", name + "投诉" }, { "txtObject", "售后部" }, { "btnSave", "保存" } });

                client.Get("CustomerResource/ServiceGrid.aspx?custkey=" + cust);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvServiceInfo\".*?</table>", RegexOptions.Singleline).Value;
                // Four entries exist but the panel shows three subject links.
                Assert.Equal(3, Regex.Matches(grid, "id=\"[^\"]*lbtnSubject\"").Count);
                Assert.Contains(name + "投诉", grid);
                // The complaint, entered last, is shown, and the first consultation, the oldest,
                // is the one left out.
                Assert.DoesNotContain(name + "咨询一", grid);
            }
        }
    }
}
