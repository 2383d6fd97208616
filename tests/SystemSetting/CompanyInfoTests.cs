/*
 * Tests the company-info dialog with a raw HttpClient, because its save form is multipart and
 * carries a logo file. LoggedIn logs in with a cookie container. Save fetches the edit page,
 * copies its hidden and text inputs through Fields, overlays the caller's fields and the save
 * button, and posts them with an UploadLogo file part. The tests read the plain page back to check
 * the saved details. They also check that an uploaded picture returns byte for byte from the
 * page's img source, that a non-picture file is refused without saving, and that a restricted user
 * sees the alter button disabled.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The company info (SystemSetting/companyInfoSet, a multipart form for its logo): its dialog
    /// (operate=alter) saves the details, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CompanyInfoTests
    {
        private const string Edit = "SystemSetting/companyInfoSet.aspx?operate=alter";
        private readonly SiteFixture site;

        public CompanyInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A client logged in as the administrator that posts multipart forms.</summary>
        private HttpClient LoggedIn()
        {
            // The cookie container keeps the session cookie from the login, so later requests on
            // this client are authenticated. BaseAddress lets every relative path resolve against
            // the site.
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.BaseUrl) };
            // Hidden fields of the login page, such as view state, are collected first;
            // LoginForm's fields then overwrite any keys they share.
            Dictionary<string, string> form = Fields(http.GetStringAsync("LoginPage.aspx").Result);
            foreach (KeyValuePair<string, string> kv in WebFormsClient.LoginForm("admin", "admin")) form[kv.Key] = kv.Value;
            // HttpClient follows the redirect, and RequestMessage holds the final request, so the
            // login counts as successful only if it ended on /Default.aspx.
            Assert.EndsWith("/Default.aspx", http.PostAsync("LoginPage.aspx", new FormUrlEncodedContent(form)).Result.RequestMessage.RequestUri.AbsolutePath);
            return http;
        }

        private static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // The regex only matches inputs whose type attribute comes first and is hidden or
            // text, so checkboxes, buttons and file inputs are left out.
            foreach (Match m in Regex.Matches(html, "<input type=\"(?:hidden|text)\"[^>]*>"))
                form[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            return form;
        }

        /// <summary>Opens the dialog and saves it with the given fields and logo file.</summary>
        private static string Save(HttpClient http, Dictionary<string, string> fields, string fileName, byte[] logo)
        {
            Dictionary<string, string> form = Fields(http.GetStringAsync(Edit).Result);
            // The caller's fields replace the values the page rendered; every other field is
            // posted back unchanged.
            foreach (var kv in fields) form[kv.Key] = kv.Value;
            // The save button's name must be in the form for WebForms to raise its click.
            form["but_update"] = "保存";
            MultipartFormDataContent body = new MultipartFormDataContent();
            // Each field is sent as its own UTF-8 text part.
            foreach (var kv in form) body.Add(new StringContent(kv.Value, Encoding.UTF8), kv.Key);
            ByteArrayContent file = new ByteArrayContent(logo);
            // The quotes are added by hand around Name and FileName. An empty fileName with zero
            // bytes gives the empty file part that a browser sends when no file is picked.
            file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"UploadLogo\"", FileName = "\"" + fileName + "\"" };
            body.Add(file);
            // Blocks on .Result and returns the response body for the caller's assertions.
            return http.PostAsync(Edit, body).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void Save_KeepsTheDetails()
        {
            using (HttpClient http = LoggedIn())
            {
                // No logo chosen: an empty file field, as a browser sends.
                string html = Save(http, new Dictionary<string, string> { { "txt_Phone", "021-5550001" }, { "txt_Fax", "021-5550002" }, { "txt_Email", "info@example.cn" } }, "", new byte[0]);
                Assert.Contains("alert('保存成功')", html);
                html = http.GetStringAsync("SystemSetting/companyInfoSet.aspx").Result;
                // On the plain page the saved phone appears in a disabled, read-only box.
                Assert.Matches("value=\"021-5550001\" name=\"txt_Phone\" disabled", html);
                Assert.Matches("value=\"021-5550002\" name=\"txt_Fax\"", html);
                Assert.Matches("value=\"info@example.cn\" name=\"txt_Email\"", html);
                // The company name was not among the posted overrides, yet it must still have a
                // non-empty value, so a save keeps the fields it did not change.
                Assert.Matches("value=\"[^\"]+\" name=\"txt_incName\"", html);
            }
        }

        /// <summary>The uploaded GIF is kept in CP_LOGO and the page's image (SystemSetting/Image.aspx) answers it.</summary>
        [Fact]
        public void Save_ShowsTheUploadedLogo()
        {
            byte[] gif = Convert.FromBase64String("R0lGODlhBAACAIAAAP8AAP///ywAAAAABAACAAACBQQIECBQADs=");
            using (HttpClient http = LoggedIn())
            {
                Assert.Contains("alert('保存成功')", Save(http, new Dictionary<string, string>(), "logo.gif", gif));
                // The logo image's src is relative to the SystemSetting folder, so it is prefixed
                // with that path before fetching.
                string src = Regex.Match(http.GetStringAsync("SystemSetting/companyInfoSet.aspx").Result, "<img id=\"IMG\" src=\"([^\"]+)\"").Groups[1].Value;
                // The served bytes must equal the uploaded ones exactly.
                Assert.Equal(gif, http.GetByteArrayAsync("SystemSetting/" + src).Result);
            }
        }

        [Fact]
        public void Save_RefusesALogoThatIsNoPicture()
        {
            using (HttpClient http = LoggedIn())
            {
                string html = Save(http, new Dictionary<string, string> { { "txt_Phone", "021-5559999" } }, "logo.txt", Encoding.ASCII.GetBytes("text"));
                Assert.Contains("对不起，请选择正确的的图片", html);
                // The refused save must not have stored the phone number posted with it.
                Assert.DoesNotContain("021-5559999", http.GetStringAsync("SystemSetting/companyInfoSet.aspx").Result);
            }
        }

        [Fact]
        public void AUserWithoutTheUpdateRight_CannotStartAnEdit()
        {
            // The restricted user is expected to see the alter button rendered disabled.
            GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 70070, "11000000" } }, (user, login) =>
                Assert.Matches("name=\"but_alter\"[^>]*disabled=\"disabled\"", user.Get("SystemSetting/companyInfoSet.aspx")));
        }
    }
}
