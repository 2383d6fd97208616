/*
 * Covers entering and editing a customer's contacts through the ContactsInfo form. That form is
 * multipart because of its avatar upload, so it is posted with a plain HttpClient rather than
 * WebFormsClient. LoggedIn makes a cookie-holding client and signs in. Fields copies the page's
 * hidden and text inputs so a post carries the view state and current values, and Save lays the
 * test's fields and an avatar part over them. The main fact then reads the contact grid, the
 * avatar grid and the edit page, and finally lists the contacts through a custom query saved for
 * module 10020.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's contacts: the contact form (ContactsInfo, a multipart form for the avatar) enters and
    /// changes them, the customer form's grids (ContactGrid, ContactAvatarGrid) and the contact list
    /// (ContactsInfoList, by a saved custom query of module 10020) show them; an empty name is refused.
    /// </summary>
    [Collection("site")]
    public class ContactsInfoTests
    {
        private readonly SiteFixture site;

        public ContactsInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        internal static HttpClient LoggedIn()
        {
            // The cookie container keeps the session cookie from the login for every later request
            // of this client.
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(CreateCustomerTests.BaseUrl) };
            Dictionary<string, string> form = Fields(http.GetStringAsync("LoginPage.aspx").Result);
            // The login entries overwrite the scraped inputs of the same names.
            foreach (KeyValuePair<string, string> kv in WebFormsClient.LoginForm("admin", "admin")) form[kv.Key] = kv.Value;
            // HttpClient follows redirects by default, so the final request's path ending in
            // /Default.aspx shows the login succeeded.
            Assert.EndsWith("/Default.aspx", http.PostAsync("LoginPage.aspx", new FormUrlEncodedContent(form)).Result.RequestMessage.RequestUri.AbsolutePath);
            return http;
        }

        private static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Only inputs whose first attribute is type hidden or text are caught; checkboxes,
            // selects and textareas must be supplied by the caller, and a repeated name keeps its
            // last value.
            foreach (Match m in Regex.Matches(html, "<input type=\"(?:hidden|text)\"[^>]*>"))
                form[Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            return form;
        }

        /// <summary>Opens the form and saves it (btnAdd, which the save button's script clicks) with the fields and avatar file.</summary>
        internal static string Save(HttpClient http, string url, Dictionary<string, string> fields, string fileName, byte[] avatar)
        {
            string page = http.GetStringAsync(url).Result;
            // the save button's CheckPhone (js/PageFunctions.js, which the form loads) clicks btnAdd
            Assert.Contains("<script type=\"text/javascript\" src=\"../js/PageFunctions.js\"></script>", page);
            Assert.Matches("name=\"btnSave\"[^>]*onclick=\"return CheckPhone\\([^\"]*&#39;btnAdd&#39;\\);\"", page);
            Dictionary<string, string> form = Fields(page);
            // The test's fields overwrite scraped ones and add names the scrape misses, such as
            // checkbox entries like cbl_email$0.
            foreach (var kv in fields) form[kv.Key] = kv.Value;
            form["btnAdd"] = "保存";
            MultipartFormDataContent body = new MultipartFormDataContent();
            foreach (var kv in form) body.Add(new StringContent(kv.Value, Encoding.UTF8), kv.Key);
            ByteArrayContent file = new ByteArrayContent(avatar);
            // The file part is always sent, even with no bytes and an empty file name, as a
            // browser sends an untouched file input.
            file.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"RelatedFile\"", FileName = "\"" + fileName + "\"" };
            body.Add(file);
            return http.PostAsync(url, body).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The avatar content posted under the name li.gif.
        /// </summary>
        private static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

        [Fact]
        public void Contacts_AreEnteredChangedAndListed()
        {
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string key;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The customer is entered in a WebFormsClient session; the contacts are then saved
                // in a separate HttpClient session.
                key = CreateCustomerTests.NewCustomer(client, name, "0755-73");
            }
            string newUrl = "CustomerResource/ContactsInfo.aspx?op=new&custkey=" + key;
            using (HttpClient http = LoggedIn())
            {
                // cbl_email$0 ticks the first accept-mail box, which the edit page is later
                // required to show ticked.
                Assert.Contains("CloseWindow()", Save(http, newUrl, new Dictionary<string, string> { { "txtName", "张" + name }, { "txtContactTel", "13800000071" }, { "txtJobName", "经理" }, { "cbl_email$0", "1" } }, "", new byte[0]));
                Assert.Contains("CloseWindow()", Save(http, newUrl, new Dictionary<string, string> { { "txtName", "李" + name }, { "txtContactTel", "13800000072" } }, "li.gif", Gif));

                string grid = http.GetStringAsync("CustomerResource/ContactGrid.aspx?custkey=" + key).Result;
                Assert.Contains("张" + name, grid);
                Assert.Contains("经理", grid);
                Assert.Contains("李" + name, grid);
                // The second lblKey of the grid is the contact edited below; the ticked-box check
                // on its edit page requires it to be the one entered with cbl_email$0.
                string ccm = Regex.Matches(grid, "lblKey[^>]*>([^<]*)<")[1].Groups[1].Value;

                // Only the contact with an avatar shows in the avatar grid.
                string avatars = http.GetStringAsync("CustomerResource/ContactAvatarGrid.aspx?custkey=" + key).Result;
                Assert.Contains("李" + name, avatars);
                Assert.DoesNotContain("张" + name, avatars);
                // The saved avatar is referenced under UploadFiles/Contact with a hex-and-dash
                // file name and its .gif extension kept.
                Assert.Matches("UploadFiles/Contact/[0-9a-f-]+\\.gif", avatars);

                string edit = "CustomerResource/ContactsInfo.aspx?op=edit&custkey=" + key + "&key=" + ccm;
                // The accept-mail box 群发 ticked on entry (the types are those of the SMS/mail receive setting) shows ticked.
                Assert.Matches("<input id=\"cbl_email_0\" type=\"checkbox\" name=\"cbl_email\\$0\" checked=\"checked\"[^>]*/><label[^>]*>群发</label>", http.GetStringAsync(edit).Result);
                // Health 其他 (4): the page function CheckIsHealth opens the disability box, whose text is saved.
                Assert.Contains("保存成功！", Save(http, edit, new Dictionary<string, string> { { "txtName", "张" + name }, { "txtContactTel", "13800000079" },
                    { "ddlHealth", "4" }, { "txtDisabilityDesc", "左腿" + name } }, "", new byte[0]));
                // The changed phone must replace the old one in the grid.
                Assert.Contains("13800000079", http.GetStringAsync("CustomerResource/ContactGrid.aspx?custkey=" + key).Result);
                string page = http.GetStringAsync(edit).Result;
                Assert.Contains("onchange=\"CheckIsHealth(this,&#39;txtDisabilityDesc&#39;)\"", page);
                Assert.Contains("function CheckIsHealth(ddl, descId) { document.getElementById(descId).readOnly = ddl.value != '4'; }", page);
                // With 4 chosen, the description box must hold the saved text and not be rendered
                // read-only.
                string desc = Regex.Match(page, "<input[^>]*name=\"txtDisabilityDesc\"[^>]*>").Value;
                Assert.Contains("value=\"左腿" + name + "\"", desc);
                Assert.DoesNotContain("readOnly", desc);
            }
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=10020");
                // The saved query filters its first condition by the unique name and displays the
                // first three columns, so the list shows only this customer's contacts.
                client.Post(new Dictionary<string, string> { { "txtSearchName", query }, { "btnSave", "保存" }, { "AdvancedSearchControl1$txtValue0", name },
                    { "AdvancedSearchControl1$chkDisplay0", "on" }, { "AdvancedSearchControl1$chkDisplay1", "on" }, { "AdvancedSearchControl1$chkDisplay2", "on" } });
                client.Get("CustomerResource/ContactsInfoList.aspx");
                // The dropdown option's value is the saved query's id, found by the query's unique
                // name.
                string id = Regex.Match(client.Html, "value=\"(\\d+)\">" + query + "<").Groups[1].Value;
                // A postback from drpAllSearch with that id runs the saved query on the list.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", id } });
                Assert.Contains("张" + name, client.Html);
                Assert.Contains("李" + name, client.Html);
                Assert.Contains("13800000079", client.Html);
            }
        }

        [Fact]
        public void ContactWithoutName_IsRefused()
        {
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string key;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                key = CreateCustomerTests.NewCustomer(client, name, "0755-74");
            }
            using (HttpClient http = LoggedIn())
            {
                string html = Save(http, "CustomerResource/ContactsInfo.aspx?op=new&custkey=" + key, new Dictionary<string, string> { { "txtName", "" }, { "txtContactTel", "13800000074" } }, "", new byte[0]);
                // An empty name makes the required validator show its star, and no contact with
                // the posted phone may reach the grid.
                Assert.Matches("<span id=\"rfvName\"[^>]*>\\*</span>", html);
                Assert.DoesNotContain("13800000074", http.GetStringAsync("CustomerResource/ContactGrid.aspx?custkey=" + key).Result);
            }
        }
    }
}
