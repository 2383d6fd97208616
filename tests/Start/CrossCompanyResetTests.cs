/*
 * Checks over HTTP that the cross-company screen's reset link hands the page's own openwindow
 * script a URL ending in LoginPage.aspx, and that this URL opens a page with a password box.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.Start
{
    /// <summary>
    /// FrmCrossCompany: its reset-password link calls the page's openwindow with web.config's ResetPasswordURL,
    /// which opens a screen of the site, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CrossCompanyResetTests
    {
        private readonly SiteFixture site;

        public CrossCompanyResetTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ResetLink_OpensTheResetUrlThroughThePagesOpenwindow()
        {
            using (WebFormsClient client = new WebFormsClient(site.BaseUrl))
            {
                client.Get("FrmCrossCompany.aspx");
                Assert.Contains("function openwindow(url, name, width, height)", client.Html);
                // The capture stops at the first ampersand, which is where the HTML-encoded
                // closing quote begins. HtmlDecode then turns any other entities in the URL back
                // into characters.
                string url = WebUtility.HtmlDecode(Regex.Match(client.Html, "id=\"lnkResetUrl\" onclick=\"javascript:openwindow\\(&#39;([^&]*)&#39;").Groups[1].Value);
                Assert.EndsWith("/LoginPage.aspx", url);
                // Only the path is requested, relative to the test site's base URL, so the link's
                // host need not match the site under test.
                client.Get(new System.Uri(url).AbsolutePath.TrimStart('/'));
                Assert.Contains("name=\"txtPassword\"", client.Html);
            }
        }
    }
}
