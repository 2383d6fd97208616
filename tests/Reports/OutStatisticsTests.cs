using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>048: the visits-out statistics (Reports/OutStatistics.aspx). The visits stand as rows (TRACK_CONTACT_OUT):
    /// the visit form that enters them is not in the build; the customer is entered on CreateCustomer.</summary>
    [Collection("site")]
    public class OutStatisticsTests
    {
        private readonly SiteFixture site;

        public OutStatisticsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(WebFormsClient client, string status, string joiners)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            client.Get("Reports/OutStatistics.aspx");
            return client.Post(new Dictionary<string, string> { { "txtOutDateStart", today }, { "txtOutDateEnd", today }, { "ddlOutStatus", status }, { "txtCustName", "" },
                { "txtEmpName", "" }, { "txtJoiners", joiners }, { "txtCCM", "" }, { "txtAddress", "" }, { "txtCCMTel", "" }, { "txtSubject", "OS-" }, { "txtRemark", "" }, { "btnSearch", "x" } });
        }

        [Fact]
        public void OutStatistics_ListsTheVisitsWithTheirJoiners()
        {
            string name = "OS" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-57");
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM MULTI_SELECT WHERE MS_RALATION_KEY LIKE N'OSV-%'; DELETE FROM TRACK_CONTACT_OUT WHERE SLO_KEY LIKE N'OSV-%';"
                    + " INSERT INTO TRACK_CONTACT_OUT (SLO_KEY, SLO_CUST_KEY, SLO_CCM_NAME, SLO_CCM_PHONE, SLO_EMP_NO, SLO_LEAD_DT, SLO_SUBJECT, SLO_STATUS) VALUES"
                    + " (N'OSV-1', N'" + cust + "', N'王经理', N'0755-1', N'1', GETDATE(), N'OS-demo', 1), (N'OSV-2', N'" + cust + "', N'李经理', N'0755-2', N'1', GETDATE(), N'OS-contract', 1),"
                    + " (N'OSV-3', N'" + cust + "', N'张经理', N'0755-3', N'1', GETDATE(), N'OS-draft', 0);"
                    + " INSERT INTO MULTI_SELECT (MS_RALATION_CLASS, MS_RALATION_KEY, MS_SELECT_KEY, MS_SELECT_NM) VALUES (N'TrackContactOutJoin', N'OSV-2', N'1', N'admin')");

                string html = Search(client, "1", "");
                Assert.Matches("<td>OSV-1</td><td>[^<]*</td><td>admin</td><td></td><td>" + name + "</td><td>王经理</td><td>0755-1</td><td>已生效</td><td>OS-demo</td>", html);
                Assert.Contains("<td>admin</td><td>admin</td><td>" + name + "</td><td>李经理</td>", html);
                Assert.DoesNotContain("OS-draft", html);

                html = Search(client, "", "adm");
                Assert.Contains("OS-contract", html);
                Assert.DoesNotContain("OS-demo", html);
            }
        }
    }
}
