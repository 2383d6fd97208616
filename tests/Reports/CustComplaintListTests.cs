/*
 * Posts the complaint report's filters over two complaints entered through
 * ComplaintTests.NewComplaint, both with a random tag in the customer name. Search starts from an
 * empty status and the search button, then lays the test's fields over them, so only the filters
 * named in a call are posted. The first search sets every filter to values both complaints meet.
 * Each later search changes a single filter so that both complaints drop out.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerService;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The customer complaints report (Reports/CustComplaintList.aspx) on complaints entered in ComplainInfo.</summary>
    [Collection("site")]
    public class CustComplaintListTests
    {
        private readonly SiteFixture site;

        public CustComplaintListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(WebFormsClient client, Dictionary<string, string> fields)
        {
            client.Get("Reports/CustComplaintList.aspx");
            Dictionary<string, string> form = new Dictionary<string, string> { { "ddlStatus", "" }, { "btnSearch", "x" } };
            // The indexer lets a test's ddlStatus replace the default rather than clash with it.
            foreach (KeyValuePair<string, string> f in fields) form[f.Key] = f.Value;
            return client.Post(form);
        }

        [Fact]
        public void CustComplaintList_ListsTheComplaintsAndItsFiltersNarrowThem()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            string today = DateTime.Now.ToString("yyyy-MM-dd"), tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("保存成功", ComplaintTests.NewComplaint(client, "投诉甲" + tag, "报客甲" + tag));
                Assert.Contains("保存成功", ComplaintTests.NewComplaint(client, "投诉乙" + tag, "报客乙" + tag));

                // The customer name matches on the tag alone, so both complaints show. Today's
                // date, type 1 and handler admin all fit them as well.
                string html = Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "txtStartDT", today }, { "txtEndDT", today }, { "ddlType", "1" }, { "txtDealler", "admin" } });
                // The row must show the type 服务投诉, the state 处理中, and admin in both person
                // columns.
                Assert.Matches("<td>报客甲" + tag + "</td><td>[^<]*</td><td>服务投诉</td><td>处理中</td><td>admin</td><td>admin</td>", html);
                Assert.Contains("报客乙" + tag, html);

                // The full customer name narrows the list to one complaint.
                html = Search(client, new Dictionary<string, string> { { "txtCustName", "报客甲" + tag } });
                Assert.Contains("报客甲" + tag, html);
                Assert.DoesNotContain("报客乙" + tag, html);
                // tag + "</td>" matches only a cell ending in the tag. Each search from here keeps
                // the tag and changes one filter: start tomorrow, type 0, handler nobody, status
                // 2.
                Assert.DoesNotContain(tag + "</td>", Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "txtStartDT", tomorrow } }));
                Assert.DoesNotContain(tag + "</td>", Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "ddlType", "0" } }));
                Assert.DoesNotContain(tag + "</td>", Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "txtDealler", "nobody" } }));
                Assert.DoesNotContain(tag + "</td>", Search(client, new Dictionary<string, string> { { "txtCustName", tag }, { "ddlStatus", "2" } }));
            }
        }
    }
}
