/*
 * Enters a promotion and two products, opens ProductList through a saved search chosen from
 * drpAllSearch, and deletes products by checking boxes in the grid. After PromotionFormTests.Enter
 * the test expects a product numbered PF plus the tag and a saved search named 品 plus the tag,
 * which the dropdown then offers. A deleted product leaves one BUSINESS_LOG row with its number as
 * record key. The product the promotion offers stays and an alert comes back.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.MarketAnalysis;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// ProductList: products entered on the product form, listed through a saved custom search (module 90030), one
    /// deleted; a product a promotion offers is not deleted and gives the code's message.
    /// </summary>
    [Collection("site")]
    public class ProductListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ProductListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Name of the checkbox in the grid row whose text holds the given number. The &lt;/tr&gt;
        /// guard keeps the match inside one row. If the number is not listed, the result is an
        /// empty string.
        /// </summary>
        private static string Box(string html, string no)
        {
            return Regex.Match(html, "name=\"(gvProduct\\$ctl\\d+\\$chbSelect)\"(?:(?!</tr>).)*?>" + no + "<", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void ProductsAreListedByASavedSearchAndDeletedUnlessOffered()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                PromotionFormTests.Enter(client, tag, "推" + tag);
                HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl);
                foreach (string n in new[] { "A", "B" })
                    Assert.Contains("CloseWindow()", ProductInfoTests.Save(http, "SystemSetting/ProductInfo.aspx?op=new",
                        new Dictionary<string, string> { { "txtProductNumber", "PF" + tag + n }, { "txtProductName", "品" + n }, { "txtUnitPrice", "8" } }));
                http.Dispose();

                client.Get("SystemSetting/ProductList.aspx");
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">品" + tag + "<").Groups[1].Value;
                // Posting __EVENTTARGET as the dropdown acts as its auto-postback, so the grid
                // loads with the saved search.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                foreach (string no in new[] { "PF" + tag, "PF" + tag + "A", "PF" + tag + "B" })
                    Assert.Contains(">" + no + "</a>", client.Html);

                // drpAllSearch is posted again so the grid after the delete still uses the saved
                // search.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { Box(client.Html, "PF" + tag + "A"), "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">PF" + tag + "A</a>", client.Html);
                Assert.Contains(">PF" + tag + "B</a>", client.Html);
                // Exactly one log row of class 66 with this number as record key must be written.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM BUSINESS_LOG WHERE LOG_CLASS_ID = 66 AND LOG_RECORD_KEY = N'PF" + tag + "A'")));

                // Deleting the offered product must be refused with the referenced alert, and its
                // row must stay in PRODUCT.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { Box(client.Html, "PF" + tag), "on" }, { "btnDelete", "删除" } });
                Assert.Contains("alert('“PF" + tag + "”已被引用，不能删除！')", client.Html);
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM PRODUCT WHERE PROD_PROD_NO = N'PF" + tag + "'")));
            }
        }
    }
}
