using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketingManagement
{
    /// <summary>
    /// The check record (ViewCheckRecord) shows an order's latest two review (type 0) or approval (type 1)
    /// opinions. Its hosts, the order pages of MarketingManagement/Orders, are not in the build yet, and it opens only with the order
    /// number and type they give it: tested through the business class it calls (OrderBLL.GetOrderOpinion), on
    /// opinions the order's review and approval (OrderBLL.updateOrderCheck/updateOrderAudi) write.
    /// </summary>
    [Collection("site")]
    public class CheckRecordTests
    {
        public CheckRecordTests(SiteFixture site)
        {
        }

        [Fact]
        public void AnOrdersLatestTwoOpinionsOfEachKind_AreReadWithTheirEmployee()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM ORDER_CHECK_RECORD WHERE ODCK_OD_NO = N'CR-O1'; DELETE FROM ORDERMAST WHERE ODMT_NO = N'CR-O1'");
            DataTable items = new DataTable();
            foreach (string c in new[] { "PRODUCTNUMBER", "PRODUCTNAME", "PRODUCTSPEC", "PRODUCTPRICE", "PRODUCTUNIT", "PRODUCTQTY", "PRODUCTUNITFLAG", "PRODUCTDIS", "PRODUCTTOTAL" })
                items.Columns.Add(c);
            OrderBLL order = new OrderBLL();
            Assert.True(order.insertOrder("CR-O1", "", "", "CR-C1", "Check Customer", "", "", "", "", "", "1", 0, 0, 1, 1, 0, "", items));
            Assert.True(order.updateOrderCheck("CR-O1", 2, "复核退回一", "", 0, 0, "", "", "1"));
            Assert.True(order.updateOrderCheck("CR-O1", 2, "复核退回二", "", 0, 0, "", "", "1"));
            Assert.True(order.updateOrderCheck("CR-O1", 1, "复核通过", "admin", 0, 0, "", "", "1"));
            Assert.True(order.updateOrderAudi("CR-O1", 6, "审批通过", 0, 0, "", "", "1"));

            DataTable review = order.GetOrderOpinion("CR-O1", "0");
            Assert.Equal(new[] { "复核通过", "复核退回二" }.OrderBy(t => t), review.Rows.Cast<DataRow>().Select(r => r["ODCK_TEXT"].ToString()).OrderBy(t => t));
            Assert.All(review.Rows.Cast<DataRow>(), r => Assert.Equal("admin", r["EMP_NAME"]));
            DataTable approval = order.GetOrderOpinion("CR-O1", "1");
            Assert.Equal("审批通过", Assert.Single(approval.Rows.Cast<DataRow>())["ODCK_TEXT"]);
            Assert.Equal(true, approval.Rows[0]["ODCK_PASS_FG"]);
            Assert.Empty(order.GetOrderOpinion("CR-O2", "0").Rows);
        }
    }
}
