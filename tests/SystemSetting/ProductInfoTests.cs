/*
 * Posts the product form as multipart data over a plain HttpClient, because the form carries a
 * file field, and checks the PRODUCT table after each save. Save and LoggedIn are shared with the
 * export and list tests. LoggedIn gets a cookie-holding client through the login page, and Save
 * replays the form's hidden and text inputs with the caller's fields laid over them. A save that
 * closes the dialog returns CloseWindow() in the page, while an edit returns the saved message
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// A product entered in the product form (SystemSetting/ProductInfo, a multipart form for its picture) with a number of
    /// its own and one numbered by the program, then edited; a product without a name is not saved.
    /// </summary>
    [Collection("site")]
    public class ProductInfoTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ProductInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Name of the product with this number, read straight from the database.
        /// </summary>
        private static string Name(string no)
        {
            return Convert.ToString(db.ExecuteScalar("SELECT PROD_NAME FROM PRODUCT WHERE PROD_PROD_NO = N'" + no + "'"));
        }

        /// <summary>Opens the form, then saves it with its inputs and the given fields, and an empty file field as a browser sends.</summary>
        internal static string Save(HttpClient http, string url, Dictionary<string, string> fields)
        {
            string html = http.GetStringAsync(url).Result;
            MultipartFormDataContent body = new MultipartFormDataContent();
            // The two alternatives cover inputs whose type comes before or after their name. Only
            // one of the group pairs 1,2 or 3,4 is filled per match, so joining them gives the
            // name and the value.
            foreach (Match m in Regex.Matches(html, "<input[^>]*type=\"(?:hidden|text)\"[^>]*name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\"|<input[^>]*name=\"([^\"]*)\"[^>]*type=\"(?:hidden|text)\"[^>]*value=\"([^\"]*)\""))
            {
                string name = m.Groups[1].Value + m.Groups[3].Value;
                // Inputs the caller sets are skipped here and added afterwards, so each field is
                // sent once. Values are HTML-decoded because the page encodes them.
                if (!fields.ContainsKey(name)) body.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value + m.Groups[4].Value), Encoding.UTF8), name);
            }
            foreach (var kv in fields) body.Add(new StringContent(kv.Value, Encoding.UTF8), kv.Key);
            // The button's name and text tell the page which button posted.
            body.Add(new StringContent("保存", Encoding.UTF8), "btnSave");
            ByteArrayContent file = new ByteArrayContent(new byte[0]);
            // Name and FileName include their quotes, so the header reads name="flUpload";
            // filename="", as a browser sends it when no file is chosen.
            file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"flUpload\"", FileName = "\"\"" };
            body.Add(file);
            // Blocks on Result; the returned text is the page after the save.
            return http.PostAsync(url, body).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>An HttpClient logged in as admin, or the given user (for the multipart form).</summary>
        internal static HttpClient LoggedIn(string baseUrl, string user = "admin", string password = "admin")
        {
            // The cookie container keeps the session cookies from the login post for every later
            // request.
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(baseUrl) };
            string page = http.GetStringAsync("LoginPage.aspx").Result;
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Copies the login page's hidden fields so the post is taken as a postback. The
            // pattern expects the attributes in type, name, id, value order.
            foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            // The login fields are laid over the hidden ones, replacing any field of the same
            // name.
            foreach (var kv in WebFormsClient.LoginForm(user, password)) form[kv.Key] = kv.Value;
            http.PostAsync("LoginPage.aspx", new FormUrlEncodedContent(form)).Wait();
            return http;
        }

        [Fact]
        public void ProductsAreEnteredAndEdited()
        {
            string no = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);
            HttpClient http = LoggedIn(site.BaseUrl);

            // An empty name must not save: there is no CloseWindow() and no row with this number.
            string html = Save(http, "SystemSetting/ProductInfo.aspx?op=new", new Dictionary<string, string> { { "txtProductNumber", no }, { "txtProductName", "" }, { "txtUnitPrice", "12.5" } });
            Assert.DoesNotContain("CloseWindow()", html);
            Assert.Equal("", Name(no));

            html = Save(http, "SystemSetting/ProductInfo.aspx?op=new", new Dictionary<string, string> { { "txtProductNumber", no }, { "txtProductName", "产品" + no }, { "txtUnitPrice", "12.5" } });
            Assert.Contains("CloseWindow()", html);
            Assert.Equal("产品" + no, Name(no));
            Assert.Equal(12.5m, Convert.ToDecimal(db.ExecuteScalar("SELECT PROD_UNIT_PRICE FROM PRODUCT WHERE PROD_PROD_NO = N'" + no + "'")));

            // With an empty number the program assigns one. The check asks only for one row with
            // this name and a non-empty number.
            html = Save(http, "SystemSetting/ProductInfo.aspx?op=new", new Dictionary<string, string> { { "txtProductNumber", "" }, { "txtProductName", "自动" + no }, { "txtUnitPrice", "3" } });
            Assert.Contains("CloseWindow()", html);
            Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM PRODUCT WHERE PROD_NAME = N'自动" + no + "' AND PROD_PROD_NO <> N''")));

            // In edit mode only the name is overridden; the other fields are sent as the form
            // loaded them.
            html = Save(http, "SystemSetting/ProductInfo.aspx?op=edit&from=1&productNo=" + no, new Dictionary<string, string> { { "txtProductName", "改名" + no } });
            Assert.Contains("保存成功！", html);
            Assert.Equal("改名" + no, Name(no));
            http.Dispose();
        }
    }
}
