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
    /// 044: a customer's purchases (CustomerManage/SalesInfo): the order found by date carries its number into the link
    /// that opens the order (MarketingManagement/Orders/ViewOrder), over HTTP. The order is entered directly: the
    /// older order screens write it.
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
            string no = "SI" + tag;
            db.ExecuteNonqueryWithParam("INSERT INTO ORDERMAST (ODMT_NO, ODMT_CUST_KEY, ODMT_CUST_NAME, ODMT_CREATE_BY, ODMT_CREATE_DT, ODMT_TOTAL, ODMT_STATUS, ODMT_CHECKED) VALUES (@n, @k, @c, N'1', GETDATE(), 120, 0, 0)",
                new SqlParameter("@n", no), new SqlParameter("@k", key), new SqlParameter("@c", "购" + tag));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/CustomerManage/SalesInfo.aspx?CustKey=" + key + "&Status=BROWSE");
                client.Post(new Dictionary<string, string> { { "ctl00$ContentPlaceHolder1$btnSearch", "" } });
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"ctl00_ContentPlaceHolder1_gvOrder\".*?</table>", RegexOptions.Singleline).Value;
                string cell = Regex.Match(grid, "<td[^>]*onclick=\"[^\"]*\"[^>]*>[^<]*</td>").Value;
                Assert.EndsWith(">" + no + "</td>", cell);
                string link = Regex.Match(WebUtility.HtmlDecode(cell), "linkPath=([^']*?)',").Groups[1].Value;
                Assert.Equal("MarketingManagement/Orders/ViewOrder.aspx&orderNumber=" + no, link);

                client.Get("MarketingManagement/Orders/ViewOrder.aspx?orderNumber=" + no);
                Assert.Equal(HttpStatusCode.OK, client.Status);
                Assert.Contains("购" + tag, client.Html);
            }
        }
    }
}
