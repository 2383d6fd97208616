/*
 * Tests the order list and the order pick dialog over HTTP. NewOrderTests.Orders makes two orders
 * under a prefix and returns a saved query that finds them. Listed posts that query into OrderList
 * and cuts out the gvorder grid. Box finds the checkbox of one order's row, and Count reads a
 * single number by SQL. One test lists, deletes, picks and completes orders; the other shows that
 * an order with a contract is neither deleted nor offered in the pick dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// Orders (OrderList listed by a saved custom query of the order module, an order deleted with its products, one
    /// with a contract kept; SelectOrder picks an order). The sales orders and the contract stand as rows: the screens that
    /// write SALES_ORDER and SALES_CONTRACT (NewOrder, ContractInfo) are not in the build; the customer is entered on
    /// CreateCustomer.
    /// </summary>
    [Collection("site")]
    public class OrderListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public OrderListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Listed(WebFormsClient client, string query)
        {
            client.Get("SalesBehavior/OrderList.aspx");
            // Choosing the query is posted as the dropdown's own postback, which loads the grid
            // with that query.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            // The lazy Singleline match takes the gvorder table up to its first closing tag.
            return Regex.Match(client.Html, "<table[^>]*id=\"gvorder\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string orderNo)
        {
            // The escaped order number must be a cell's whole text, between > and <. The tempered
            // token keeps the match inside one row, so the checkbox taken belongs to that order.
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(orderNo) + "<.*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "name=\"([^\"]*ckbSelect)\"").Groups[1].Value;
        }

        private static int Count(string sql)
        {
            DataTable dt = new DataTable();
            db.LoadData(sql, ref dt);
            // Expects a one-row result such as COUNT(1) and reads its first column.
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        [Fact]
        public void Orders_ListedAndOneDeleted_AndPickedInSelectOrder()
        {
            string prefix = "OL" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos;
                // nos receives the two order numbers the helper made; the query is the one that
                // lists them.
                string query = NewOrderTests.Orders(client, prefix, out nos);
                string grid = Listed(client, query);
                Assert.Contains(">" + nos[0] + "<", grid);
                Assert.Contains(">" + nos[1] + "<", grid);
                // Both orders must show the 进行中 status, and the prefix must appear as a cell of
                // its own.
                Assert.Contains("进行中", grid);
                Assert.Contains(">" + prefix + "<", grid);

                // The delete is posted on the grid page just returned, naming only the first
                // order's checkbox.
                client.Post(new Dictionary<string, string> { { Box(grid, nos[0]), "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">" + nos[0] + "<", client.Html);
                Assert.Contains(">" + nos[1] + "<", client.Html);
                // The order's detail rows must go with it; the second order stays listed.
                Assert.Equal(0, Count("SELECT COUNT(1) FROM SALES_ORDER_DETAIL WHERE SOD_ORDER_NO = N'" + nos[0] + "'"));
                Assert.Equal(0, Count("SELECT COUNT(1) FROM SALES_ORDER WHERE SO_ORDER_NO = N'" + nos[0] + "'"));

                client.Get("SalesBehavior/SelectOrder.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The order number is a link button. Its postback target is read from the page's
                // __doPostBack call, in which &#39; is the encoded quote around the target.
                string target = Regex.Match(client.Html, "__doPostBack\\(&#39;(gvorder\\$ctl\\d+\\$LinkOrderNo)&#39;,&#39;&#39;\\)\">" + nos[1] + "<").Groups[1].Value;
                // Posting that target as __EVENTTARGET is the click on the link.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", target } });
                // The pick closes the dialog after the page has loaded the script that hands the close to the dialog window.
                Assert.Matches("js/PageFunctions.js\"></script>[\\s\\S]*<script>window.returnValue=true;window.close\\(\\)</script>", client.Html);
                // A completed order (3, confirmed on its page) is no longer offered for deletion.
                NewOrderTests.Confirm(client, nos[1]);
                // The alternation accepts disabled either before or after the ckbSelect name
                // within the tag, so attribute order doesn't matter.
                Assert.Matches("<input[^>]*disabled=\"disabled\"[^>]*ckbSelect|ckbSelect[^>]*disabled=\"disabled\"",
                    Regex.Match(Listed(client, query), "<tr>(?:(?!</tr>).)*>" + nos[1] + "<.*?</tr>", RegexOptions.Singleline).Value);
            }
        }

        [Fact]
        public void OrderWithAContract_IsNeitherDeletedNorOffered()
        {
            string prefix = "OC" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string[] nos;
                string query = NewOrderTests.Orders(client, prefix, out nos);
                // A contract is made on the first order; from then on its delete must be refused
                // with an alert, and the row must still be there.
                ContractTests.NewContract(client, query, nos[0], prefix + "C", "1000");
                client.Post(new Dictionary<string, string> { { Box(Listed(client, query), nos[0]), "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('该订单已生成合同，不能删除！')", client.Html);
                Assert.Equal(1, Count("SELECT COUNT(1) FROM SALES_ORDER WHERE SO_ORDER_NO = N'" + nos[0] + "'"));

                client.Get("SalesBehavior/SelectOrder.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // In SelectOrder the contracted order still shows its number, but not as a pick
                // link, while the other order keeps its link.
                Assert.DoesNotContain("LinkOrderNo&#39;,&#39;&#39;)\">" + nos[0] + "<", client.Html);
                Assert.Contains(nos[0], client.Html);
                Assert.Contains("LinkOrderNo&#39;,&#39;&#39;)\">" + nos[1] + "<", client.Html);
            }
        }
    }
}
