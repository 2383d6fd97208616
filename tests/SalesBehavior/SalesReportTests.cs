/*
 * Enters orders directly through OrderBLL for customers created over HTTP. It then runs the sales
 * report by posting its ctl02 query fields and reads the result tables with all whitespace
 * stripped. xUnit builds a new instance for each test, so the constructor re-enters the three
 * fixed orders every time. The group test stands in for the group dialog by restoring the report
 * page into the client before posting its add button.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The sales report (SalesReport with the query panel for the sales totals) and its report data dialog
    /// (ReportDataDetail). Orders are entered through OrderBLL, their customer on CreateCustomer.
    /// </summary>
    [Collection("site")]
    public class SalesReportTests
    {
        private readonly SiteFixture site;

        public SalesReportTests(SiteFixture site)
        {
            this.site = site;
            string cust;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                cust = CreateCustomerTests.NewCustomer(client, "Report customer", "0755-77");
            // Each entry is order number, date and amount: February's two orders give 150 and
            // March's one gives 45, the figures the first test expects.
            foreach (string[] o in new[] { new[] { "SRT-O1", "2032-02-10", "120" }, new[] { "SRT-O2", "2032-02-25", "30" }, new[] { "SRT-O3", "2032-03-05", "45" } })
                Order(o, cust);
        }

        private static void Order(string[] o, string cust)
        {
            // The number's items and header are deleted first, so the same order number can be
            // entered again on every run.
            SqlHelper.GetInstance().ExecuteNonqueryWithParam("DELETE FROM ORDERITEM WHERE ODIT_NO = @p; DELETE FROM ORDERMAST WHERE ODMT_NO = @p", new SqlParameter("@p", o[0]));
            DataTable items = new DataTable();
            foreach (string c in new[] { "PRODUCTNUMBER", "PRODUCTNAME", "PRODUCTSPEC", "PRODUCTPRICE", "PRODUCTUNIT", "PRODUCTQTY", "PRODUCTUNITFLAG", "PRODUCTDIS", "PRODUCTTOTAL" })
                items.Columns.Add(c);
            // The single item's price and total are both the order's amount, so the order totals
            // exactly that amount.
            items.Rows.Add("P-01", "Printer", "", o[2], "pc", "1", "false", "1", o[2]);
            // insertOrder's result is asserted, so a failed insert stops here instead of showing
            // up as a wrong report figure.
            Assert.True(new OrderBLL().insertOrder(o[0], "", "", cust, cust, "", "", "", "", "", "1", 1, 0, 1, 1, 0, o[1], items));
        }

        private static string Table(string html, string id)
        {
            // Everything from the element's id to the first </table> is taken and every whitespace
            // run is removed, so cells can be compared as "<td>2月份</td><td>150" whatever the
            // HTML's layout.
            return Regex.Replace(Regex.Match(html, "id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value, "\\s+", "");
        }

        [Fact]
        public void SalesTotalsByMonth_ShowInTheReport_AndInTheDataDialog()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SalesBehavior/Reports/SalesReport.aspx?type=order");
                client.Post(new Dictionary<string, string> { { "ctl02$txtStartDate", "2032-02-01" }, { "ctl02$txtEndDate", "2032-03-31" }, { "btnReport", "查询" } });
                Assert.Contains("<td>2月份</td><td>150", Table(client.Html, "rvResutl"));
                Assert.Contains("<td>3月份</td><td>45", Table(client.Html, "rvResutl"));

                client.Get("SalesBehavior/Reports/ReportDataDetail.aspx");
                string data = Table(client.Html, "gvDataDetail");
                // The header cells carry scope="col", which is removed before the header row is
                // compared.
                Assert.Contains("<th>周期</th><th>总计金额</th>", data.Replace("scope=\"col\"", ""));
                Assert.Contains("<td>2月份</td><td>150.00</td>", data);
                Assert.Contains("<td>3月份</td><td>45.00</td>", data);
            }
        }

        /// <summary>客户群 (the radios set hidInfo and show the group row, which the query keeps): none chosen is refused; two groups
        /// chosen in SelectCustomerGroup (made on CreateCustomerGroup, one new customer with an order each) give only their orders,
        /// not those of the report customer above.</summary>
        [Fact]
        public void ByCustomerGroup_OnlyTheChosenGroupsOrders_NoneChosenRefused()
        {
            string tag = "SRG" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Each group gets its own new customer with one April order, for 7 and 11, so the
                // chosen groups' April total is 18.
                foreach (string g in new[] { "7", "11" })
                {
                    Order(new[] { "SRG-O" + g, "2032-04-15", g }, CreateCustomerTests.NewCustomer(client, tag + "-" + g, "0755-78"));
                    MarketAnalysis.CustomerGroupTests.NewGroup(client, tag + "-" + g, tag + "-" + g);
                }
                Assert.Contains("onclick=\"SetCustPanel(false)\"", client.Get("SalesBehavior/Reports/SalesReport.aspx?type=analyse"));
                Assert.Contains("onclick=\"SetCustPanel(false)\"", client.Get("SalesBehavior/Reports/SalesReport.aspx?type=order"));
                var query = new Dictionary<string, string> { { "ctl02$txtStartDate", "2032-03-01" }, { "ctl02$txtEndDate", "2032-04-30" }, { "ctl02$Cust", "radCustGroup" }, { "hidInfo", "false" }, { "btnReport", "查询" } };
                client.Post(query);
                Assert.Contains("alert('请选择客户群')", client.Html);
                Assert.Contains("<tr id=\"ctl02_trCustAll\" style=\"display:none;\">", client.Html);
                // The refused page and its address are kept so the client can be put back on the
                // report after the dialog, as the browser would be.
                string page = client.Html;
                Uri at = client.Location;
                client.Get("MarketAnalysis/CustomerGroup/SelectCustomerGroup.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustGroupName", tag }, { "btnQuery", "查询" } });
                client.Post(new Dictionary<string, string> { { "gvCustGroupList$ctl02$chkSelect", "on" }, { "gvCustGroupList$ctl03$chkSelect", "on" }, { "btnOk", "确定" } });
                // Html and Location are set through reflection so that the next post goes from the
                // report page, whose add button takes in the groups chosen in the dialog.
                typeof(WebFormsClient).GetProperty("Html").SetValue(client, page);
                typeof(WebFormsClient).GetProperty("Location").SetValue(client, at);
                client.Post(new Dictionary<string, string> { { "ctl02$btnAdd", "选择客户群" } });
                client.Post(query);
                // March is 0.0000 because the report customer's March order lies outside the
                // groups, and April is 7 + 11 = 18.
                Assert.Contains("<td>3月份</td><td>0.0000</td><td>4月份</td><td>18.0000</td>", Table(client.Html, "rvResutl").Replace("</tr><tr>", ""));
            }
        }

        [Fact]
        public void NoStartDate_GivesThePanelsMessage()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SalesBehavior/Reports/SalesReport.aspx?type=order");
                client.Post(new Dictionary<string, string> { { "ctl02$txtStartDate", "" }, { "btnReport", "查询" } });
                Assert.Contains("alert('请选择时间')", client.Html);
                // Without a start date the result table has no data cells at all.
                Assert.DoesNotContain("<td>", Table(client.Html, "rvResutl"));
            }
        }
    }
}
