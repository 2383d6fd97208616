/*
 * Drives SchemeInfo's attachment control with a raw HttpClient, because the upload needs a
 * multipart body. Fields scrapes a page's hidden and text inputs, and Post sends them back with
 * overrides and an optional file. Each step posts the HTML the previous step returned, so the page
 * state carries the upload into the save. The tests then check the stored file and the ATTACHMENT
 * table.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>AttachFile on SchemeInfo: an attachment uploaded with a new scheme is kept when the scheme
    /// is opened again (AttachFile deletes the user's unsaved uploads on opening) and its link gives the file; a saved
    /// attachment removed (X) on the edited scheme is deleted with the save.</summary>
    [Collection("site")]
    public class SchemeAttachmentTests
    {
        private readonly SiteFixture site;

        public SchemeAttachmentTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Maps each hidden or text input's name to its HTML-decoded value. A later input with the
        /// same name overwrites an earlier one, and an input without a value attribute maps to "".
        /// </summary>
        internal static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input type=\"(?:hidden|text)\"[^>]*>"))
                form[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            return form;
        }

        /// <summary>Posts the page's form as multipart (the form of a page carrying AttachFile), with a file when given.</summary>
        internal static string Post(HttpClient http, string url, string html, Dictionary<string, string> fields, string fileName, byte[] data, string fileField = "AttachFile$RelatedFile")
        {
            Dictionary<string, string> form = Fields(html);
            // The caller's fields override the scraped ones, for example a button name that makes
            // the page run that button's handler.
            foreach (var kv in fields) form[kv.Key] = kv.Value;
            MultipartFormDataContent body = new MultipartFormDataContent();
            foreach (var kv in form) body.Add(new StringContent(kv.Value, Encoding.UTF8), kv.Key);
            if (fileName != null)
            {
                ByteArrayContent file = new ByteArrayContent(data);
                // The file part defaults to the name AttachFile$RelatedFile; both the name and the
                // file name are written quoted into the header.
                file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"" + fileField + "\"", FileName = "\"" + fileName + "\"" };
                body.Add(file);
            }
            // Blocks on the async calls and returns the response body whatever the status code.
            return http.PostAsync(url, body).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Logs in as admin through an HttpClient with its own cookie container, so the session
        /// cookie is kept for later requests. The login page's scraped fields are posted back with
        /// the credentials from WebFormsClient.LoginForm laid over them.
        /// </summary>
        private HttpClient LoggedIn()
        {
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.BaseUrl) };
            Dictionary<string, string> login = Fields(http.GetStringAsync("LoginPage.aspx").Result);
            foreach (var kv in WebFormsClient.LoginForm("admin", "admin")) login[kv.Key] = kv.Value;
            http.PostAsync("LoginPage.aspx", new FormUrlEncodedContent(login)).Wait();
            return http;
        }

        [Fact]
        public void SavedAttachment_IsStillThereWhenTheSchemeIsOpenedAgain()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM SCHEME WHERE SCH_TITLE = N'SAT-attached'");
            using (HttpClient http = LoggedIn())
            {
                string url = "Studio/SchemeInfo.aspx?op=1";
                // Posting the upload button together with the file makes the page list the file as
                // a link before anything is saved.
                string html = Post(http, url, http.GetStringAsync(url).Result, new Dictionary<string, string> { { "AttachFile$btnUpload", ">" } }, "plan.txt", Encoding.ASCII.GetBytes("scheme plan"));
                Assert.Contains(">plan.txt</a>", html);
                // Saves from the HTML the upload returned, so the upload is tied to the new
                // scheme; CloseWindow() marks a successful save.
                html = Post(http, url, html, new Dictionary<string, string> { { "txtTitle", "SAT-attached" }, { "ddlStatus", "1" }, { "ddlPriority", "1" }, { "btnSave", "x" } }, null, null);
                Assert.Contains("CloseWindow()", html);

                string key = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT SCH_KEY FROM SCHEME WHERE SCH_TITLE = N'SAT-attached'"));
                http.GetStringAsync("Studio/SchemeInfo.aspx?op=2&key=" + key).Wait();     // opening the form again clears unsaved uploads
                html = http.GetStringAsync("Studio/SchemeInfo.aspx?op=0&key=" + key).Result;
                // The link is captured without its leading "../", so it resolves against the site
                // base and returns the stored file's content.
                string link = Regex.Match(html, "href=\"\\.\\./(UploadFiles/Scheme/[^\"]+)\"[^>]*>plan.txt<").Groups[1].Value;
                Assert.NotEqual("", link);
                Assert.Equal("scheme plan", http.GetStringAsync(link).Result);
            }
        }

        [Fact]
        public void SavedAttachment_IsRemovedOnTheEditedScheme()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM SCHEME WHERE SCH_TITLE = N'SAT-removed'");
            using (HttpClient http = LoggedIn())
            {
                string url = "Studio/SchemeInfo.aspx?op=1";
                string html = Post(http, url, http.GetStringAsync(url).Result, new Dictionary<string, string> { { "AttachFile$btnUpload", ">" } }, "old.txt", Encoding.ASCII.GetBytes("old plan"));
                Post(http, url, html, new Dictionary<string, string> { { "txtTitle", "SAT-removed" }, { "ddlStatus", "1" }, { "ddlPriority", "1" }, { "btnSave", "x" } }, null, null);
                string key = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT SCH_KEY FROM SCHEME WHERE SCH_TITLE = N'SAT-removed'"));

                url = "Studio/SchemeInfo.aspx?op=2&key=" + key;
                // Raises the postback of the delete link in the first attachment row of the grid;
                // the file disappears from the form before the save.
                html = Post(http, url, http.GetStringAsync(url).Result, new Dictionary<string, string> { { "__EVENTTARGET", "AttachFile$gvAttach$ctl02$lbtdelete" } }, null, null);
                Assert.DoesNotContain(">old.txt</a>", html);
                // The saved attachment's row is removed only by this save, which the count below
                // checks.
                Post(http, url, html, new Dictionary<string, string> { { "ddlStatus", "1" }, { "ddlPriority", "1" }, { "btnSave", "x" } }, null, null);
                Assert.Equal(0, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(1) FROM ATTACHMENT WHERE AT_RELATION_KEY = N'" + key + "' AND AT_FILE_NAME = N'old.txt'")));
                Assert.DoesNotContain(">old.txt</a>", http.GetStringAsync("Studio/SchemeInfo.aspx?op=0&key=" + key).Result);
            }
        }
    }
}
