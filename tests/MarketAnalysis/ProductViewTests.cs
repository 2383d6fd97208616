/*
 * Checks that a product found by its number on the product search page opens read-only. The test
 * makes a product with a unique number and searches for it. It then clicks the number link in the
 * first grid row, takes the URL the page hands to ShowProd, loads it and expects the name field to
 * be disabled.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>ProductSearch: a product's number opens it read-only in ProductCreate through the page's ShowProd.</summary>
    [Collection("site")]
    public class ProductViewTests
    {
        private readonly SiteFixture site;

        public ProductViewTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ProductNumber_OpensTheProduct()
        {
            // A fixed prefix plus the first 8 hex digits of a new Guid gives a product number that
            // differs on every run, so the search below matches only this product.
            string no = "PV" + Guid.NewGuid().ToString("N").Substring(0, 8);
            PromotionFormTests.NewProduct(site.BaseUrl, no, "PTV-lamp", "1");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Product/ProductSearch.aspx");
                client.Post(new Dictionary<string, string> { { "txtProdCD", no }, { "btnSearch", "查询" } });
                // In a GridView ctl01 is the header row and ctl02 the first data row. This
                // __EVENTTARGET postback is the click on that row's product number link.
                string html = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvProduct$ctl02$lbtnProdCD" } });
                Assert.Matches("function ShowProd\\(url\\) \\{ window.open\\(url", html);
                // The URL is the quoted argument of the first ShowProd call in the page. It is
                // resolved against the client's current location, since the page may give it as a
                // relative path.
                string url = Regex.Match(html, "ShowProd\\('([^']*)'\\)").Groups[1].Value;
                html = client.Get(new Uri(client.Location, url).ToString());
                Assert.Contains("value=\"PTV-lamp\" name=\"txtProdName\" disabled=\"disabled\"", html);
            }
        }
    }
}
