using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// 061: the order check flow. An order made on NewOrder, sent for checking to the administrator, is checked on
    /// Orderaudit without a next checker (it takes effect, SYSSLB 9 = 2), shown on OrderAuditHistory and re-audited on
    /// OrderReAudit; a check of an order whose state moved on is refused. The flow rows stand as rows: nothing in the build
    /// submits an order to this flow (NewOrder's Submit is never called).
    /// </summary>
    [Collection("site")]
    public class OrderAuditTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public OrderAuditTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Order(WebFormsClient client, string name, int status)
        {
            string cust = NewOrderTests.OwnedCustomer(client, name);
            NewOrderTests.SaveOrder(client, cust, name + "商机", new[] { "P" + name, "甲" + name, "100", "1", "100" });
            string orderNo = NewOrderTests.Value(client.Html, "txtOrderNO");
            db.ExecuteNonqueryWithParam("UPDATE SALES_ORDER SET SO_ORDER_STATUS = @s WHERE SO_ORDER_NO = @n", new SqlParameter("@s", status), new SqlParameter("@n", orderNo));
            db.ExecuteNonqueryWithParam(@"INSERT INTO ORDER_CHECK_FLOW (CF_CHECK_TYPE, CF_RLATION_KEY, CF_RLATION_TYPE, CF_EMP_NO, CF_SUBMIT_EMP_NO, CF_STATUS_CD)
 VALUES (0, @n, N'SALES_ORDER', N'1', N'1', 0)", new SqlParameter("@n", orderNo));
            return orderNo;
        }

        private static string Field(string orderNo, string column)
        {
            return NewOrderTests.Row("SELECT " + column + " FROM SALES_ORDER LEFT JOIN ORDER_CHECK_FLOW ON CF_RLATION_KEY = SO_ORDER_NO WHERE SO_ORDER_NO = @n",
                new SqlParameter("@n", orderNo))[0].ToString();
        }

        [Fact]
        public void Order_CheckedTakesEffect_ShownInItsHistory_AndReAudited()
        {
            string name = "审" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string orderNo = Order(client, name, 2);
                client.Get("SalesBehavior/Orderaudit.aspx?type=0");
                Assert.Contains(">" + orderNo + "<", client.Html);
                client.Post(new Dictionary<string, string> { { "txtorderno", orderNo }, { "btSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "gvorder$ctl02$ckbSelect", "on" }, { "ddlApproved", "" }, { "txtremark", "可以" }, { "btnSave", "审核" } });
                Assert.Contains("window.returnValue=true,window.close()", client.Html);
                Assert.Equal("8", Field(orderNo, "SO_ORDER_STATUS"));
                Assert.Equal("1", Field(orderNo, "CF_STATUS_CD"));

                client.Get("SalesBehavior/OrderAuditHistory.aspx?key=" + orderNo);
                Assert.Contains("复核", client.Html);
                Assert.Contains("通过", client.Html);

                client.Get("SalesBehavior/OrderReAudit.aspx?type=0");
                Assert.Contains(">" + orderNo + "<", client.Html);
                string box = System.Text.RegularExpressions.Regex.Match(client.Html,
                    "name=\"(gvorder\\$ctl\\d+\\$ckbSelect)\"(?:(?!</tr>).)*>" + orderNo + "<", System.Text.RegularExpressions.RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "txtremark", "重审" }, { "btnReject", "反审核" } });
                Assert.Contains("window.returnValue=true,window.close()", client.Html);
                Assert.Equal("2", Field(orderNo, "CF_STATUS_CD"));
                Assert.Equal("重审", Field(orderNo, "CF_CHECK_TEXT"));
            }
        }

        [Fact]
        public void Check_OfAnOrderWhoseStateMovedOn_IsRefused()
        {
            string name = "审" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string orderNo = Order(client, name, 1);
                client.Get("SalesBehavior/Orderaudit.aspx?type=0");
                client.Post(new Dictionary<string, string> { { "txtorderno", orderNo }, { "btSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "gvorder$ctl02$ckbSelect", "on" }, { "ddlApproved", "" }, { "btnSave", "审核" } });
                Assert.Contains("该资料的状态已被改变！", client.Html);
                Assert.Equal("1", Field(orderNo, "SO_ORDER_STATUS"));
                Assert.Equal("0", Field(orderNo, "CF_STATUS_CD"));
            }
        }
    }
}
