using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>048: the payments profile (Reports/PaidProfile.aspx) over the orders of DealDoneListTests.Orders. Their contracts
    /// and remittances stand as rows: the contract screens that enter them are not in the build.</summary>
    [Collection("site")]
    public class PaidProfileTests
    {
        private readonly SiteFixture site;

        public PaidProfileTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Contracts {prefix}C1 (100, paid in full in cash) and {prefix}C2 (200, 50 paid by transfer) of orders {prefix}1 and {prefix}2.</summary>
        internal static void Contracts(WebFormsClient client, string prefix, string name)
        {
            DealDoneListTests.Orders(prefix, CreateCustomerTests.NewCustomer(client, name, "0755-56"));
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM SALES_CONT_REMIT WHERE SCR_SC_NO LIKE N'" + prefix + "%'; DELETE FROM SALES_CONTRACT WHERE SC_NO LIKE N'" + prefix + "%';"
                + " INSERT INTO SALES_CONTRACT (SC_NO, SC_ORDER_NO, SC_TOTAL_AMT) VALUES (N'" + prefix + "C1', N'" + prefix + "1', 100), (N'" + prefix + "C2', N'" + prefix + "2', 200);"
                + " INSERT INTO SALES_CONT_REMIT (SCR_SC_NO, SCR_REMIT_DT, SCR_REMIT_AMT, SCR_PAY_METHOD, SCR_CREATE_BY) VALUES (N'" + prefix + "C1', GETDATE(), 100, 1, N'1'), (N'" + prefix + "C2', GETDATE(), 50, 2, N'1')");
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
                Contracts(client, "PPO-", name);
                string paid = Search(client, name, "1");
                Assert.Matches("<td>" + name + "</td><td>PPO-1</td><td>[^<]*</td><td>admin</td><td>100[.0]*</td><td>[^<]*</td><td>100[.0]*</td><td>0[.0]*</td>", paid);
                Assert.DoesNotContain("PPO-2", paid);

                string partly = Search(client, name, "3");
                Assert.Matches("<td>PPO-2</td><td>[^<]*</td><td>admin</td><td>200[.0]*</td><td>[^<]*</td><td>50[.0]*</td><td>150[.0]*</td>", partly);
                Assert.DoesNotContain("PPO-1", partly);
                Assert.DoesNotContain("PPO-", Search(client, name, "2"));
            }
        }
    }
}
