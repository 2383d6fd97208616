using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>The promotion statistic (066's MarketAnalysis/Promotion/Default.aspx): per customer group, who bought the promotion's products in the period.</summary>
    [Collection("site")]
    public class PromotionStatisticTests
    {
        private readonly SiteFixture site;

        public PromotionStatisticTests(SiteFixture site)
        {
            this.site = site;
            // Promotions, customer groups, old-generation customers and orders: no screen in the site enters them yet.
            foreach (string sql in new[] {
                "DELETE FROM ORDERITEM WHERE ODIT_NO IN (N'PSO1', N'PSO2', N'PSO3')", "DELETE FROM ORDERMAST WHERE ODMT_NO IN (N'PSO1', N'PSO2', N'PSO3')",
                "DELETE FROM CUST_CUST_GRP_REL WHERE CGR_GRP_KEY IN (661, 662)", "DELETE FROM CUSTOMER_GROUP WHERE CG_CUST_GRP_KEY IN (661, 662)",
                "DELETE FROM CUST WHERE CUST_KEY IN (N'PSC1', N'PSC2', N'PSC3')", "DELETE FROM PROMO_PROD_REL WHERE PPD_PROM_ID = 66",
                "INSERT INTO CUSTOMER_GROUP (CG_CUST_GRP_KEY, CG_GRP_DESC, CG_GRP_TYP) VALUES (661, N'Promo group one', 0), (662, N'Promo group two', 0)",
                "INSERT INTO CUST (CUST_KEY, CUS_STAT_CD) VALUES (N'PSC1', 1), (N'PSC2', 1), (N'PSC3', 1)",
                "INSERT INTO CUST_CUST_GRP_REL (CGR_GRP_KEY, CGR_CUST_KEY) VALUES (661, N'PSC1'), (661, N'PSC2'), (662, N'PSC3')",
                "INSERT INTO PROMO_PROD_REL (PPD_PROM_ID, PPD_PROD_CD) VALUES (66, N'PSP1')",
                // PSC1 buys the promoted product and another; PSC3 on the last day; PSC2 only after the period.
                "INSERT INTO ORDERMAST (ODMT_NO, ODMT_CUST_KEY, ODMT_EFFICIENT_DT) VALUES (N'PSO1', N'PSC1', '2034-02-10 15:00'), (N'PSO2', N'PSC3', '2034-03-31 10:00'), (N'PSO3', N'PSC2', '2034-04-01')",
                "INSERT INTO ORDERITEM (ODIT_NO, ODIT_SEQ, ODIT_SKNO, ODIT_QTY, ODIT_STOT) VALUES (N'PSO1', 1, N'PSP1', 3, 300), (N'PSO1', 2, N'PSP2', 1, 50), (N'PSO2', 1, N'PSP1', 2, 200), (N'PSO3', 1, N'PSP1', 9, 900)" })
                SqlHelper.GetInstance().ExecuteNonquery(sql);
        }

        [Fact]
        public void EachCustomerGroupShowsItsBuyersQuantityAndAmountInThePeriod()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Promotion/Default.aspx?PromoId=66&CustGroupKey=661,662&StartDT=2034-01-01&EndDT=2034-03-31");
                string report = Regex.Match(client.Html, "id=\"rvMain\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains("<th>CustGroupName</th><th>CustCount</th><th>BuyerCount</th><th>SalesQuantity</th><th>SalesAmount</th>", report);
                Assert.Matches("<td>Promo group one</td><td>2</td><td>1</td><td>3</td><td>300[.0]*</td>", report);
                Assert.Matches("<td>Promo group two</td><td>1</td><td>1</td><td>2</td><td>200[.0]*</td>", report);
            }
        }
    }
}
