/*
 * Checks the payments profile report's paid-status filter against two orders, one paid in full and
 * one paid in part. Contracts builds the orders through DealDoneListTests.Orders and, inside its
 * callback, gives each order a contract and a first remittance. Search then posts the report's
 * form filtered to today and to the customer's name, so only this run's orders can match. The test
 * compares each row's cells and checks that each status value keeps the other order out.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The payments profile (Reports/PaidProfile.aspx) over the orders of DealDoneListTests.Orders. Their contracts
    /// and remittances stand as rows: the contract screens that enter them are not in the build.</summary>
    [Collection("site")]
    public class PaidProfileTests
    {
        /// <summary>
        /// Shared xUnit collection fixture; each test logs its client in against its BaseUrl.
        /// </summary>
        private readonly SiteFixture site;

        public PaidProfileTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Orders 1 and 2 in force of DealDoneListTests.Orders, each made a contract on ContractInfo before its confirmation: the
        /// first's (100) paid in full in cash, the second's (200) 50 by transfer, on ContractRemitInfo today; the orders' numbers.</summary>
        internal static string[] Contracts(WebFormsClient client, string prefix, string name)
        {
            return DealDoneListTests.Orders(client, prefix, NewOrderTests.OwnedCustomer(client, name), nos =>
            {
                string query = NewOrderTests.OrderQuery(client, name);
                // Each tuple is order number, contract amount, ddlPayMethod value and amount
                // remitted: 100 of 100 leaves nothing due on the first order, and 50 of 200 leaves
                // 150 on the second.
                foreach (string[] c in new[] { new[] { nos[0], "100", "1", "100" }, new[] { nos[1], "200", "2", "50" } })
                {
                    ContractTests.NewContract(client, query, c[0], name + c[0], c[1]);
                    // The contract is found by its order number, and its lowest SCP_KEY is taken
                    // as the payment item to remit against; MIN yields one value even if the
                    // contract has several items.
                    string no = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT SC_NO FROM SALES_CONTRACT WHERE SC_ORDER_NO = N'" + c[0] + "'"));
                    string item = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT MIN(SCP_KEY) FROM SALES_CONT_PAY WHERE SCP_SC_NO = N'" + no + "'"));
                    client.Get("SalesBehavior/ContractRemitInfo.aspx?op=1&SCP_KEY=" + item + "&ContractNo=" + no);
                    // The pay date is today, and txtPayAcount carries the amount remitted.
                    client.Post(new Dictionary<string, string> { { "ddlPayMethod", c[2] }, { "txtPayDate", DateTime.Now.ToString("yyyy-MM-dd") }, { "txtPayAcount", c[3] }, { "btnSave", "保存" } });
                }
            });
        }

        private static string Search(WebFormsClient client, string name, string status)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            client.Get("Reports/PaidProfile.aspx");
            return client.Post(new Dictionary<string, string> { { "txtOrderDateStart", today }, { "txtOrderDateEnd", today }, { "txtCustName", name }, { "txtOrderNo", "" }, { "txtSalesPerson", "" }, { "ddlPaidStatus", status }, { "btnSearch", "x" } });
        }

        [Fact]
        public void PaidProfile_SplitsTheOrdersByHowMuchIsPaid()
        {
            string name = "PP" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos = Contracts(client, "PPO-", name);
                // Status "1" must list the first order with 100 contracted, 100 paid and 0 left;
                // [.0]* lets 100, 100.0 or 100.00 match.
                string paid = Search(client, name, "1");
                Assert.Matches("<td>" + name + "</td><td>" + nos[0] + "</td><td>[^<]*</td><td>admin</td><td>100[.0]*</td><td>[^<]*</td><td>100[.0]*</td><td>0[.0]*</td>", paid);
                Assert.DoesNotContain(nos[1], paid);

                // Status "3" must list the second order: 200 contracted, 50 paid, and 150 left
                // (200 − 50).
                string partly = Search(client, name, "3");
                Assert.Matches("<td>" + nos[1] + "</td><td>[^<]*</td><td>admin</td><td>200[.0]*</td><td>[^<]*</td><td>50[.0]*</td><td>150[.0]*</td>", partly);
                Assert.DoesNotContain(nos[0], partly);
                // Status "2" lists neither order, so no cell of this run carries the PPO- prefix.
                Assert.DoesNotContain("PPO-", Search(client, name, "2"));
            }
        }
    }
}
