/*
 * Lists today's new customers by creator and exports them. Search only builds the form, so each
 * caller must GET the page first. The export post reuses the page left by the preceding search.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The new customers report (Reports/NewCustList.aspx) over customers entered on CreateCustomer.</summary>
    [Collection("site")]
    public class NewCustListTests
    {
        private readonly SiteFixture site;

        public NewCustListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static Dictionary<string, string> Search(string createdBy)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // txtCreatedBy takes part of a name: "adm" finds customers listed as created by admin.
            return new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtEscOwner", "" }, { "txtCreatedBy", createdBy }, { "btnSearch", "x" } };
        }

        [Fact]
        public void NewCustList_ListsTheCustomersCreatedInTheRangeAndExportsThem()
        {
            string name = "NC" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, name + "甲", "0755-11");
                CreateCustomerTests.NewCustomer(client, name + "乙", "0755-12");

                client.Get("Reports/NewCustList.aspx");
                string html = client.Post(Search("adm"));
                Assert.Matches("<td>" + name + "甲</td><td>[^<]*</td><td>[^<]*</td><td>admin</td>", html);
                Assert.Contains("<td>" + name + "乙</td>", html);

                // The export is posted right after the search on the same page state, so it
                // carries that search's rows.
                string excel = client.Post(new Dictionary<string, string> { { "btnExportToExcel", "x" } });
                // The export (GB2312 text) has both rows under its translated captions.
                Assert.Equal(3, excel.Split(new[] { name }, StringSplitOptions.None).Length);
                Assert.DoesNotContain("Report_CreatedBy", excel);

                // A fresh GET is needed before the next search, because the last reply was the
                // export, not the page.
                client.Get("Reports/NewCustList.aspx");
                Assert.DoesNotContain(name, client.Post(Search("nobody")));
            }
        }
    }
}
