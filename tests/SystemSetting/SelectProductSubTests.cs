/*
 * Creates two products through the product form with a shared random tag, the second marked
 * stopped. It saves a custom search on module 90030 matching that tag and reads the search's id
 * back from the page. In single mode the picker must give only the active product a returnVal
 * link, while the stopped one is listed as plain link text. In multi mode one row is ticked and
 * confirmed, and the page closes itself with a true return value.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// SelectProduct_sub, the product picker the order, quotation and service forms open: products entered on the
    /// product form, found through a saved custom search; one picked (single: its fields handed back to the opener, a
    /// stopped product not pickable) or several ticked (multi).
    /// </summary>
    [Collection("site")]
    public class SelectProductSubTests
    {
        private readonly SiteFixture site;

        public SelectProductSubTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ProductsArePickedOneOrSeveral_AStoppedOneNot()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A separate HttpClient from ProductInfoTests saves the products; it is disposed
            // before the WebFormsClient session begins.
            HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl);
            Assert.Contains("CloseWindow()", ProductInfoTests.Save(http, "SystemSetting/ProductInfo.aspx?op=new",
                new Dictionary<string, string> { { "txtProductNumber", "SP" + tag + "A" }, { "txtProductName", "选" + tag }, { "txtUnitPrice", "12.5" } }));
            Assert.Contains("CloseWindow()", ProductInfoTests.Save(http, "SystemSetting/ProductInfo.aspx?op=new",
                new Dictionary<string, string> { { "txtProductNumber", "SP" + tag + "B" }, { "txtProductName", "停" + tag }, { "txtUnitPrice", "3" }, { "chbIsStop", "on" } }));
            http.Dispose();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=90030");
                // The first search condition gets "SP" plus the tag, which begins both product
                // numbers, and is marked for display.
                client.Post(new Dictionary<string, string> { { "txtSearchName", "选" + tag }, { "AdvancedSearchControl1$txtValue0", "SP" + tag }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                // The saved search appears as an option labelled with its name; the option's
                // numeric value is the query id posted to drpAllSearch.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">选" + tag + "<").Groups[1].Value;

                client.Get("SystemSetting/SelectProduct_sub.aspx?SearchType=single");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The active product's returnVal passes its number, name and the price 12.5
                // formatted as 12.50.
                Assert.Contains("onclick=\"returnVal(&#39;SP" + tag + "A&#39;,&#39;选" + tag + "&#39;,&#39;12.50&#39;,", client.Html);
                // The stopped product is still listed, but only as a link, with no returnVal
                // handler.
                Assert.Contains(">SP" + tag + "B</a>", client.Html);
                Assert.DoesNotContain("returnVal(&#39;SP" + tag + "B&#39;", client.Html);

                client.Get("SystemSetting/SelectProduct_sub.aspx?SearchType=multi");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // Takes the first check box of gvProduct; with the tagged query, that row is one
                // of the new products.
                string box = Regex.Match(client.Html, "name=\"(gvProduct\\$ctl\\d+\\$ckbSelect)\"").Groups[1].Value;
                // drpAllSearch is posted again alongside the tick and btnOK.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { box, "on" }, { "btnOK", "确定" } });
                Assert.Contains("window.returnValue = true;window.close();", client.Html);
            }
        }
    }
}
