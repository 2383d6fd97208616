/*
 * Checks the customer and product market-analysis reports end to end over HTTP, with figures fixed
 * by seeded rows. The constructor deletes and reinserts two customers closed in mid-2030 and three
 * orders placed in February and March 2031, so every query over January to March 2031 has known
 * answers. Query builds a report control's date-range post, and Figures reads the report table
 * back as "period figure" strings that each test compares with an expected list. Some tests visit
 * a dialog and then put the client back on the report page before posting again, because the
 * dialog's choice is kept on the server and not in the posted form.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The market analysis reports (CustomerAnalysis and ProductAnalysis with the report controls, and
    /// the ReportData dialog): lost and active customers, a product's sales by month, a product picked in the product
    /// search dialog, the code's checks.
    /// </summary>
    [Collection("site")]
    public class MarketReportTests
    {
        private readonly SiteFixture site;

        /// <summary>
        /// xUnit makes a new instance for every test, so this reset runs before each one; the fixed
        /// keys are deleted first so the inserts succeed on reruns.
        /// </summary>
        public MarketReportTests(SiteFixture site)
        {
            this.site = site;
            // Old-generation customers and orders stay rows: no screen writes an order's effective date, and a customer's close date only
            // as the moment an order is saved (the months counted here are set ones); the product is entered on the product form.
            foreach (string sql in new[] {
                "DELETE FROM ORDERITEM WHERE ODIT_NO IN (N'MAO1', N'MAO2', N'MAO3')", "DELETE FROM ORDERMAST WHERE ODMT_NO IN (N'MAO1', N'MAO2', N'MAO3')",
                "DELETE FROM CUST WHERE CUST_KEY IN (N'900000101', N'900000102')", "DELETE FROM PRODUCT WHERE PROD_PROD_NO = N'MAP1'",
                "INSERT INTO CUST (CUST_KEY, CUS_STAT_CD, CUS_CLOSE_DT) VALUES (N'900000101', 1, '2030-06-01'), (N'900000102', 1, '2030-06-01')",
                // the customers whose orders other tests completed (closed) would count as lost too
                "UPDATE CUST SET CUS_CLOSE_DT = NULL WHERE CUS_CLOSE_DT IS NOT NULL AND CUST_KEY NOT IN (N'900000101', N'900000102')",
                "INSERT INTO ORDERMAST (ODMT_NO, ODMT_CUST_KEY, ODMT_EFFICIENT_DT) VALUES (N'MAO1', N'900000101', '2031-02-10'), (N'MAO2', N'900000102', '2031-02-20'), (N'MAO3', N'900000102', '2031-03-05')",
                "INSERT INTO ORDERITEM (ODIT_NO, ODIT_SEQ, ODIT_SKNO, ODIT_QTY, ODIT_STOT) VALUES (N'MAO1', 1, N'MAP1', 3, 300), (N'MAO2', 1, N'MAP1', 2, 200), (N'MAO3', 1, N'MAP1', 5, 500), (N'MAO3', 2, N'MAP0', 7, 700)" })
                SqlHelper.GetInstance().ExecuteNonquery(sql);
            // Only MAP1 is entered as a product. The MAP0 line on MAO3 (quantity 7, amount 700)
            // must stay out of MAP1's figures, and those numbers never appear in the expected
            // results below.
            PromotionFormTests.NewProduct(site.BaseUrl, "MAP1", "Report widget", "100");
        }

        /// <summary>The report's rows as "period figure", from the viewer's (or dialog's) table.</summary>
        private static List<string> Figures(string html, string id)
        {
            List<string> rows = new List<string>();
            // Takes everything from the element with the given id up to the first closing table
            // tag. With no such element the match is empty and an empty list is returned.
            string table = Regex.Match(html, "id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
            // Each match is a row whose first cell starts with 第 and a digit, followed lazily by
            // any other cells, up to the first cell holding only digits and dots; a row with 第2月
            // and 5 yields "第2月 5".
            foreach (Match m in Regex.Matches(table, "<td>(第\\d[^<]*)</td>(?:<td[^>]*>[^<]*</td>)*?<td[^>]*>([\\d.]+)</td>", RegexOptions.Singleline))
                rows.Add(m.Groups[1].Value + " " + m.Groups[2].Value);
            return rows;
        }

        private static Dictionary<string, string> Query(string control, string start, string end)
        {
            // Keys carry the control's prefix and a $, which is how fields inside that control are
            // named when posted, so one helper serves every report control on a page.
            return new Dictionary<string, string> { { control + "$txtStartDate", start }, { control + "$txtEndDate", end }, { control + "$btnQuery", "查询" } };
        }

        [Fact]
        public void CustomerAnalysis_CountsLostAndActiveCustomersByMonth_AndTheDialogShowsTheData()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Reports/CustomerAnalysis.aspx");
                // Lost: no order within the month (closed before it); both in January, 900000101 in March.
                client.Post(Query("RptCustLost", "2031-01-01", "2031-03-31"));
                // February has MAO1 for 900000101 and MAO2 for 900000102, one order per customer,
                // so no one is lost that month.
                Assert.Equal(new[] { "第1月 2", "第2月 0", "第3月 1" }, Figures(client.Html, "RptCustLost_rvMain"));

                // The menu postback with argument 1 comes before the query so that the
                // active-customer control is on the page when its fields are posted.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "1" } });
                client.Post(Query("RptCustActive", "2031-01-01", "2031-03-31"));
                // Active mirrors lost over these months: no orders in January, both customers in
                // February, and only 900000102 (MAO3) in March.
                Assert.Equal(new[] { "第1月 0", "第2月 2", "第3月 1" }, Figures(client.Html, "RptCustActive_rvMain"));

                // The URL holds no dates, so the figures expected here are those the active query
                // just left in this client's session; this step must follow that query.
                client.Get("MarketAnalysis/Reports/ReportData.aspx?ReportName=CustActive");
                Assert.Contains("<th scope=\"col\">活跃客户数量</th>", client.Html);
                Assert.Equal(new[] { "第1月 0", "第2月 2", "第3月 1" }, Figures(client.Html, "gvResult"));
            }
        }

        [Fact]
        public void CustomerAnalysis_ByCustomerGroupWithoutAGroup_GivesTheCodesMessage()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Reports/CustomerAnalysis.aspx");
                Dictionary<string, string> form = Query("RptCustLost", "2031-01-01", "2031-03-31");
                // Choosing type 1 with no customer group added makes the page show an alert
                // instead of rendering the report viewer, which the next two asserts check.
                form["RptCustLost$radlType"] = "1";
                client.Post(form);
                Assert.Contains("alert('请添加客户群！')", client.Html);
                Assert.DoesNotContain("id=\"RptCustLost_rvMain\"", client.Html);
            }
        }

        [Fact]
        public void ProductAnalysis_SingleProductQuantityAndAmountByMonth()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Reports/ProductAnalysis.aspx");
                // The product search dialog leaves its choice in the hidden field.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "3" } });
                Dictionary<string, string> form = Query("RptSingleProductSalesQuantity", "2031-01-01", "2031-03-31");
                // The product number is written straight into the hidden field, so no dialog round
                // trip is needed.
                form["RptSingleProductSalesQuantity$hfProductID"] = "MAP1";
                client.Post(form);
                // Worked numbers: nothing is sold in January, so 0; in February MAP1 sells 3 on
                // MAO1 and 2 on MAO2, giving 5; in March it sells 5 on MAO3.
                Assert.Equal(new[] { "第1月 0", "第2月 5", "第3月 5" }, Figures(client.Html, "RptSingleProductSalesQuantity_rvMain"));

                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "4" } });
                form = Query("RptSingleProductSaleroom", "2031-01-01", "2031-03-31");
                form["RptSingleProductSaleroom$hfProductID"] = "MAP1";
                client.Post(form);
                // Amounts come from the line totals: 300 + 200 = 500 in February and 500 in March,
                // while MAO3's 700 for MAP0 is not counted.
                Assert.Equal(new[] { "第1月 0", "第2月 500", "第3月 500" }, Figures(client.Html, "RptSingleProductSaleroom_rvMain"));

                // Like the customer dialog, this page shows the last query run in the session, so
                // it has to come after the amount query.
                client.Get("MarketAnalysis/Reports/ReportData.aspx?ReportName=SingleProductSaleroom");
                Assert.Equal(new[] { "第1月 0", "第2月 500", "第3月 500" }, Figures(client.Html, "gvResult"));
            }
        }

        [Fact]
        public void ProductAnalysis_AProductOfTheProductFormIsPickedInTheSearchDialog()
        {
            // A fresh number for each run keeps this product apart from other products and lets
            // the search below find only this one.
            string no = "MAP" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            PromotionFormTests.NewProduct(site.BaseUrl, no, "Picked " + no, "50");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string report = client.Get("MarketAnalysis/Reports/ProductAnalysis.aspx");
                // The report page and its address are kept so the client can be put back on them
                // after the dialog.
                System.Uri at = client.Location;
                Assert.Contains("linkPath=MarketAnalysis/Product/ProductSearch.aspx&amp;SearchType=SearchMult", report);   // 选择产品's dialog
                client.Get("MarketAnalysis/Product/ProductSearch.aspx?SearchType=SearchMult");
                client.Post(new Dictionary<string, string> { { "txtProdCD", no }, { "btnSearch", "查询" } });
                Assert.Contains(no, client.Html);
                // ctl02 is the grid's first data row, which the search above has narrowed down to
                // the new product.
                client.Post(new Dictionary<string, string> { { "gvProduct$ctl02$chkSingleSelect", "on" }, { "btnSelect", "选择" } });
                Assert.Contains("window.close();", client.Html);
                // Html and Location are set by reflection to put the client back on the report
                // page. The dialog's choice is not part of the next post, so the option expected
                // afterwards can only come from state the server kept.
                typeof(WebFormsClient).GetProperty("Html").SetValue(client, report);
                typeof(WebFormsClient).GetProperty("Location").SetValue(client, at);
                client.Post(new Dictionary<string, string> { { "RptProductSalesQuantity$btnAdd", "选择产品" } });
                Assert.Contains("<option value=\"" + no + "\">Picked " + no + "</option>", client.Html);
            }
        }

        [Fact]
        public void ProductAnalysis_WithoutAProduct_GivesTheCodesMessages()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Reports/ProductAnalysis.aspx");
                // Querying the multi-product control with no product added gives its own alert.
                client.Post(new Dictionary<string, string> { { "RptProductSalesQuantity$btnQuery", "查询" } });
                Assert.Contains("alert('请添加产品！')", client.Html);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "menuNav" }, { "__EVENTARGUMENT", "3" } });
                // The single-product control gives a different alert when its hidden field holds
                // no product.
                client.Post(new Dictionary<string, string> { { "RptSingleProductSalesQuantity$btnQuery", "查询" } });
                Assert.Contains("alert('请选择一个产品！')", client.Html);
            }
        }
    }
}
