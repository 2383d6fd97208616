/*
 * Exercises the reminder settings page under set.master with a logged-in client. Birthday finds
 * the ctlNN item of the birthday row. Keep builds a postback that re-ticks every checked box, so
 * rows the test leaves alone keep their state. Flags summarises each type's on/off label, which
 * lets the test prove that only the birthday row's days and repeat changed. One test saves days
 * and repeat, reads them back and restores them; the other posts the birthday switch as an
 * auto-postback and expects its days box to become disabled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The reminder settings (SystemSetting/AwareSetting, under set.master): days ahead and repeat of
    /// a reminder type, over HTTP.
    /// </summary>
    [Collection("site")]
    public class AwareSettingTests
    {
        private const string Page = "SystemSetting/AwareSetting.aspx?type=1";
        private const string P = "ctl00$ContentPlaceHolder1$DlAwareSetting$";
        private readonly SiteFixture site;

        public AwareSettingTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The item (ctlNN) of reminder type 0, the customer's birthday.</summary>
        private static string Birthday(string html)
        {
            // Matches the awareTypeId label whose text is 0; when no row has that type the result
            // is empty, and every field name built from it is wrong.
            return Regex.Match(html, "DlAwareSetting_(ctl\\d+)_awareTypeId\"[^>]*>0<").Groups[1].Value;
        }

        /// <summary>A click of button that keeps every checked box checked (the client posts them empty, as unchecked).</summary>
        private static Dictionary<string, string> Keep(string html, string button)
        {
            // The button is posted with a dummy value; its name under the content placeholder is
            // what tells the page which click happened.
            Dictionary<string, string> form = new Dictionary<string, string> { { "ctl00$ContentPlaceHolder1$" + button, "x" } };
            // Only boxes rendered with checked="checked" are added, so a box the caller wants
            // cleared must be overwritten with an empty value afterwards, as the first test does
            // for ckIsPeriod.
            foreach (Match m in Regex.Matches(html, "name=\"(" + Regex.Escape(P) + "ctl\\d+\\$ckIs\\w+)\"[^>]*checked=\"checked\""))
                form[m.Groups[1].Value] = "on";
            return form;
        }

        /// <summary>Each reminder type with its on/off flag, e.g. "1:1 5:1".</summary>
        private static string Flags(string html)
        {
            MatchCollection ms = Regex.Matches(html, "awareTypeId\"[^>]*>(\\d+)<.*?lbsrfg\"[^>]*>(\\d)<", RegexOptions.Singleline);
            // Singleline lets .*? cross line breaks between the two labels, and sorting makes the
            // string independent of row order, e.g. types 5 and 1 both on give "1:1 5:1".
            return string.Join(" ", ms.Cast<Match>().Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value).OrderBy(f => f));
        }

        [Fact]
        public void Save_SetsTheDaysAheadAndRepeat()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                Assert.Contains("class=\"level1 selected\" href=\"AwareSetting.aspx?type=1\"", client.Html);
                Assert.Contains("客户生日", client.Html);
                string item = P + Birthday(client.Html) + "$", flags = Flags(client.Html);
                // Keep is rebuilt from the reply HTML, because the edit postback renders the
                // checkboxes that the save must post.
                client.Post(Keep(client.Html, "btnUpdate"));
                Dictionary<string, string> form = Keep(client.Html, "btnSave");
                form[item + "ckIsAware"] = "on";
                form[item + "txtPreDay"] = "3";
                form[item + "ckIsPeriod"] = "on";
                client.Post(form);
                Assert.Contains("更新工作室记录成功", client.Html);

                client.Get(Page);
                Assert.Matches("value=\"3\" name=\"" + Regex.Escape(item + "txtPreDay") + "\"", client.Html);
                Assert.Matches("name=\"" + Regex.Escape(item + "ckIsPeriod") + "\"[^>]*checked", client.Html);

                client.Post(Keep(client.Html, "btnUpdate"));
                form = Keep(client.Html, "btnSave");
                // Puts the birthday row back to 0 days with repeat cleared; its switch stays as
                // Keep found it.
                form[item + "txtPreDay"] = "0";
                form[item + "ckIsPeriod"] = "";
                client.Post(form);
                client.Get(Page);
                Assert.Matches("value=\"0\" name=\"" + Regex.Escape(item + "txtPreDay") + "\"", client.Html);
                // The summary must equal the one read before the edits, which shows the saves left
                // every type's switch as it was.
                Assert.Equal(flags, Flags(client.Html));
                Assert.DoesNotMatch("name=\"" + Regex.Escape(item + "ckIsPeriod") + "\"[^>]*checked", client.Html);
            }
        }

        [Fact]
        public void SwitchingAReminderOff_DisablesItsDays()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                string item = P + Birthday(client.Html) + "$";
                client.Post(Keep(client.Html, "btnUpdate"));
                Assert.DoesNotMatch("name=\"" + Regex.Escape(item + "txtPreDay") + "\"[^>]*disabled", client.Html);
                // __EVENTTARGET names the switch so the page handles the post as its change event,
                // and the empty value turns it off.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", item + "ckIsAware" }, { item + "ckIsAware", "" } });
                Assert.Matches("name=\"" + Regex.Escape(item + "txtPreDay") + "\"[^>]*disabled", client.Html);
            }
        }
    }
}
