/*
 * Checks the auto-number settings page through one logged-in WebFormsClient, whose calls run in
 * order so that each post follows the page the previous call returned. The first test checks that
 * the page opens with saving disabled and posts the update button to unlock the rows. It then
 * saves a new begin number and length for the last row, reloads to confirm them, and unlocks again
 * to save the row's earlier values back. The second test uses GroupRightsTests.AsUserWith to check
 * that a user given a single right sees the update button disabled.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The auto-number settings (SystemSetting/AutoIDSetting): change a class's first number and length, over HTTP.
    /// </summary>
    [Collection("site")]
    public class AutoIDSettingTests
    {
        /// <summary>
        /// The query carries type=2, and the test checks that the level-one menu link with this
        /// same query is the one marked selected.
        /// </summary>
        private const string Page = "SystemSetting/AutoIDSetting.aspx?type=2";
        /// <summary>
        /// WebForms prefixes the names of controls inside the content placeholder with this string,
        /// so for example P + "btnSave" gives "ctl00$ContentPlaceHolder1$btnSave".
        /// </summary>
        private const string P = "ctl00$ContentPlaceHolder1$";
        private readonly SiteFixture site;

        public AutoIDSettingTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Finds the first input tag whose name attribute equals name exactly, escaped so the $
        /// signs match literally, then reads its value attribute. If either match fails, the result
        /// is "" rather than null.
        /// </summary>
        private static string Value(string html, string name)
        {
            string input = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;
            return Regex.Match(input, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void Save_ChangesTheNumbersOfAClass()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                Assert.Contains("class=\"level1 selected\" href=\"AutoIDSetting.aspx?type=2\"", client.Html);
                Assert.Matches("name=\"" + Regex.Escape(P) + "btnSave\"[^>]*disabled=\"disabled\"", client.Html);
                client.Post(new Dictionary<string, string> { { P + "btnUpdate", "x" } });
                // Each match captures one row's naming-container prefix, such as
                // "ctl00$ContentPlaceHolder1$DLAutoIDSetting$ctl03$", so the row's txtBegin and
                // txtMaxLen can be addressed together.
                MatchCollection begins = Regex.Matches(client.Html, "name=\"(" + Regex.Escape(P) + "DLAutoIDSetting\\$ctl\\d+\\$)txtBegin\"");
                Assert.NotEmpty(begins);
                // The last row is edited, and its current values are kept in since and length so
                // they can be written back at the end.
                string row = begins[begins.Count - 1].Groups[1].Value;
                string since = Value(client.Html, row + "txtBegin"), length = Value(client.Html, row + "txtMaxLen");

                client.Post(new Dictionary<string, string> { { row + "txtBegin", "901" }, { row + "txtMaxLen", "7" }, { P + "btnSave", "x" } });
                Assert.Contains("自动编号配置更新成功", client.Html);
                client.Get(Page);
                Assert.Equal("901", Value(client.Html, row + "txtBegin"));
                Assert.Equal("7", Value(client.Html, row + "txtMaxLen"));

                // Update must be posted again before saving, because after the reload the save
                // button is disabled as at the start.
                client.Post(new Dictionary<string, string> { { P + "btnUpdate", "x" } });
                client.Post(new Dictionary<string, string> { { row + "txtBegin", since }, { row + "txtMaxLen", length }, { P + "btnSave", "x" } });
                Assert.Contains("自动编号配置更新成功", client.Html);
            }
        }

        [Fact]
        public void AUserWithoutTheUpdateRight_CannotStartAnEdit()
        {
            // The lambda fetches the page as the restricted user and expects the update button to
            // be rendered disabled.
            GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 70040, "11000000" } }, (user, login) =>
                Assert.Matches("name=\"" + Regex.Escape(P) + "btnUpdate\"[^>]*disabled=\"disabled\"", user.Get(Page)));
        }
    }
}
