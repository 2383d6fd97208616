/*
 * Builds two contracts for a new customer through PaidProfileTests.Contracts and reads their
 * payments back on the payment details. Search filters on the customer name and on payments dated
 * today, with every other filter empty, so payment method and paid state are the only filters that
 * vary.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The payment details (Reports/PaidDetails.aspx) over the contracts of PaidProfileTests.Contracts.</summary>
    [Collection("site")]
    public class PaidDetailsTests
    {
        private readonly SiteFixture site;

        public PaidDetailsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(WebFormsClient client, string name, string payMethod, string status)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            client.Get("Reports/PaidDetails.aspx");
            return client.Post(new Dictionary<string, string> { { "txtPaidDateStart", today }, { "txtPaidDateEnd", today }, { "txtOrderDateStart", "" }, { "txtOrderDateEnd", "" },
                { "txtCustName", name }, { "txtOrderNo", "" }, { "txtEmpName", "" }, { "txtPaidCreator", "" }, { "ddlPayMethod", payMethod }, { "ddlPaidStatus", status }, { "btnSearch", "x" } });
        }

        [Fact]
        public void PaidDetails_ListsEachPaymentByMethodAndPaidState()
        {
            string name = "PD" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos = PaidProfileTests.Contracts(client, "PDO-", name);
                // With no method or state set, both payments show: 100 in cash on nos[0] and 50 by
                // transfer on nos[1].
                string all = Search(client, name, "", "");
                Assert.Matches("<td>" + nos[0] + "</td><td>[^<]*</td><td>admin</td><td>[^<]*</td><td>现金</td><td>admin</td><td>100[.0]*</td>", all);
                Assert.Matches("<td>" + nos[1] + "</td><td>[^<]*</td><td>admin</td><td>[^<]*</td><td>转账</td><td>admin</td><td>50[.0]*</td>", all);

                // Method 2 keeps the transfer payment and drops the cash one.
                string transfer = Search(client, name, "2", "");
                Assert.DoesNotContain(nos[0], transfer);
                Assert.Contains("<td>" + nos[1] + "</td>", transfer);
                Assert.DoesNotContain(nos[1], Search(client, name, "", "1"));   // only paid in full
            }
        }
    }
}
