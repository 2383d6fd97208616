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
    /// 071: orders (OrderList listed by a saved custom query of the order module, an order deleted with its products, one
    /// with a contract kept; SelectOrder picks an order). The sales orders and the contract stand as rows: the screens that
    /// write SALES_ORDER and SALES_CONTRACT (061's NewOrder, ContractInfo) are not in the build; the customer is entered on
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

        /// <summary>Orders {prefix}1 and {prefix}2 (in progress and not audited, as NewOrder saves them; a product each) of a new
        /// customer; the saved order query for the prefix.</summary>
        private static string Orders(WebFormsClient client, string prefix)
        {
            string custKey = CreateCustomerTests.NewCustomer(client, prefix, "0755-72");
            foreach (string n in new[] { "1", "2" })
            {
                db.ExecuteNonquery("INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_CUST_KEY, SO_SALES_NO, SO_ORDER_STATUS, SO_AUDIT_STATUS) VALUES (N'"
                    + prefix + n + "', GETDATE(), N'" + custKey + "', N'1', 1, 0)");
                db.ExecuteNonquery("INSERT INTO SALES_ORDER_DETAIL (SOD_ORDER_NO, SOD_PROD_NO, SOD_ORDER_QTY) VALUES (N'" + prefix + n + "', N'" + prefix + "P', 1)");
            }
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30070");
            client.Post(new Dictionary<string, string> { { "txtSearchName", prefix }, { "AdvancedSearchControl1$txtValue0", prefix }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            return Regex.Match(client.Html, "value=\"(\\d+)\">" + Regex.Escape(prefix) + "<").Groups[1].Value;
        }

        private static string Listed(WebFormsClient client, string query)
        {
            client.Get("SalesBehavior/OrderList.aspx");
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            return Regex.Match(client.Html, "<table[^>]*id=\"gvorder\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string orderNo)
        {
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(orderNo) + "<.*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "name=\"([^\"]*ckbSelect)\"").Groups[1].Value;
        }

        private static int Count(string sql)
        {
            DataTable dt = new DataTable();
            db.LoadData(sql, ref dt);
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        [Fact]
        public void Orders_ListedAndOneDeleted_AndPickedInSelectOrder()
        {
            string prefix = "OL" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = Orders(client, prefix);
                string grid = Listed(client, query);
                Assert.Contains(">" + prefix + "1<", grid);
                Assert.Contains(">" + prefix + "2<", grid);
                Assert.Contains("进行中", grid);
                Assert.Contains(">" + prefix + "<", grid);

                client.Post(new Dictionary<string, string> { { Box(grid, prefix + "1"), "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">" + prefix + "1<", client.Html);
                Assert.Contains(">" + prefix + "2<", client.Html);
                Assert.Equal(0, Count("SELECT COUNT(1) FROM SALES_ORDER_DETAIL WHERE SOD_ORDER_NO = N'" + prefix + "1'"));
                Assert.Equal(0, Count("SELECT COUNT(1) FROM SALES_ORDER WHERE SO_ORDER_NO = N'" + prefix + "1'"));

                client.Get("SalesBehavior/SelectOrder.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string target = Regex.Match(client.Html, "__doPostBack\\(&#39;(gvorder\\$ctl\\d+\\$LinkOrderNo)&#39;,&#39;&#39;\\)\">" + prefix + "2<").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", target } });
                Assert.Contains("window.returnValue=true;window.close()", client.Html);
                // A completed order (3) is no longer offered for deletion.
                db.ExecuteNonquery("UPDATE SALES_ORDER SET SO_ORDER_STATUS = 3 WHERE SO_ORDER_NO = N'" + prefix + "2'");
                Assert.Matches("<input[^>]*disabled=\"disabled\"[^>]*ckbSelect|ckbSelect[^>]*disabled=\"disabled\"",
                    Regex.Match(Listed(client, query), "<tr>(?:(?!</tr>).)*>" + prefix + "2<.*?</tr>", RegexOptions.Singleline).Value);
            }
        }

        [Fact]
        public void OrderWithAContract_IsNeitherDeletedNorOffered()
        {
            string prefix = "OC" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = Orders(client, prefix);
                db.ExecuteNonquery("INSERT INTO SALES_CONTRACT (SC_NO, SC_ORDER_NO) VALUES (N'" + prefix + "C', N'" + prefix + "1')");
                client.Post(new Dictionary<string, string> { { Box(Listed(client, query), prefix + "1"), "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('该订单已生成合同，不能删除！')", client.Html);
                Assert.Equal(1, Count("SELECT COUNT(1) FROM SALES_ORDER WHERE SO_ORDER_NO = N'" + prefix + "1'"));

                client.Get("SalesBehavior/SelectOrder.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                Assert.DoesNotContain("LinkOrderNo&#39;,&#39;&#39;)\">" + prefix + "1<", client.Html);
                Assert.Contains(prefix + "1", client.Html);
                Assert.Contains("LinkOrderNo&#39;,&#39;&#39;)\">" + prefix + "2<", client.Html);
            }
        }
    }
}
