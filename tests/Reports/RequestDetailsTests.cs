/*
 * Enters two consultations for two new customers whose names share a random tag, then searches the
 * consultation details report with different filters. Search starts from an empty ddlStatus plus
 * the search button and lets each call add or override fields, so the searches differ only in what
 * the test passes.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The consultation details report (Reports/RequestDetails.aspx) on consultations entered in RequestInfo.</summary>
    [Collection("site")]
    public class RequestDetailsTests
    {
        private readonly SiteFixture site;

        public RequestDetailsTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Opens the new consultation form for the customer key and fails the test unless the save
        /// message comes back.
        /// </summary>
        private static void NewRequest(WebFormsClient client, string custKey, string subject)
        {
            client.Get("CustomerService/RequestInfo.aspx?op=new&reqKey=&custkey=" + custKey);
            Assert.Contains("保存成功！", client.Post(new Dictionary<string, string> { { "txtSummar", subject }, { "txtDesc", subject }, { "btnSave", "保存" } }));
        }

        private static string Search(WebFormsClient client, Dictionary<string, string> fields)
        {
            client.Get("Reports/RequestDetails.aspx");
            Dictionary<string, string> form = new Dictionary<string, string> { { "ddlStatus", "" }, { "btnSearch", "x" } };
            // The caller's keys overwrite the defaults, so a caller can also set ddlStatus.
            foreach (KeyValuePair<string, string> f in fields) form[f.Key] = f.Value;
            return client.Post(form);
        }

        [Fact]
        public void RequestDetails_ListsTheConsultationsAndItsFiltersNarrowThem()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            string today = DateTime.Now.ToString("yyyy-MM-dd"), tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewRequest(client, CreateCustomerTests.NewCustomer(client, "询甲" + tag, "0755-48"), "主题甲" + tag);
                NewRequest(client, CreateCustomerTests.NewCustomer(client, "询乙" + tag, "0755-48"), "主题乙" + tag);

                // The tag alone matches both customers. The first row's cells are checked in
                // order: name, two free cells, the 处理中 status, admin twice, a free cell, then the
                // subject.
                string html = Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "txtRequestDateStart", today }, { "txtRequestDateEnd", today }, { "txtProcessedBy", "admin" } });
                Assert.Matches("<td>询甲" + tag + "</td><td>[^<]*</td><td>[^<]*</td><td>处理中</td><td>admin</td><td>admin</td><td>[^<]*</td><td>主题甲" + tag + "</td>", html);
                Assert.Contains("询乙" + tag, html);

                html = Search(client, new Dictionary<string, string> { { "txtCustName", "询甲" + tag } });
                Assert.Contains("询甲" + tag, html);
                Assert.DoesNotContain("询乙" + tag, html);
                // Every cell of this run ends in the tag, so tag + </td> is absent only when no
                // row of this run came back. A start date of tomorrow, request type 2 and the
                // handler nobody must each exclude both consultations.
                Assert.DoesNotContain(tag + "</td>", Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "txtRequestDateStart", tomorrow } }));
                Assert.DoesNotContain(tag + "</td>", Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "ddlRequestType", "2" } }));
                Assert.DoesNotContain(tag + "</td>", Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "txtProcessedBy", "nobody" } }));
            }
        }
    }
}
