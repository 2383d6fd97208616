/*
 * Enters one cost for a new customer through CostTests and reads it back on the expense
 * statistics, filtered by its fee number. Search posts every filter field empty except the number
 * and state, so only those two narrow the list.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The expense statistics (Reports/ExpenseStatistics.aspx) over costs entered on CostInfo.</summary>
    [Collection("site")]
    public class ExpenseStatisticsTests
    {
        private readonly SiteFixture site;

        public ExpenseStatisticsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(WebFormsClient client, string feeNo, string status)
        {
            client.Get("Reports/ExpenseStatistics.aspx");
            return client.Post(new Dictionary<string, string> { { "txtOccurDateStart", "" }, { "txtOccurDateEnd", "" }, { "ddlExpenseStatus", status }, { "ddlExpenseType", "" },
                { "txtCustName", "" }, { "txtEmpName", "" }, { "txtContractNo", "" }, { "txtOppSubject", "" }, { "txtExpenseNo", feeNo }, { "txtExpenseDetails", "" }, { "btnSearch", "x" } });
        }

        [Fact]
        public void ExpenseStatistics_ListsEachLineOfTheCostsByState()
        {
            string name = "ES" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, name, "0755-58");
                // The amounts 80 and 25.5 are given as text. NewCost returns the fee number, which
                // every search then filters on.
                string feeNo = CostTests.NewCost(client, CostTests.Query(client, 2, name), name, "80", "25.5");

                string html = Search(client, feeNo, "");
                // The amount may be shown with trailing zeros: 80[.0]* accepts 80, 80.0 or 80.00.
                Assert.Matches("<td>" + name + "</td><td>" + feeNo + "</td><td>[^<]*</td><td>[^<]*</td><td>admin</td><td>[^<]*</td><td>80[.0]*</td>", html);
                // 25.50* accepts 25.5 or 25.50. The detail text is the name followed by 说明25.5.
                Assert.Matches("<td>25.50*</td><td>[^<]*</td><td>[^<]*</td><td>" + name + "说明25.5</td>", html);
                // A new cost is not in force: not among the costs in force.
                Assert.DoesNotContain("<td>" + feeNo + "</td>", Search(client, feeNo, "1"));
            }
        }
    }
}
