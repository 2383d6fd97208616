using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>
    /// 011's promotions: the promotion list (search, delete), a customer's cross-sells with their
    /// detail dialog, and the test customers of a promotion. Promotions, their cross-sell prompts and
    /// customers are entered as rows (the customer screens are not in the build), products on 062's ProductInfo.
    /// </summary>
    [Collection("site")]
    public class PromotionTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PromotionTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string NewPromotion(string name, int state)
        {
            db.ExecuteNonqueryWithParam("INSERT INTO PROMOTION (PRO_PROM_NM, PRO_START_DT, PRO_END_DT, PRO_STAT_CD) VALUES (@n, '2030-03-01', '2030-03-31', @s)",
                new SqlParameter("@n", name), new SqlParameter("@s", state));
            return db.ExecuteScalar("SELECT MAX(PRO_PROM_ID) FROM PROMOTION").ToString();
        }

        /// <summary>A customer with a chief contact and a current cross-sell prompt of the promotion for a product.</summary>
        private string NewPrompt(string promId, string tag)
        {
            string cust = "PX" + tag;
            PromotionFormTests.NewProduct(site.BaseUrl, cust, "打印机", "10");
            db.ExecuteNonqueryWithParam(@"INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_EMP_ID, CUS_ADDR_LINE1, CUS_TYP_CD, CUS_CREATE_DT) VALUES (@c, @n, N'1', N'深圳市', 2, '2020-01-01');
INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_CUST_KEY, CCM_NAME, CCM_TEL, CCM_CHIEFLY_FG, CCM_DEL_FG) VALUES (@c, @c, N'张三', N'0755-1', 1, 0);
INSERT INTO CUST_XSELL_PROMPT (AXS_C_CUST_KEY, AXS_P_PROD_CD, AXS_PM_PROM_ID, AXS_EXPIRATION_DT, AXS_EFFECTIVE_DT, AXS_STATUS_CD, AXS_ST_FLG) VALUES (@c, @c, @p, '2020-01-01', '2099-01-01', 0, 0)",
                new SqlParameter("@c", cust), new SqlParameter("@n", "客户" + cust), new SqlParameter("@p", int.Parse(promId)));
            return cust;
        }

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
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string fresh = NewPromotion("春季" + tag, 0);
            string running = NewPromotion("夏季" + tag, 2);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Promotion/PromotionList.aspx");
                client.Post(new Dictionary<string, string> { { "txtPromoName", tag }, { "ddlPromStatCd", "" }, { "btnSearch", "查询" } });
                List<string> rows = Rows(client.Html, "gvPromotion");
                Assert.Equal(2, rows.Count);
                Assert.Contains("|" + fresh + "|||春季" + tag + "||2030-03-01||2030-03-31||新建|", rows[0]);
                Assert.Contains("|" + running + "|||夏季" + tag + "||2030-03-01||2030-03-31||执行|", rows[1]);
                // Only a new promotion can be picked for deletion.
                Assert.Matches("name=\"gvPromotion\\$ctl03\\$chkSingleSelect\" disabled=\"disabled\"", client.Html);

                client.Post(new Dictionary<string, string> { { "txtPromoName", tag }, { "ddlPromStatCd", "2" }, { "btnSearch", "查询" } });
                Assert.Single(Rows(client.Html, "gvPromotion"));

                client.Post(new Dictionary<string, string> { { "txtPromoName", tag }, { "ddlPromStatCd", "" }, { "btnSearch", "查询" } });
                client.Post(new Dictionary<string, string> { { "txtPromoName", tag }, { "ddlPromStatCd", "" }, { "gvPromotion$ctl02$chkSingleSelect", "on" }, { "btnDel", "删除" } });
                Assert.Contains("alert('产品推广编号(" + fresh + ")删除成功！')", client.Html);
                rows = Rows(client.Html, "gvPromotion");
                Assert.Single(rows);
                Assert.Contains("|夏季" + tag + "|", rows[0]);
            }
        }

        [Fact]
        public void ACustomersCrossSellIsAnsweredAndItsTalkRecorded()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string prom = NewPromotion("交叉" + tag, 2);
            string cust = NewPrompt(prom, tag);
            string xsell = db.ExecuteScalar("SELECT AXS_XSELL_ID FROM CUST_XSELL_PROMPT WHERE AXS_C_CUST_KEY = N'" + cust + "'").ToString();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Promotion/PromoXSell.aspx?CustKey=" + cust);
                Assert.Contains("value=\"客户" + cust + "\"", client.Html);
                Assert.Contains("|交叉" + tag + "|||打印机|", Rows(client.Html, "gvXSell")[0]);
                Assert.Contains("linkPath=MarketAnalysis/Promotion/PromoXsellDetail.aspx&amp;XSellID=" + xsell, client.Html);

                // The detail dialog: a refusal with its reason.
                client.Get("MarketAnalysis/Promotion/PromoXsellDetail.aspx?XSellID=" + xsell);
                Assert.Contains(">交叉" + tag + "</td>", client.Html);
                client.Post(new Dictionary<string, string> { { "ddlStatus", "1" }, { "ddlRej", "1" }, { "ddlOfferMethod", "2" }, { "txtComment", "太贵" }, { "btnSave", "保存" } });
                Assert.Contains("alert('保存成功！')", client.Html);
                client.Get("MarketAnalysis/Promotion/PromoXsellDetail.aspx?XSellID=" + xsell);
                Assert.Contains("<option selected=\"selected\" value=\"1\">价格太高</option>", client.Html);

                // Answering on the customer's page records the talk and takes the prompt off the customer's list.
                client.Get("MarketAnalysis/Promotion/PromoXSell.aspx?CustKey=" + cust);
                client.Post(new Dictionary<string, string> { { "gvXSell$ctl02$ddlPromStatus", "2" }, { "ddlCustContactman", cust }, { "ddlOfferMeth", "1" }, { "txtContent", "推荐打印机" }, { "btnSave", "保存" } });
                Assert.Contains("alert('保存成功！')", client.Html);
                Assert.Equal("产品推广:交叉" + tag + ";推广状态:接受;", db.ExecuteScalar("SELECT CCMM_RESULT FROM CUST_COMMUNICATION WHERE CCMM_CUST_KEY = N'" + cust + "'").ToString().Trim());
                client.Get("MarketAnalysis/Promotion/PromoXSell.aspx?CustKey=" + cust);
                Assert.Empty(Rows(client.Html, "gvXSell"));
            }
        }

        [Fact]
        public void TheTestCustomersAreAtMostTheTestCount()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string prom = NewPromotion("测试" + tag, 1);
            NewPrompt(prom, tag + "a");
            NewPrompt(prom, tag + "b");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Promotion/PromoTestCust.aspx?PromID=" + prom + "&TestCnt=5");
                List<string> rows = Rows(client.Html, "gvCustList");
                Assert.Equal(2, rows.Count);
                Assert.Contains("|张三|", rows[0]);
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
                client.Get("MarketAnalysis/Promotion/PromoCustGroup.aspx?PromoId=1");
                client.Post(new Dictionary<string, string> { { "txtTestCustPec", "10" }, { "txtTestStartDT", "2020-01-01" }, { "txtTestEndDT", "2020-01-31" }, { "btnSave", "保存" } });
                Assert.Contains("alert('测试结束日期不能小于当前日期！')", client.Html);
            }
        }
    }
}
