/*
 * Drives the order-product page over HTTP as a logged-in client, checking that it loads jQuery and
 * wires its serial and start-date handlers, then calls AutoCompleteAsyn directly for the answers
 * those handlers would fetch. The serial test first creates a customer, opens NewOrder for it and
 * saves a product with a serial before asking about that serial. The date test reads only the
 * end-date answer. Each test opens and disposes its own client against the shared fixture's base
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// OrderProduct loads jQuery 3 (web/js, the npm package's dist file) for the serial rows its code shows and hides,
    /// and its page functions: CheckSerialUnique (the serial box's onchange) asks AutoCompleteAsyn whether the serial is
    /// taken, GetProductExpiry (the start date's change) asks it for the service end date; over HTTP.
    /// </summary>
    [Collection("site")]
    public class OrderProductScriptTests
    {
        private const string Page = "SalesBehavior/OrderProduct.aspx?SearchType=single&&isUpdate=y&op=new";
        private readonly SiteFixture site;

        public OrderProductScriptTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SerialOfAProductAlreadyOnTheOrder_IsReportedTaken()
        {
            // A random eight-character tag keeps the customer, part number and serial unique to
            // this run, so the serial check cannot match an earlier run's product.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("jQuery v3.7.1", client.Get("js/jquery-3.7.1.min.js"));
                client.Get("SalesBehavior/NewOrder.aspx?op=new&custkey=" + CreateCustomerTests.NewCustomer(client, "序" + tag, "0755-62"));
                client.Get(Page);
                Assert.Contains("<script type=\"text/javascript\" src=\"../js/jquery-3.7.1.min.js\"></script>", client.Html);
                Assert.Contains("onChange=\"CheckSerialUnique();\"", client.Html);
                client.Post(new Dictionary<string, string> { { "txtPartNumber", "P" + tag }, { "txtproduct", "甲" + tag }, { "txtPrice", "10" },
                    { "txtQty", "1" }, { "txtRealPrice", "10" }, { "txtSerial", "SN" + tag }, { "btnSave", "保存" } });
                // The save's response script sets returnValue and closes the dialog, which is the
                // only sign of success checked here.
                Assert.Contains("returnValue=1;window.close();", client.Html);

                Assert.Contains("YES", client.Get("AutoCompleteAsyn.aspx?type=checkserialunique&condition=&words=SN" + tag));
                // The same tag with another prefix was never saved, so this serial must come back
                // as free.
                Assert.Contains("NO", client.Get("AutoCompleteAsyn.aspx?type=checkserialunique&condition=&words=SX" + tag));
            }
        }

        [Fact]
        public void ServiceEndDate_IsTheStartDatePlusTheProductsTerm()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SalesBehavior/NewOrder.aspx?op=new");
                client.Get(Page);
                Assert.Contains("onchange=\"GetProductExpiry(0);\"", client.Html);
                string answer = client.Get("AutoCompleteAsyn.aspx?type=getenddate&words=2026-01-31,1,2");    // one month
                // In 2026, a non-leap year, January 31 plus one month must land on February 28
                // rather than roll into March. The date is read from the answer's eDate:"…" field.
                Assert.Equal(new DateTime(2026, 2, 28), DateTime.Parse(Regex.Match(answer, "eDate:\"([^\"]*)\"").Groups[1].Value));
            }
        }
    }
}
