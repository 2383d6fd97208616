using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>048: the deals done report (Reports/DealDoneList.aspx). The sales orders stand as rows: the order
    /// screens that write SALES_ORDER are not in the build; the customer is entered on CreateCustomer.</summary>
    [Collection("site")]
    public class DealDoneListTests
    {
        private readonly SiteFixture site;

        public DealDoneListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Orders {prefix}1 and {prefix}2 of the customer by the administrator, in force today (100 and 200, a product
        /// each), and {prefix}3 (400) not yet in force.</summary>
        internal static void Orders(string prefix, string custKey)
        {
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery("DELETE FROM SALES_ORDER_DETAIL WHERE SOD_ORDER_NO LIKE N'" + prefix + "%'; DELETE FROM SALES_ORDER WHERE SO_ORDER_NO LIKE N'" + prefix + "%'");
            string[][] orders = { new[] { "1", "100", "GETDATE()" }, new[] { "2", "200", "GETDATE()" }, new[] { "3", "400", "NULL" } };
            foreach (string[] o in orders)
            {
                db.ExecuteNonquery("INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_CUST_KEY, SO_SALES_NO, SO_EMP_NO, SO_TOTAL, SO_EFFECTDT) VALUES (N'"
                    + prefix + o[0] + "', GETDATE(), N'" + custKey + "', N'1', N'1', " + o[1] + ", " + o[2] + ")");
                db.ExecuteNonquery("INSERT INTO SALES_ORDER_DETAIL (SOD_ORDER_NO, SOD_PROD_NO, SOD_PROD_NAME, SOD_ORDER_QTY, SOD_REAL_PRICE) VALUES (N'"
                    + prefix + o[0] + "', N'" + prefix + "P" + o[0] + "', N'" + prefix + "prod" + o[0] + "', 2, " + o[1] + " / 2)");
            }
        }

        [Fact]
        public void DealDoneList_SumsTheOrdersInForceByCustomerAndSalesman()
        {
            string name = "DD" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Orders("DDO-", CreateCustomerTests.NewCustomer(client, name, "0755-51"));
                client.Get("Reports/DealDoneList.aspx");
                string html = client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtEscOwner", "admin" }, { "btnSearch", "x" } });
                Assert.Matches("<td>" + name + "</td><td>admin</td><td>2</td><td>300[.0]*</td>", html);

                client.Get("Reports/DealDoneList.aspx");
                Assert.DoesNotContain(name, client.Post(new Dictionary<string, string> { { "txtStartDT", today }, { "txtEndDT", today }, { "txtEscOwner", "nobody" }, { "btnSearch", "x" } }));
            }
        }
    }
}
