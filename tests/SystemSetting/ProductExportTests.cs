/*
 * Creates products through the multipart product form, searches them on ProductExport, and exports
 * either the whole result or one checked row through the ProductOutput dialog. Export drives the
 * dialog as a separate request: it carries the list's search condition over in hfWhere and picks
 * two columns. It then puts the list page's Html and Location back on the client, so the test
 * keeps working on the list. A random tag in product numbers and names keeps each run's rows
 * apart.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// ProductExport and its dialog ProductOutput: products entered on the product form, searched, exported with the
    /// chosen columns (SETWINDOW program 90030); the checked products only, else all the search found.
    /// </summary>
    [Collection("site")]
    public class ProductExportTests
    {
        private readonly SiteFixture site;

        public ProductExportTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Export clicked on the list, then the dialog confirmed with the first two columns (number, name); the dialog's script copies the list's condition.</summary>
        private static string Export(WebFormsClient client, Dictionary<string, string> checks)
        {
            // The export button is posted together with any checked boxes. An empty ddlProType
            // keeps the type filter off.
            checks["btnExport"] = "导出到Excel";
            checks["ddlProType"] = "";
            client.Post(checks);
            // hfWhere is HTML-decoded from the list page, so the dialog receives the condition
            // text as plain text.
            string where = WebUtility.HtmlDecode(Regex.Match(client.Html, "name=\"hfWhere\" value=\"([^\"]*)\"").Groups[1].Value);
            Assert.Contains("ProductOutput.aspx", client.Html);
            string list = client.Html;
            Uri location = client.Location;
            client.Get("SystemSetting/ProductOutput.aspx");
            // Rows ctl02 and ctl03 of the dialog's column grid are the first two columns. Checking
            // them puts number and name in the sheet.
            client.Post(new Dictionary<string, string> { { "hfWhere", where }, { "gvList$ctl02$chkSelect", "on" }, { "gvList$ctl03$chkSelect", "on" }, { "btnConfirm", "确定" } });
            string sheet = client.Html;
            // Set by reflection so that later Regex lookups and posts in the test work on the list
            // page rather than on the dialog's output.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, list);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
            return sheet;
        }

        [Fact]
        public void SearchedOrCheckedProductsAreExported()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl);
            foreach (string n in new[] { "1", "2" })
                Assert.Contains("CloseWindow()", ProductInfoTests.Save(http, "SystemSetting/ProductInfo.aspx?op=new",
                    new Dictionary<string, string> { { "txtProductNumber", "0X" + tag + n }, { "txtProductName", "导" + tag }, { "txtUnitPrice", "5" } }));
            http.Dispose();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/ProductExport.aspx");
                client.Post(new Dictionary<string, string> { { "ddlProType", "" }, { "txtProductName", "导" + tag }, { "btSearch", "查询" } });
                Assert.Contains(">0X" + tag + "2</a>", client.Html);

                string sheet = Export(client, new Dictionary<string, string>());
                // The sheet writes numbers as ="..." cells. With nothing checked, both products of
                // the search are exported.
                Assert.Contains("=\"0X" + tag + "1\"", sheet);
                Assert.Contains("=\"0X" + tag + "2\"", sheet);

                // Finds the checkbox name in the same table row as product 2's number. The
                // tempered pattern stops at </tr>, so a box from another row is not matched.
                string box = Regex.Match(client.Html, "name=\"(gvProduct\\$ctl\\d+\\$chbSelect)\"(?:(?!</tr>).)*?>0X" + tag + "2<", RegexOptions.Singleline).Groups[1].Value;
                sheet = Export(client, new Dictionary<string, string> { { box, "on" } });
                Assert.DoesNotContain("0X" + tag + "1", sheet);
                Assert.Contains("=\"0X" + tag + "2\"", sheet);
            }
        }

        [Fact]
        public void AServiceProduct_ShowsItsCategory()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl))
                Assert.Contains("CloseWindow()", ProductInfoTests.Save(http, "SystemSetting/ProductInfo.aspx?op=new",
                    new Dictionary<string, string> { { "txtProductNumber", "0S" + tag }, { "txtProductName", "服" + tag }, { "ddlCategory", "3" }, { "txtUnitPrice", "5" } }));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/ProductExport.aspx");
                client.Post(new Dictionary<string, string> { { "ddlProType", "" }, { "txtProductName", "服" + tag }, { "btSearch", "查询" } });
                Assert.Matches("(?s)>0S" + tag + "</a>(?:(?!</tr>).)*<td>服务</td>", client.Html);    // 类别: code 3 of PROD_TYP_CD
            }
        }
    }
}
