/*
 * Lists activities through a saved custom query and checks deletion and the rights that close edit
 * and delete on other people's rows. Listed saves a query whose search name and first condition
 * are the given text, reads the new query's id from the option with that label, selects it on
 * ActivityList by a postback and cuts out the gvActivity table. Row then isolates one row by a
 * cell value. Two tests switch users through GroupRightsTests.AsUserWith, so one user makes an
 * activity and another lists it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The activity list (ActivityList listed by a saved custom query of the activity module, an activity deleted with
    /// its members and reminder; another's activity kept from editing and deletion). The activities stand as rows: their form
    /// (ActivityInfo) is not in the build; the customer is entered on CreateCustomer.
    /// </summary>
    [Collection("site")]
    public class ActivityListTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ActivityListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The activities whose subject holds the text, listed through a saved query of the activity module.</summary>
        private static string Listed(WebFormsClient client, string text)
        {
            // 30100 is the activity module's id.
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30100");
            client.Post(new Dictionary<string, string> { { "txtSearchName", text }, { "AdvancedSearchControl1$txtValue0", text }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // Regex.Escape keeps any special character in the text literal; if no option has that
            // label, the id comes back empty.
            string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + Regex.Escape(text) + "<").Groups[1].Value;
            client.Get("SalesBehavior/ActivityList.aspx");
            // __EVENTTARGET names drpAllSearch, so the page handles the post as a change of that
            // list and runs the chosen query.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            // Singleline lets . cross line breaks, and the lazy .*? stops at the grid's first
            // </table>.
            return Regex.Match(client.Html, "<table[^>]*id=\"gvActivity\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Row(string grid, string key)
        {
            // The token (?:(?!</tr>).)* cannot cross a </tr> before the key, so the match starts
            // at the <tr> of the row whose cell text is exactly the key and ends at that row's
            // </tr>. The > and < around the key stop a longer value from matching.
            return Regex.Match(grid, "<tr>(?:(?!</tr>).)*>" + Regex.Escape(key) + "<.*?</tr>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Activities_ListedAndOneDeletedWithItsMembersAndReminder()
        {
            string key = "A" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The opportunity belongs to an owned customer, and the activities below relate to
                // it through module 2.
                string opportunity = OpportunityTests.NewOpportunity(client, NewOrderTests.OwnedCustomer(client, key), key, "100", "0");
                foreach (string subject in new[] { "拜访一", "拜访二" })
                    ActivityInfoTests.NewActivity(client, opportunity, key + subject, new Dictionary<string, string> { { "drpActType", "2" }, { "drpActStatus", "1" } }, "2");
                string first = ActivityInfoTests.Activity(key + "拜访一")["ACT_KEY"].ToString();
                string grid = Listed(client, key);
                Assert.Contains(key + "拜访一", grid);
                Assert.Contains(key + "拜访二", grid);
                // The first row must show the 电话 type label somewhere before its key, and 商机 as
                // the related module next to the 进行中 status.
                Assert.Matches("<td>电话</td>.*" + first, Row(grid, first));
                Assert.Contains("<td>商机</td><td>进行中</td>", Row(grid, first));

                // The checkbox's generated name is read from the first activity's row, so only
                // that box is ticked in the delete postback.
                string box = Regex.Match(Row(grid, first), "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(key + "拜访一", client.Html);
                Assert.Contains(key + "拜访二", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM ACTIVITY WHERE ACT_KEY = '" + key + "1'")));
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM MULTI_SELECT WHERE MS_RALATION_KEY = '" + key + "1'")));
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM REMIND WHERE RMD_RELATE_KEY = '" + key + "1'")));
            }
        }

        [Fact]
        public void AnotherEmployeesActivity_CanNeitherBeEditedNorDeleted()
        {
            string key = "B" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string custKey;
            // The administrator makes the customer, and that client is closed before the other
            // user acts.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                custKey = CreateCustomerTests.NewCustomer(client, key, "0755-74");
            // entered on ActivityInfo by a user of a group that may review and create activities
            Lorrolio.CRMS.Tests.SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 30100, "11100000" } },
                (user, login) => ActivityInfoTests.NewActivity(user, custKey, key + "别人的", new Dictionary<string, string>()));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Back as the administrator, the other user's activity is found by its key in the
                // listed grid.
                string row = Row(Listed(client, key), ActivityInfoTests.Activity(key + "别人的")["ACT_KEY"].ToString());
                // Its select box must be disabled, and its edit icon must be the disabled one,
                // disedit.png.
                Assert.Matches("<input[^>]*chkSelect\"[^>]*disabled=\"disabled\"", row);
                Assert.Contains("disedit.png", row);
            }
        }

        [Fact]
        public void AnotherEmployeesActivity_IsNotOfferedForDeletionToAUserWhoMayDeleteButNotEdit()
        {
            string key = "C" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // This time the administrator owns the activity.
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                ActivityInfoTests.NewActivity(client, CreateCustomerTests.NewCustomer(client, key, "0755-75"), key + "管理员的", new Dictionary<string, string>());
            string act = ActivityInfoTests.Activity(key + "管理员的")["ACT_KEY"].ToString();
            // a user of a group that may review and delete activities, not edit them
            Lorrolio.CRMS.Tests.SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 30100, "11001000" } }, (user, login) =>
            {
                // The user sees the row, yet its box must be disabled, so the row cannot be picked
                // for deletion.
                string row = Row(Listed(user, key), act);
                Assert.Contains(act, row);
                Assert.Matches("<input[^>]*chkSelect\"[^>]*disabled=\"disabled\"", row);
            });
        }
    }
}
