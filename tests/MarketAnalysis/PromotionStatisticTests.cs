using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>The promotion statistic (MarketAnalysis/Promotion/Default.aspx): per customer group, who bought the promotion's products in the period.</summary>
    [Collection("site")]
    public class PromotionStatisticTests
    {
        private readonly SiteFixture site;

        public PromotionStatisticTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void EachCustomerGroupShowsItsBuyersQuantityAndAmountInThePeriod()
        {
            string tag = System.Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The customers (CreateCustomer), their groups (CreateCustomerGroup) and the promotion of product PF{tag} (its form).
                string c1 = CustomerResource.CreateCustomerTests.NewCustomer(client, "PS" + tag + "一甲", "0755-1"), c2 = CustomerResource.CreateCustomerTests.NewCustomer(client, "PS" + tag + "一乙", "0755-2"),
                    c3 = CustomerResource.CreateCustomerTests.NewCustomer(client, "PS" + tag + "二丙", "0755-3");
                string one = CustomerGroupTests.NewGroup(client, "Promo group one " + tag, "PS" + tag + "一"), two = CustomerGroupTests.NewGroup(client, "Promo group two " + tag, "PS" + tag + "二");
                string prom = PromotionFormTests.Enter(client, tag, "统" + tag);
                // Old-generation orders with their effective dates: no screen writes ORDERMAST's effective date.
                // c1 buys the promoted product and another; c3 on the last day; c2 only after the period.
                foreach (string sql in new[] {
                    "INSERT INTO ORDERMAST (ODMT_NO, ODMT_CUST_KEY, ODMT_EFFICIENT_DT) VALUES (N'PSO1{0}', N'" + c1 + "', '2034-02-10 15:00'), (N'PSO2{0}', N'" + c3 + "', '2034-03-31 10:00'), (N'PSO3{0}', N'" + c2 + "', '2034-04-01')",
                    "INSERT INTO ORDERITEM (ODIT_NO, ODIT_SEQ, ODIT_SKNO, ODIT_QTY, ODIT_STOT) VALUES (N'PSO1{0}', 1, N'PF{0}', 3, 300), (N'PSO1{0}', 2, N'PSP2', 1, 50), (N'PSO2{0}', 1, N'PF{0}', 2, 200), (N'PSO3{0}', 1, N'PF{0}', 9, 900)" })
                    SqlHelper.GetInstance().ExecuteNonquery(string.Format(sql, tag));

                client.Get("MarketAnalysis/Promotion/Default.aspx?PromoId=" + prom + "&CustGroupKey=" + one + "," + two + "&StartDT=2034-01-01&EndDT=2034-03-31");
                string report = Regex.Match(client.Html, "id=\"rvMain\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains("<th>CustGroupName</th><th>CustCount</th><th>BuyerCount</th><th>SalesQuantity</th><th>SalesAmount</th>", report);
                Assert.Matches("<td>Promo group one " + tag + "</td><td>2</td><td>1</td><td>3</td><td>300[.0]*</td>", report);
                Assert.Matches("<td>Promo group two " + tag + "</td><td>1</td><td>1</td><td>2</td><td>200[.0]*</td>", report);
            }
        }
    }
}
