/*
 * Drives the older product pages with two kinds of client. An HttpClient built by LoggedIn is used
 * because ProductCreate needs a multipart post for its file field, and the shared WebFormsClient
 * is used for the search grid. Save is the single path into ProductCreate: it reads the page's
 * hidden fields and offered number, lays the defaults and then the caller's fields over them, and
 * posts everything with a flUpload file part. The tests assert on the alert or ShowConform script
 * in the returned page, match refusals against resource messages through Message, and check rows
 * in PRODUCT directly with SqlHelper.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>The older product screens: ProductCreate.aspx (a multipart form, for its picture), ProductSearch.aspx
    /// (search, delete) and ProdPicture.aspx (the picture's bytes).</summary>
    [Collection("site")]
    public class ProductTests
    {
        /// <summary>
        /// Save both gets and posts this page; the read-only test opens it with Type=UPDATE and a
        /// product number.
        /// </summary>
        private const string Create = "MarketAnalysis/Product/ProductCreate.aspx";
        private readonly SiteFixture site;

        public ProductTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the text of a resource key, so the assertions follow whatever message the page
        /// alerts rather than a copied string.
        /// </summary>
        private static string Message(string key)
        {
            return Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString(key);
        }

        /// <summary>A client logged in as the administrator that posts multipart forms.</summary>
        private HttpClient LoggedIn()
        {
            // The client's own cookie container carries the session cookie from login to every
            // later request, and BaseAddress lets the tests pass relative paths.
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.BaseUrl) };
            string login = http.GetStringAsync("LoginPage.aspx").Result;
            // The login page's hidden fields, such as the view state, are posted back with the
            // credentials so the page accepts the form as its own postback.
            Dictionary<string, string> form = Hidden(login);
            foreach (KeyValuePair<string, string> kv in WebFormsClient.LoginForm("admin", "admin")) form[kv.Key] = kv.Value;
            // The handler follows the redirect, so the final request's path shows where the login
            // ended; reaching Default.aspx means it succeeded.
            Assert.EndsWith("/Default.aspx", http.PostAsync("LoginPage.aspx", new FormUrlEncodedContent(form)).Result.RequestMessage.RequestUri.AbsolutePath);
            return http;
        }

        private static Dictionary<string, string> Hidden(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Matches only hidden inputs written with their attributes in the order type, name,
            // id, value; values are HTML-decoded because the page encodes them, and a repeated
            // name keeps its last value.
            foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            return form;
        }

        /// <summary>Opens the create form, then saves it with the given fields (over the defaults) and picture.</summary>
        internal static string Save(HttpClient http, Dictionary<string, string> fields, byte[] picture)
        {
            string html = http.GetStringAsync(Create).Result;
            Dictionary<string, string> form = Hidden(html);
            // Reads the product number the form offers, with value written before name as the page
            // renders it. Posting it back saves the product under that number unless the caller's
            // fields replace txtProdCD, as the duplicate test does with PTDUP.
            form["txtProdCD"] = Regex.Match(html, "value=\"([^\"]*)\" name=\"txtProdCD\"").Groups[1].Value;
            // Defaults: class 1, main unit 个, auxiliary unit 箱, empty numbers, and btnAdd as the
            // pressed button. For example, PTB-three overrides only the auxiliary unit to 个, which
            // then equals the default main unit.
            foreach (var kv in new Dictionary<string, string> { { "ddlProdClass", "1" }, { "txtProdPrice", "" }, { "txtMinPrice", "" }, { "ddlProdUM", "个" },
                { "txtProdSpec", "" }, { "ddlProdAuxUM", "箱" }, { "txtAuxQty", "" }, { "txtProdLongDesc", "" }, { "txtProdDefault", "" }, { "btnAdd", "保存" } })
                form[kv.Key] = kv.Value;
            // The caller's fields go in last, so they win over both the hidden fields and the
            // defaults.
            foreach (var kv in fields) form[kv.Key] = kv.Value;
            MultipartFormDataContent body = new MultipartFormDataContent();
            foreach (var kv in form) body.Add(new StringContent(kv.Value, Encoding.UTF8), kv.Key);
            ByteArrayContent file = new ByteArrayContent(picture ?? new byte[0]);   // no picture: an empty file field, as a browser sends
            // Name and file name are quoted explicitly; the file name is "" when there is no
            // picture and p.gif otherwise.
            file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"flUpload\"", FileName = picture == null ? "\"\"" : "\"p.gif\"" };
            body.Add(file);
            // Blocks on the post and returns the page body for the caller's script assertions.
            return http.PostAsync(Create, body).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>A product (on sale) entered on ProductCreate; returns the number the form gave it.</summary>
        internal static string NewProduct(string baseUrl, string name, string price, string unit = "个")
        {
            // This method is static, so it logs in through ProductInfoTests.LoggedIn instead of
            // this class's instance LoggedIn.
            using (HttpClient http = Lorrolio.CRMS.Tests.SystemSetting.ProductInfoTests.LoggedIn(baseUrl))
                Assert.Contains("ShowConform", Save(http, new Dictionary<string, string> { { "txtProdName", name }, { "txtProdPrice", price }, { "ddlProdUM", unit } }, null));
            // The product is found again by its name, so each caller passes a name no other
            // product has.
            return Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT PROD_PROD_CD FROM PRODUCT WHERE PROD_SHORT_DESC = N'" + name + "'"));
        }

        [Fact]
        public void Create_ListsTheProductsWithTheirPictureAndDeletesTheChecked()
        {
            // Removes the PTA products of earlier runs so the search below shows only the two
            // saved here.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM PRODUCT WHERE PROD_SHORT_DESC LIKE N'PTA%'");
            using (HttpClient http = LoggedIn())
            {
                string html = Save(http, new Dictionary<string, string> { { "txtProdName", "PTA-lamp" }, { "txtProdPrice", "12.5" } }, Encoding.ASCII.GetBytes("GIF89a-lamp"));
                Assert.Contains("ShowConform('新建成功')", html);   // the success, not only the action (COMMON_MESSAGE_NEW)
                Assert.Matches("value=\"" + DateTime.Now.ToString("yyyyMMdd") + "\\d{4}\" name=\"txtProdCD\"", html);   // the next number
                Assert.Contains("ShowConform", Save(http, new Dictionary<string, string> { { "txtProdName", "PTA-desk" }, { "ddlProdClass", "2" } }, null));
                string lamp = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT PROD_PROD_CD FROM PRODUCT WHERE PROD_SHORT_DESC = N'PTA-lamp'"));
                // ProdPicture returns the stored bytes; read back as text, they equal the ASCII
                // bytes that were sent.
                Assert.Equal("GIF89a-lamp", http.GetStringAsync("MarketAnalysis/Product/ProdPicture.aspx?ProdCD=" + lamp).Result);
            }
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MarketAnalysis/Product/ProductSearch.aspx");
                string html = client.Post(new Dictionary<string, string> { { "txtProdName", "PTA" }, { "btnSearch", "查询" } });
                Assert.Contains("PTA-lamp", html);
                Assert.Contains("PTA-desk", html);
                // The price 12.5 is listed with two decimals.
                Assert.Contains("12.50", html);
                Assert.Contains("软件", html);   // the desk's class
                // ctl02 is the first data row of gvProduct; the assertions that follow show that
                // this row is the lamp.
                html = client.Post(new Dictionary<string, string> { { "gvProduct$ctl02$chkSingleSelect", "on" }, { "btnDel", "删除" } });
                Assert.Contains("alert('删除成功')", html);   // COMMON_MESSAGE_DELETE
                Assert.DoesNotContain("PTA-lamp", html);
                Assert.Contains("PTA-desk", html);
            }
        }

        [Fact]
        public void Create_RefusesAnEmptyNameADuplicateCodeAndTheSameAuxiliaryUnit()
        {
            // Removing the PTDUP product of an earlier run lets PTB-one be saved again, so PTB-one
            // stays the only PTB row.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM PRODUCT WHERE PROD_PROD_CD = N'PTDUP'");
            using (HttpClient http = LoggedIn())
            {
                Assert.Contains("alert('" + Message("PROD_NAME_NULL") + "')", Save(http, new Dictionary<string, string> { { "txtProdName", "" } }, null));
                Assert.Contains("ShowConform", Save(http, new Dictionary<string, string> { { "txtProdCD", "PTDUP" }, { "txtProdName", "PTB-one" } }, null));
                Assert.Contains("alert('" + Message("PROD_CD_EXIST") + "')", Save(http, new Dictionary<string, string> { { "txtProdCD", "PTDUP" }, { "txtProdName", "PTB-two" } }, null));
                Assert.Contains("alert('" + Message("PROD_UM_SAME_AUX_UM") + "')",
                    Save(http, new Dictionary<string, string> { { "txtProdName", "PTB-three" }, { "ddlProdAuxUM", "个" }, { "txtAuxQty", "2" } }, null));
                // Only PTB-one was stored: the empty name, the duplicate code and the same-unit
                // saves all left no row.
                Assert.Equal(1, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(*) FROM PRODUCT WHERE PROD_SHORT_DESC LIKE N'PTB%'")));
            }
        }

        [Fact]
        public void Delete_KeepsAProductThatAnOrderHolds()
        {
            // no is the number searched for through txtProdCD below, the order's number, and part
            // of the customer's name.
            string no = "PO" + Guid.NewGuid().ToString("N").Substring(0, 8);
            PromotionFormTests.NewProduct(site.BaseUrl, no, "PTC-ordered", "1");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The order line holds the product, which is why the delete below is refused.
                SalesBehavior.NewOrderTests.SaveOrder(client, SalesBehavior.NewOrderTests.OwnedCustomer(client, "订" + no), no, new[] { no, "PTC-ordered", "1", "1", "1" });
                client.Get("MarketAnalysis/Product/ProductSearch.aspx");
                client.Post(new Dictionary<string, string> { { "txtProdCD", no }, { "btnSearch", "查询" } });
                // The search by code leaves a single row, and ctl02 checks it.
                string html = client.Post(new Dictionary<string, string> { { "gvProduct$ctl02$chkSingleSelect", "on" }, { "btnDel", "删除" } });
                Assert.Contains("alert('" + Message("PROD_DEL_ERR") + "')", html);
                Assert.Contains("PTC-ordered", html);
            }
        }

        [Fact]
        public void Update_OpensReadOnlyForAUserWithoutTheEditRight()
        {
            string no = NewProduct(site.BaseUrl, "PTD-" + Guid.NewGuid().ToString("N").Substring(0, 6), "1");
            // Runs the check as a user with only the rights given in the dictionary; the action
            // receives that user's client.
            Lorrolio.CRMS.Tests.SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 40060, "11000000" } }, (user, login) =>
            {
                string html = user.Get(Create + "?Type=UPDATE&ProdCD=" + no);
                // The name box is rendered disabled, and the save button is not rendered at all.
                Assert.Contains("name=\"txtProdName\" disabled=\"disabled\"", html);
                Assert.DoesNotContain("name=\"btnAdd\"", html);
            });
        }
    }
}
