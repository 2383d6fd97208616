/*
 * Checks the product replacement page that is opened from a complaint. Order writes a sales order
 * and its detail rows straight into the database, with parameterized inserts. Open creates a
 * complaint, reads its number and opens the replacement page tied to it. One test finds the order
 * by the old serial, replaces the serial and then checks the detail row, the change record and the
 * complaint's view. The other test checks the messages for an unknown serial and for a new serial
 * that is already in use, and checks that nothing changed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// The product replacement that a complaint's form opens (ProductReplace): the serial number of a carried-out
    /// order's product is replaced and the change recorded with the complaint; an unknown or taken serial is refused.
    /// No screen in the build enters sales orders with serial numbers, so the order is written here.
    /// </summary>
    [Collection("site")]
    public class ProductReplaceTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ProductReplaceTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A carried-out order (status 8) with one product of each serial.</summary>
        private static string Order(string tag, params string[] serials)
        {
            // The tag comes from a random suffix, so each order number is unique to its test run.
            string no = "PR" + tag;
            // Status 8 is the value the class comment gives for a carried-out order.
            db.ExecuteNonqueryWithParam("INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_STATUS) VALUES (@n, 8)", new SqlParameter("@n", no));
            foreach (string serial in serials)
            {
                // Each serial gets its own detail row on the same order.
                db.ExecuteNonqueryWithParam("INSERT INTO SALES_ORDER_DETAIL (SOD_ORDER_NO, SOD_PROD_NO, SOD_PROD_NAME, SOD_PROD_SERIAL, SOD_ORDER_QTY, SOD_REAL_PRICE) VALUES (@n, N'P01', N'打印机', @s, 1, 100)",
                    new SqlParameter("@n", no), new SqlParameter("@s", serial));
            }
            return no;
        }

        private static string Open(WebFormsClient client, string tag)
        {
            ComplaintTests.NewComplaint(client, "换货" + tag, "客户" + tag);
            // The complaint number is read from the txtComplaintNo input of the saved complaint
            // form.
            string key = Regex.Match(Regex.Match(client.Html, "<input[^>]*name=\"txtComplaintNo\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
            // The complaint number is passed as relationKey so that the replacement is recorded
            // with the complaint.
            client.Get("CustomerService/ProductReplace.aspx?&prokey=&actionType=3&revType=2&relationKey=" + key);
            return key;
        }

        [Fact]
        public void ASerialIsReplacedAndRecordedWithTheComplaint()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string order = Order(tag, "OLD" + tag);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = Open(client, tag);
                // btnRelation looks up the order by the old serial before any change is made.
                client.Post(new Dictionary<string, string> { { "txtOldSerial", "OLD" + tag }, { "btnRelation", "查询" } });
                Assert.Contains(order, Regex.Match(client.Html, "<table[^>]*id=\"gvorder\".*?</table>", RegexOptions.Singleline).Value);
                // The change is posted with both serials, after the lookup.
                client.Post(new Dictionary<string, string> { { "txtOldSerial", "OLD" + tag }, { "txtNewSerial", "NEW" + tag }, { "btnChange", "更换" } });
                Assert.Contains("提交成功！", client.Html);

                // The order's single detail row now carries the new serial.
                Assert.Equal("NEW" + tag, db.ExecuteScalar("SELECT SOD_PROD_SERIAL FROM SALES_ORDER_DETAIL WHERE SOD_ORDER_NO = N'" + order + "'"));
                // SALES_CHANGE_PRODUCT keeps the old serial for the order.
                Assert.Equal("OLD" + tag, db.ExecuteScalar("SELECT SCP_OLD_PROD_SERIAL FROM SALES_CHANGE_PRODUCT WHERE SCP_ORDER_NO = N'" + order + "'"));
                client.Get("CustomerService/ComplainInfo.aspx?op=view&compKey=" + key);
                // The complaint's view lists the replacement in its gvFee grid.
                string visits = Regex.Match(client.Html, "<table[^>]*id=\"gvFee\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains("产品更换", visits);
                Assert.Contains("NEW" + tag, visits);
            }
        }

        [Fact]
        public void AnUnknownOrTakenSerialIsRefused()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Two serials on one order, so B is already taken when A is changed to it.
            Order(tag, "A" + tag, "B" + tag);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Open(client, tag);
                // A serial made with an X prefix matches no detail row and gets the "does not
                // exist" message.
                client.Post(new Dictionary<string, string> { { "txtOldSerial", "X" + tag }, { "btnRelation", "查询" } });
                Assert.Contains("该序列号的产品不存在！", client.Html);
                client.Post(new Dictionary<string, string> { { "txtOldSerial", "A" + tag }, { "btnRelation", "查询" } });
                // The lookup of A comes first, then the change to B, which is refused as already
                // present.
                client.Post(new Dictionary<string, string> { { "txtOldSerial", "A" + tag }, { "txtNewSerial", "B" + tag }, { "btnChange", "更换" } });
                Assert.Contains("该序列号已存在！", client.Html);
                // A is still stored exactly once, so the refused change altered nothing.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SALES_ORDER_DETAIL WHERE SOD_PROD_SERIAL = N'A" + tag + "'")));
            }
        }
    }
}
