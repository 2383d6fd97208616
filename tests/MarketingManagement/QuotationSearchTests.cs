/*
 * Drives the quotation list and view pages through a logged-in WebFormsClient, over rows written
 * straight into QUOTMAST and QUOTITEM. EnterQuotation seeds a quotation. Search loads the list,
 * posts the number and customer-name filters, and passes the reply to Rows. Rows maps each listed
 * quotation number to the posted name of its selection checkbox. Tests post that name with "on"
 * plus the delete button, so a row must be searched for, and paged to, before it can be chosen. A
 * null entry marks a row whose checkbox is rendered disabled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketingManagement
{
    /// <summary>
    /// The quotation list (QuotationSearche, in CommonPage) with its view (ViewQuotation): search, paging,
    /// view, delete. No screen in the build enters quotations (Quotation.ascx is not in the code): they are
    /// entered as rows, as PrintTests does.
    /// </summary>
    [Collection("site")]
    public class QuotationSearchTests
    {
        /// <summary>
        /// CommonPage loads the user control named in Val. Every search starts with a fresh GET of
        /// this address.
        /// </summary>
        private const string List = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/QuotationSearche.ascx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public QuotationSearchTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A quotation of yesterday for the customer named, created by the administrator (employee 1).</summary>
        private static void EnterQuotation(string no, string custName)
        {
            // Items are deleted before the master, so a rerun under the same number starts from
            // the same rows with no leftover items. The creator key N'1' is the one the view later
            // shows by name.
            db.ExecuteNonqueryWithParam(@"DELETE FROM QUOTITEM WHERE QUIT_NO = @n; DELETE FROM QUOTMAST WHERE QUOT_NO = @n;
 INSERT INTO QUOTMAST (QUOT_NO, QUOT_CUST_KEY, QUOT_CUST_NAME, QUOT_ADDR, QUOT_PHONE, QUOT_CREATE_BY, QUOT_CREATE_DT, QUOT_REMARK)
 VALUES (@n, N'QS-C1', @c, N'1 Main St', N'555-0100', N'1', @dt, N'quoted by phone')",
                new SqlParameter("@n", no), new SqlParameter("@c", custName), new SqlParameter("@dt", DateTime.Today.AddDays(-1)));
        }

        /// <summary>
        /// Singleline lets each `.*?` span line breaks inside a row. Only rows with both a
        /// cbAlterItem checkbox and a link count, and the link text is the quotation number. A
        /// checkbox with " disabled" maps to null; any other maps to its name. Dictionary.Add
        /// throws on a repeated number, so two rows with the same link text fail the test.
        /// </summary>
        private static Dictionary<string, string> Rows(string html)
        {
            Dictionary<string, string> rows = new Dictionary<string, string>();
            foreach (Match row in Regex.Matches(html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
            {
                Match box = Regex.Match(row.Value, "<input id=\"[^\"]*\" type=\"checkbox\" name=\"([^\"]*cbAlterItem)\"( disabled)?");
                Match no = Regex.Match(row.Value, ">([^<]*)</a>");
                if (box.Success && no.Success)
                    rows.Add(no.Groups[1].Value, box.Groups[2].Success ? null : box.Groups[1].Value);
            }
            return rows;
        }

        /// <summary>
        /// Delegates to the helper in ContractSearchTests. Every post here uses its result as a
        /// form field name.
        /// </summary>
        private static string Field(string html, string id)
        {
            return ContractSearchTests.Field(html, id);
        }

        /// <summary>
        /// The GET supplies a fresh form with its hidden state. Both filters are always posted, so
        /// passing an empty string leaves that filter blank. The search button is posted with its
        /// caption so the page runs its search handler.
        /// </summary>
        private static Dictionary<string, string> Search(WebFormsClient client, string quotNo, string custName)
        {
            client.Get(List);
            client.Post(new Dictionary<string, string> { { Field(client.Html, "txt_QuotNo"), quotNo }, { Field(client.Html, "txt_QuotCustName"), custName },
                { Field(client.Html, "btn_Searche"), "查询" } });
            return Rows(client.Html);
        }

        [Fact]
        public void Quotations_AreSearchedPagedViewedAndDeleted()
        {
            // Eleven quotations under one customer name are one more than the ten a page holds, so
            // page 2 shows exactly one row.
            for (int i = 1; i <= 11; i++)
                EnterQuotation("QS-" + i.ToString("00"), "QS报价客户");
            // Two items for QS-01 with subtotals 300 (100 × 3) and 100 (50 × 2). Their sum, 400,
            // is the total the view must show.
            db.ExecuteNonquery(@"INSERT INTO QUOTITEM (QUIT_NO, QUIT_SEQ, QUIT_SKNO, QUIT_SKNAME, QUIT_PRICE, QUIT_QTY, QUIT_STOT, QUIT_PAYMODE, QUIT_PAYTERM) VALUES
 (N'QS-01', 1, N'P-01', N'Printer', 100, 3, 300, 1, 1), (N'QS-01', 2, N'P-02', N'Toner', 50, 2, 100, 2, 2)");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Dictionary<string, string> rows = Search(client, "", "QS报价");
                Assert.Equal(10, rows.Count);                                          // ten a page
                // The pager link calls __doPostBack with HTML-encoded quotes (&#39;). Its control
                // id is read from the page and posted as the event target with argument 2, which
                // opens page 2.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(client.Html, "__doPostBack\\(&#39;([^&]*pagerNav)&#39;,&#39;2&#39;\\)").Groups[1].Value }, { "__EVENTARGUMENT", "2" } });
                Assert.Single(Rows(client.Html));

                client.Get("CommonPage.aspx?Val=MarketingManagement/Usercontrols/ViewQuotation.ascx&No=QS-01");
                Assert.Contains("value=\"QS-01\"", client.Html);
                Assert.Contains("value=\"QS报价客户\"", client.Html);
                Assert.Contains("value=\"admin\"", client.Html);                      // the creator's name
                Assert.Contains(">quoted by phone</div>", client.Html);
                Assert.Contains("<td>Toner</td>", client.Html);
                // Payment mode and term are stored as numbers in QUOTITEM; the view must print
                // them as these texts.
                Assert.Contains("<td>转账</td><td>货到付款</td>", client.Html);
                // 400.00 is 300 + 100 from the item subtotals. The next line checks the same
                // amount written in Chinese capital numerals.
                Assert.Contains("value=\"400.00\"", client.Html);
                Assert.Contains("肆佰元整", client.Html);

                rows = Search(client, "QS-02", "");
                Assert.Equal(new[] { "QS-02" }, rows.Keys);
                // Posting QS-02's checkbox name with "on" ticks it, and the delete button's
                // caption runs the delete.
                client.Post(new Dictionary<string, string> { { rows["QS-02"], "on" }, { Field(client.Html, "btn_Del"), "删除" } });
                Assert.Contains("alert('已删除指定的报价单!')", client.Html);
                Assert.Empty(Search(client, "QS-02", ""));
                // 11 − 1 = 10 remain, which still fills exactly one page.
                Assert.Equal(10, Search(client, "", "QS报价").Count);
            }
        }

        [Fact]
        public void AnItemWithoutPaymentTermOrSubtotal_IsShownOnTheView()
        {
            EnterQuotation("QS-30", "QS条件客户");
            // QUIT_PAYTERM and QUIT_STOT are left out of the insert; the view must still render
            // the item row.
            db.ExecuteNonquery("INSERT INTO QUOTITEM (QUIT_NO, QUIT_SEQ, QUIT_SKNO, QUIT_SKNAME, QUIT_PRICE, QUIT_QTY, QUIT_PAYMODE) VALUES (N'QS-30', 1, N'P-30', N'Lamp', 20, 1, 1)");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CommonPage.aspx?Val=MarketingManagement/Usercontrols/ViewQuotation.ascx&No=QS-30");
                Assert.Contains("<td>Lamp</td><td>", client.Html);
            }
        }

        [Fact]
        public void AQuotationChosenOnTheSecondPage_IsTheOneDeleted()
        {
            // The QP- numbers and a separate customer name keep these eleven rows apart from the
            // QS- quotations of the other test.
            for (int i = 1; i <= 11; i++)
                EnterQuotation("QP-" + i.ToString("00"), "QP翻页客户");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Equal(10, Search(client, "", "QP翻页").Count);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(client.Html, "__doPostBack\\(&#39;([^&]*pagerNav)&#39;,&#39;2&#39;\\)").Groups[1].Value }, { "__EVENTARGUMENT", "2" } });
                // After paging, the single row is the eleventh quotation. Posting its checkbox
                // name must delete that one, not the row at the same position on page 1.
                KeyValuePair<string, string> last = Assert.Single(Rows(client.Html));
                client.Post(new Dictionary<string, string> { { last.Value, "on" }, { Field(client.Html, "btn_Del"), "删除" } });
                Assert.Contains("alert('已删除指定的报价单!')", client.Html);
                // Querying the database shows exactly the chosen number was removed and the other
                // ten remain.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM QUOTMAST WHERE QUOT_NO = N'" + last.Key + "'")));
                Assert.Equal(10, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM QUOTMAST WHERE QUOT_NO LIKE N'QP-%'")));
            }
        }

        [Fact]
        public void AQuotationAnOrderUses_CannotBeChosen_AndTheSearchDatesAreChecked()
        {
            EnterQuotation("QS-20", "QS订单客户");
            // The order is removed first so the test can run again under the same order number.
            db.ExecuteNonquery("DELETE FROM ORDERMAST WHERE ODMT_NO = N'QS-O1'");
            // The item table has only the column names insertOrder is given, and no rows.
            DataTable items = new DataTable();
            foreach (string c in new[] { "PRODUCTNUMBER", "PRODUCTNAME", "PRODUCTSPEC", "PRODUCTPRICE", "PRODUCTUNIT", "PRODUCTQTY", "PRODUCTUNITFLAG", "PRODUCTDIS", "PRODUCTTOTAL" })
                items.Columns.Add(c);
            // QS-20 is passed as the order's second argument. The search below then shows the
            // quotation with a disabled checkbox, which Rows maps to null.
            Assert.True(new OrderBLL().insertOrder("QS-O1", "QS-20", "", "QS-C1", "QS订单客户", "", "", "", "", "", "1", 0, 0, 1, 1, 0, "", items));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Null(Search(client, "QS-20", "")["QS-20"]);

                // Posting delete with no box ticked must give the choose-one alert instead of
                // deleting anything.
                client.Post(new Dictionary<string, string> { { Field(client.Html, "btn_Del"), "删除" } });
                Assert.Contains("alert('请选择一个要删除的报价单.')", client.Html);

                // A start of today and an end of yesterday puts the start after the end, which the
                // page answers with an alert.
                client.Post(new Dictionary<string, string> { { Field(client.Html, "txt_QUOT_START_DT"), DateTime.Today.ToString("yyyy-MM-dd") },
                    { Field(client.Html, "txt_QUOT_END_DT"), DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") }, { Field(client.Html, "btn_Searche"), "查询" } });
                Assert.Contains("alert('开始时间不能大于结束时间.')", client.Html);
            }
        }
    }
}
