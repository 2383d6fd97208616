/*
 * Checks that an order in a customer's purchases list links to the order page by its number,
 * through a logged-in WebFormsClient. A sales chance and a product come first. The order is then
 * entered on CreateOrder through OrderTests.NewOrder and saved. Finally the number is traced from
 * the save message into the grid cell, the link and the opened order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's purchases (CustomerManage/SalesInfo): the order found by date carries its number into the link
    /// that opens the order (MarketingManagement/Orders/ViewOrder), over HTTP. The order is entered on the older
    /// order screen (CreateOrder), which writes it.
    /// </summary>
    [Collection("site")]
    public class SalesInfoOrderLinkTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public SalesInfoOrderLinkTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void OrderLink_OpensTheOrderByItsNumber()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string key = CustomerDetailsTests.NewCustomer("购" + tag);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // the order entered on CreateOrder for the customer's sales chance, with a product entered on ProductCreate
                SalesBehavior.SalesChanceTests.Create(client, key, "购" + tag, "120", "1");
                using (System.Net.Http.HttpClient http = SystemSetting.ProductInfoTests.LoggedIn(site.BaseUrl))
                    MarketAnalysis.ProductTests.Save(http, new Dictionary<string, string> { { "txtProdName", "品" + tag }, { "txtProdPrice", "120" } }, null);
                // The product's code is read from PRODUCT by the short description, which the
                // product save fills from the product name.
                MarketingManagement.OrderTests.NewOrder(client, key, Convert.ToString(db.ExecuteScalar("SELECT PROD_PROD_CD FROM PRODUCT WHERE PROD_SHORT_DESC = N'品" + tag + "'")));
                // Reads the order number from the value of the txtOrderNumber input; the pattern
                // needs the value attribute to come before the name.
                string no = Regex.Match(client.Html, "value=\"([^\"]*)\"[^>]*name=\"txtOrderNumber\"").Groups[1].Value;
                Assert.Contains("新建订单成功,编号：" + no, client.Post(new Dictionary<string, string> { { "ddlCustomer", key }, { "drpOrderStatus", "0" },
                    { "drpPayMode", "2" }, { "drpPayTerm", "1" }, { "btnSave", "Save" } }));
                client.Get("CustomerResource/CustomerManage/SalesInfo.aspx?CustKey=" + key + "&Status=BROWSE");
                // Posts the search button with no other fields, so the list shows the customer's
                // orders without a date limit.
                client.Post(new Dictionary<string, string> { { "ctl00$ContentPlaceHolder1$btnSearch", "" } });
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"ctl00_ContentPlaceHolder1_gvOrder\".*?</table>", RegexOptions.Singleline).Value;
                // The first cell with an onclick handler and only text inside; its text must be
                // the order number.
                string cell = Regex.Match(grid, "<td[^>]*onclick=\"[^\"]*\"[^>]*>[^<]*</td>").Value;
                Assert.EndsWith(">" + no + "</td>", cell);
                // The onclick is HTML-decoded before the linkPath value is read up to the quote
                // and comma that close it. The asserted path joins the page and the number with &
                // rather than ?.
                string link = Regex.Match(WebUtility.HtmlDecode(cell), "linkPath=([^']*?)',").Groups[1].Value;
                Assert.Equal("MarketingManagement/Orders/ViewOrder.aspx&orderNumber=" + no, link);

                // Opening the order by that number answers OK and shows the customer's name, so
                // the link's number finds the order.
                client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Equal(HttpStatusCode.OK, client.Status);
                Assert.Contains("购" + tag, client.Html);
            }
        }
    }
}
