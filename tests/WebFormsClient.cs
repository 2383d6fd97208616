using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Lorrolio.CRMS.Tests
{
    /// <summary>
    /// Drives a WebForms page as a browser does: keeps the cookies, reads the hidden state fields of
    /// the page it got, and posts the form back with them and the values a user enters.
    /// </summary>
    public class WebFormsClient : IDisposable
    {
        private readonly HttpClient http;
        private readonly Uri baseUri;
        public string Html { get; private set; }
        public Uri Location { get; private set; }
        public HttpStatusCode Status { get; private set; }

        public WebFormsClient(string baseUrl)
        {
            baseUri = new Uri(baseUrl);
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true })
            {
                Timeout = TimeSpan.FromMinutes(5)
            };
        }

        /// <summary>The login page's form (LoginPage.aspx) with a user name and password.</summary>
        public static Dictionary<string, string> LoginForm(string user, string password)
        {
            return new Dictionary<string, string> { { "txtUser", user }, { "txtPassword", password }, { "txtCode", "" }, { "btnLogin", "login" } };
        }

        /// <summary>A client logged in as the seeded administrator (admin/admin), on the frame page; in the given
        /// language (its LCID, as the login page's language list hands it over) or the default one.</summary>
        public static WebFormsClient LoggedIn(string baseUrl, string language = null)
        {
            WebFormsClient client = new WebFormsClient(baseUrl);
            client.Get("LoginPage.aspx");
            Dictionary<string, string> form = LoginForm("admin", "admin");
            if (language != null) form["hdfCurrentLangKey"] = language;
            client.Post(form);
            Assert.True(client.Location.AbsolutePath.EndsWith("/Default.aspx"),
                "login refused: " + Regex.Match(client.Html, "id=\"lblMsg\"[^>]*>([^<]*)").Groups[1].Value);
            return client;
        }

        /// <summary>From now on sends a browser's User-Agent, for which the pages also render their validators' scripts.</summary>
        public WebFormsClient AsBrowser()
        {
            http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0");
            return this;
        }

        public string Get(string path)
        {
            return Read(http.GetAsync(new Uri(baseUri, path)).Result);
        }

        /// <summary>Posts the current page's form: its hidden and input fields, then the given values
        /// (a button is "clicked" by giving its name and value).</summary>
        public string Post(IDictionary<string, string> values)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = Attr(m.Value, "type") ?? "text";
                string name = Attr(m.Value, "name");
                if (name == null || type == "submit" || type == "button" || type == "image") continue;
                if ((type == "checkbox" || type == "radio") && m.Value.IndexOf("checked", StringComparison.OrdinalIgnoreCase) < 0) continue;
                form[name] = WebUtility.HtmlDecode(Attr(m.Value, "value") ?? "");
            }
            foreach (KeyValuePair<string, string> kv in values)
                form[kv.Key] = kv.Value;
            Match action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            Uri target = action.Success ? new Uri(Location, WebUtility.HtmlDecode(action.Groups[1].Value)) : Location;
            return Read(http.PostAsync(target, new StringContent(string.Join("&", form.Select(kv => WebUtility.UrlEncode(kv.Key) + "=" + WebUtility.UrlEncode(kv.Value))),
                System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result);
        }

        private string Read(HttpResponseMessage response)
        {
            Status = response.StatusCode;
            Location = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        private static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\s" + name + "\\s*=\\s*\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        public void Dispose() { http.Dispose(); }
    }
}
