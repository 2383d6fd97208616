/*
 * Drives the promotion screens through a logged-in WebFormsClient and checks both the HTML they
 * return and the rows they store. Each test draws a fresh random tag, so its promotions, groups
 * and customers do not mix with those of other runs. Promotions are set up through
 * PromotionFormTests.Enter, Launch and Offered. Grids are read through Rows, which turns each data
 * row of a named table into one pipe-separated string, so assertions compare cell text in column
 * order. Effects that the pages do not show are read back from the database through the shared
 * SqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// The promotions of MarketAnalysis/Promotion: the promotion list (search, delete), a customer's cross-sells with their
    /// detail dialog, and the test customers of a promotion. Promotions, their cross-sell prompts and
    /// customers are entered as rows (the customer screens are not in the build), products on ProductInfo.
    /// </summary>
    [Collection("site")]
    public class PromotionTests
    {
        /// <summary>
        /// Shared database helper, used here to insert a customer row and to read back prompt,
        /// contact and communication rows.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PromotionTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Takes the text from the element with the grid's id up to the first closing table tag.
        /// For each tr holding no th header cell, it replaces every tag with a pipe and then
        /// removes all whitespace. For example, &lt;td&gt;12&lt;/td&gt;&lt;td&gt;春季&lt;/td&gt;
        /// becomes |12||春季|, so neighbouring cells leave doubled pipes. A grid missing from the
        /// page gives an empty match and so an empty list.
        /// </summary>
        private static List<string> Rows(string html, string grid)
        {
            List<string> rows = new List<string>();
            string table = Regex.Match(html, "id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            foreach (Match row in Regex.Matches(table, "<tr>(.*?)</tr>", RegexOptions.Singleline))
                if (!row.Value.Contains("<th"))
                    rows.Add(Regex.Replace(Regex.Replace(row.Groups[1].Value, "<[^>]*>", "|"), "\\s+", ""));
            return rows;
        }

        [Fact]
        public void PromotionsAreSearchedAndOnlyNewOnesDeleted()
        {
            // Eight hex characters of a new GUID, put into both promotion names, so the name
            // search below matches only this run's promotions.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string fresh = PromotionFormTests.Enter(client, tag + "a", "春季" + tag);
                string running = PromotionFormTests.Enter(client, tag + "b", "夏季" + tag);
                // Launching takes the second promotion out of the new state, and the status column
                // then shows it as 执行.
                PromotionFormTests.Launch(client, running);
                client.Get("MarketAnalysis/Promotion/PromotionList.aspx");
                // An empty ddlPromStatCd searches all statuses, and the name box matches both
                // promotions through the shared tag.
                client.Post(new Dictionary<string, string> { { "txtPromoName", tag }, { "ddlPromStatCd", "" }, { "btnSearch", "查询" } });
                List<string> rows = Rows(client.Html, "gvPromotion");
                Assert.Equal(2, rows.Count);
                // The test expects the promotion entered first on the first row; the 2030 dates
                // come from the form that PromotionFormTests.Enter fills.
                Assert.Contains("|" + fresh + "|||春季" + tag + "||2030-03-01||2030-03-31||新建|", rows[0]);
                Assert.Contains("|" + running + "|||夏季" + tag + "||2030-03-01||2030-03-31||执行|", rows[1]);
                // Only a new promotion can be picked for deletion.
                Assert.Matches("name=\"gvPromotion\\$ctl03\\$chkSingleSelect\" disabled=\"disabled\"", client.Html);

                // Status 2 narrows the result to one of the two promotions; only the count is
                // checked, not which one.
                client.Post(new Dictionary<string, string> { { "txtPromoName", tag }, { "ddlPromStatCd", "2" }, { "btnSearch", "查询" } });
                Assert.Single(Rows(client.Html, "gvPromotion"));

                // The search is repeated with all statuses so the grid holds both rows again.
                // gvPromotion$ctl02 is then the first data row, the fresh promotion.
                client.Post(new Dictionary<string, string> { { "txtPromoName", tag }, { "ddlPromStatCd", "" }, { "btnSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "txtPromoName", tag }, { "ddlPromStatCd", "" }, { "gvPromotion$ctl02$chkSingleSelect", "on" }, { "btnDel", "删除" } });
                // The alert names the number of the deleted promotion.
                Assert.Contains("alert('产品推广编号(" + fresh + ")删除成功！')", client.Html);
                rows = Rows(client.Html, "gvPromotion");
                // After the delete postback the list is shown again, with only the launched
                // promotion left.
                Assert.Single(rows);
                Assert.Contains("|夏季" + tag + "|", rows[0]);
            }
        }

        [Fact]
        public void ACustomersCrossSellIsAnsweredAndItsTalkRecorded()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = PromotionFormTests.Offered(client, tag, "交叉" + tag);
                // The prompt and contact rows that Offered created for this customer;
                // ExecuteScalar takes the first column of the first row.
                string xsell = db.ExecuteScalar("SELECT AXS_XSELL_ID FROM CUST_XSELL_PROMPT WHERE AXS_C_CUST_KEY = N'" + cust + "'").ToString();
                string contact = db.ExecuteScalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = N'" + cust + "'").ToString();
                client.Get("MarketAnalysis/Promotion/PromoXSell.aspx?CustKey=" + cust);
                // The customer's name, 群 + tag + 甲, appears as a text box value, and the first
                // grid row carries the promotion and its product.
                Assert.Contains("value=\"群" + tag + "甲\"", client.Html);
                Assert.Contains("|交叉" + tag + "|||打印机|", Rows(client.Html, "gvXSell")[0]);
                // The grid links to the detail dialog with this prompt's id; &amp; is the
                // HTML-encoded ampersand.
                Assert.Contains("linkPath=MarketAnalysis/Promotion/PromoXsellDetail.aspx&amp;XSellID=" + xsell, client.Html);

                // The detail dialog: a refusal with its reason.
                client.Get("MarketAnalysis/Promotion/PromoXsellDetail.aspx?XSellID=" + xsell);
                Assert.Contains(">交叉" + tag + "</td>", client.Html);
                // Status 1 is saved with rejection reason 1. Reopening the dialog below shows
                // reason 1 preselected as 价格太高, which shows that it was stored.
                client.Post(new Dictionary<string, string> { { "ddlStatus", "1" }, { "ddlRej", "1" }, { "ddlOfferMethod", "2" }, { "txtComment", "太贵" }, { "btnSave", "保存" } });
                Assert.Contains("alert('保存成功！')", client.Html);
                client.Get("MarketAnalysis/Promotion/PromoXsellDetail.aspx?XSellID=" + xsell);
                Assert.Contains("<option selected=\"selected\" value=\"1\">价格太高</option>", client.Html);

                // Answering on the customer's page records the talk and takes the prompt off the customer's list.
                client.Get("MarketAnalysis/Promotion/PromoXSell.aspx?CustKey=" + cust);
                // gvXSell$ctl02$ddlPromStatus is the status list of the first grid row; the value
                // 2 is stored as 接受 in the communication result checked below.
                client.Post(new Dictionary<string, string> { { "gvXSell$ctl02$ddlPromStatus", "2" }, { "ddlCustContactman", contact }, { "ddlOfferMeth", "1" }, { "txtContent", "推荐打印机" }, { "btnSave", "保存" } });
                Assert.Contains("alert('保存成功！')", client.Html);
                // Trim removes any padding around the stored result before it is compared.
                Assert.Equal("产品推广:交叉" + tag + ";推广状态:接受;", db.ExecuteScalar("SELECT CCMM_RESULT FROM CUST_COMMUNICATION WHERE CCMM_CUST_KEY = N'" + cust + "'").ToString().Trim());
                client.Get("MarketAnalysis/Promotion/PromoXSell.aspx?CustKey=" + cust);
                Assert.Empty(Rows(client.Html, "gvXSell"));
            }
        }

        /// <summary>A customer without a contact (the new-customer screen always saves one with him) in the group answers with an offer method too.</summary>
        [Fact]
        public void ACustomerWithoutContactsAnswersWithAnOfferMethod()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A random nine-digit key from 900000000 to 999999998, since the upper bound of Next
            // is exclusive.
            string cust = new Random().Next(900000000, 999999999).ToString();
            // Inserted directly as a CUST row and given no CUST_CONTACTMAN row, before Offered
            // sets up the group.
            db.ExecuteNonquery("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_TYP_CD, CUS_ADDR_LINE1) VALUES (N'" + cust + "', N'群" + tag + "丙', 2, N'深圳市')");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                PromotionFormTests.Offered(client, tag, "交叉" + tag);   // the group 群tag takes him in too
                client.Get("MarketAnalysis/Promotion/PromoXSell.aspx?CustKey=" + cust);
                // Unlike the answer in the other cross-sell test, this post sends no
                // ddlCustContactman.
                client.Post(new Dictionary<string, string> { { "gvXSell$ctl02$ddlPromStatus", "2" }, { "ddlOfferMeth", "1" }, { "txtContent", "推荐打印机" }, { "btnSave", "保存" } });
                Assert.Contains("alert('保存成功！')", client.Html);
                // The stored method code is the posted ddlOfferMeth value, 1.
                Assert.Equal("1", db.ExecuteScalar("SELECT CCMM_METHOD_CD FROM CUST_COMMUNICATION WHERE CCMM_CUST_KEY = N'" + cust + "'").ToString().Trim());
            }
        }

        [Fact]
        public void TheTestCustomersAreAtMostTheTestCount()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string prom = PromotionFormTests.Enter(client, tag, "测试" + tag);
                PromotionFormTests.Launch(client, prom);   // offers the product to the group's two customers
                // TestCnt caps the list: with 5 both customers of the group appear, and with 1
                // only one does.
                client.Get("MarketAnalysis/Promotion/PromoTestCust.aspx?PromID=" + prom + "&TestCnt=5");
                List<string> rows = Rows(client.Html, "gvCustList");
                Assert.Equal(2, rows.Count);
                Assert.Contains("|群" + tag, rows[0]);   // the chief contact: the customer himself
                client.Get("MarketAnalysis/Promotion/PromoTestCust.aspx?PromID=" + prom + "&TestCnt=1");
                Assert.Single(Rows(client.Html, "gvCustList"));
            }
        }

        /// <summary>The customer-group dialog keeps its group in the promotion form's session table (that form
        /// is not in the build); a test ending before today is refused before that.</summary>
        [Fact]
        public void TheCustomerGroupDialogRefusesATestEndingInThePast()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // PromoId=1 is only a query value here; the check under test concerns the dates.
                client.Get("MarketAnalysis/Promotion/PromoCustGroup.aspx?PromoId=1");
                // Both test dates lie in 2020, so the end date is already before today when the
                // save runs.
                client.Post(new Dictionary<string, string> { { "txtTestCustPec", "10" }, { "txtTestStartDT", "2020-01-01" }, { "txtTestEndDT", "2020-01-31" }, { "btnSave", "保存" } });
                Assert.Contains("alert('测试结束日期不能小于当前日期！')", client.Html);
            }
        }
    }
}
