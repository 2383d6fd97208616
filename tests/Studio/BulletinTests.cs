/*
 * Drives the bulletin pages of the running site through a logged-in WebFormsClient, posting form
 * fields the way the pages' buttons and pickers would, and asserting on the returned HTML. Add
 * enters one bulletin through the add dialog and is shared with other test classes. Rows scrapes
 * the list page into a map from title to key and state, which the tests use to find keys for the
 * edit, show and delete pages. The large test runs in order: it clears old rows, enters three
 * bulletins, then lists, searches, edits, shows and deletes them, each step relying on the keys
 * and states the earlier ones left. Titles all start with "BT " so that cleanup and scraping see
 * only test rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common.Resources;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// The bulletins: the list (MyStudio/Bulletin/BulletinGeneral.aspx) with its add dialog
    /// (AddBulletin.aspx), the edit, show and batch-delete dialogs under Studio/Bulletin/. Admin is
    /// employee 1 ("admin").
    /// </summary>
    [Collection("site")]
    public class BulletinTests
    {
        private const string List = "MyStudio/Bulletin/BulletinGeneral.aspx";
        private readonly SiteFixture site;

        public BulletinTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Enters a bulletin for everyone through the add dialog.</summary>
        internal static void Add(WebFormsClient client, string title, bool issue, string validTo, string content)
        {
            client.Get("MyStudio/Bulletin/AddBulletin.aspx");
            // rblType "0" is the type for everyone, as against "1" for chosen readers used below;
            // btnSave names the button so the page runs its save handler.
            var form = new Dictionary<string, string> { { "txtTheme", title }, { "rblType", "0" }, { "txtLeaveDay", validTo }, { "txtContent", content }, { "btnSave", "保存" } };
            // The checkbox is sent only when ticked, as a browser would send it; leaving it out
            // saves the bulletin unpublished, shown as 未发布 on the list.
            if (issue) form["cboxIssue"] = "on";
            client.Post(form);
            // The add page answers a successful save with this script call; without it the
            // bulletin was not saved, and the later steps would fail on missing rows.
            Assert.Contains("AddContinueConfirm('公告',1)", client.Html);
        }

        /// <summary>
        /// Each match takes the key from the show link, the title (which must start with "BT "),
        /// and lazily the text of the next _Label1 span as the state. A row with key 42 and state
        /// 已发布 maps to "42 已发布", and Split(' ')[0] gives back the key. ToDictionary throws if two
        /// listed rows share a title.
        /// </summary>
        private static Dictionary<string, string> Rows(string html)
        {
            // title -> (key, state)
            return Regex.Matches(html, "ShowBullentin.aspx\\?id=(\\d+)' target=\"_blank\">(BT [^<]*)</a>[\\s\\S]*?_Label1\">([^<]*)<")
                .Cast<Match>().ToDictionary(m => m.Groups[2].Value, m => m.Groups[1].Value + " " + m.Groups[3].Value);
        }

        [Fact]
        public void Bulletins_AreEnteredListedSearchedEditedShownAndDeleted()
        {
            // Removes every bulletin with a BT title left by earlier runs, so the list holds
            // exactly the three entered below and Rows meets no duplicate titles.
            CalendarTests.Exec("DELETE FROM MY_AFFICHE WHERE MA_TITLE LIKE N'BT %'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Add(client, "BT Holiday hours", true, "2031-1-1", "Closed on Monday");
                Add(client, "BT Draft price list", false, "2031-2-1", "Draft");

                // One for a chosen reader: the type "指定人" opens the reader box, the employee picker fills it.
                client.Get("MyStudio/Bulletin/AddBulletin.aspx");
                // Sending __EVENTTARGET rblType$1 makes the page handle the radio list's postback
                // for its second item, value "1", which opens the reader box.
                client.Post(new Dictionary<string, string> { { "txtTheme", "BT For admin" }, { "rblType", "1" }, { "__EVENTTARGET", "rblType$1" } });
                // Fills the hidden fields as the employee picker would, with the name in
                // hidEmployeeIds and the number in hidEmployeeNOs, and presses the select button
                // that copies them into the reader list.
                client.Post(new Dictionary<string, string> { { "hidEmployeeIds", "admin" }, { "hidEmployeeNOs", "1" }, { "btnSelectMen", "选择" } });
                Assert.Contains("<option value=\"1\">admin</option>", client.Html);
                client.Post(new Dictionary<string, string> { { "cboxIssue", "on" }, { "txtContent", "Only you" }, { "btnSave", "保存" } });
                Assert.Contains("AddContinueConfirm('公告',1)", client.Html);

                client.Get(List);
                var rows = Rows(client.Html);
                // Sorted because the list's own order is not under test here; all three rows must
                // be present, including the unpublished draft.
                Assert.Equal(new[] { "BT Draft price list", "BT For admin", "BT Holiday hours" }, rows.Keys.OrderBy(t => t).ToArray());
                Assert.EndsWith(" 已发布", rows["BT Holiday hours"]);
                Assert.EndsWith(" 未发布", rows["BT Draft price list"]);
                // Keeps the draft's key for the edit and show steps, and the chosen-reader
                // bulletin's key for its show page.
                string draft = rows["BT Draft price list"].Split(' ')[0], issued = rows["BT For admin"].Split(' ')[0];
                // a published bulletin can no longer be edited
                Assert.Contains(string.Format(ResourceManager.Resource.GetString("STUDIO_FORBIT_EDIT"), "已发布"), client.Html);
                Assert.Contains("linkPath=studio/Bulletin/EditBulletin.aspx&amp;id=" + draft, client.Html);

                // Search by title and by state.
                client.Post(new Dictionary<string, string> { { "txtTitle", "price" }, { "ddlState", "-1" }, { "ddlEff", "-1" }, { "btnSearch", "查询" } });
                Assert.Equal(new[] { "BT Draft price list" }, Rows(client.Html).Keys.ToArray());
                // With ddlState "1", only the two entered with cboxIssue on come back; the draft
                // is left out even though its title also contains "BT".
                client.Post(new Dictionary<string, string> { { "txtTitle", "BT" }, { "ddlState", "1" }, { "ddlEff", "-1" }, { "btnSearch", "查询" } });
                Assert.Equal(new[] { "BT For admin", "BT Holiday hours" }, Rows(client.Html).Keys.OrderBy(t => t).ToArray());

                // Edit the draft and publish it; the show page has the change.
                client.Get("Studio/Bulletin/EditBulletin.aspx?id=" + draft);
                Assert.Contains("value=\"BT Draft price list\"", client.Html);
                // Renames the draft and ticks cboxIssue, so from here on it is published and its
                // old title appears nowhere.
                client.Post(new Dictionary<string, string> { { "txtTheme", "BT Price list" }, { "txtContent", "Prices from May" }, { "cboxIssue", "on" }, { "btnSave", "保存" } });
                Assert.Contains(string.Format(ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "公告"), client.Html);
                client.Get("Studio/Bulletin/ShowBullentin.aspx?id=" + draft);
                Assert.Contains("<B>BT Price list</B>", client.Html);
                Assert.Contains(">Prices from May</span>", client.Html);
                // The chosen-reader bulletin's show page lists its readers, each followed by a
                // comma, and then its publisher.
                client.Get("Studio/Bulletin/ShowBullentin.aspx?id=" + issued);
                Assert.Contains(">公告接收人: admin,</span>", client.Html);
                Assert.Contains("发布人：admin", client.Html);

                // The batch delete takes the employee's bulletins valid before the day given.
                client.Get("Studio/Bulletin/DelAfficheBatch.aspx");
                // Holiday hours, valid to 2031-1-1, falls before 2031-1-15 and goes. The price
                // list, valid to 2031-2-1, stays, and so does For admin, which was entered with no
                // valid-to day.
                client.Post(new Dictionary<string, string> { { "iptDate", "2031-1-15" }, { "btnDel", "删除" } });
                Assert.Contains(string.Format(ResourceManager.Resource.GetString("STUDIO_DEL_SUCCESS"), "公告"), client.Html);
                client.Get(List);
                Assert.Equal(new[] { "BT For admin", "BT Price list" }, Rows(client.Html).Keys.OrderBy(t => t).ToArray());

                // The list's delete takes the rows ticked.
                int row = Rows(client.Html).Keys.ToList().IndexOf("BT For admin");
                // The grid names its first data row ctl02, so index 0 gives
                // gvBulletin$ctl02$chkSelect and index 1 gives ctl03; the number is appended after
                // "ctl0" as it stands.
                client.Post(new Dictionary<string, string> { { "gvBulletin$ctl0" + (row + 2) + "$chkSelect", "on" }, { "btnDel", "删除" } });
                // The delete postback itself returns the refreshed list, so no second Get is
                // needed to see the row gone.
                Assert.Equal(new[] { "BT Price list" }, Rows(client.Html).Keys.ToArray());
            }
        }

        [Fact]
        public void TheValidUntilDay_IsCheckedByTheFormsDateCheck()
        {
            // A random six-character suffix keeps the title unique across runs. It is placed
            // unescaped into the key pattern below, so it holds only letters, digits and spaces.
            string title = "BT Until " + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Entered unpublished, like the draft in the main test that still had an edit
                // link.
                Add(client, title, false, "2031-3-1", "");
                string key = Regex.Match(client.Get(List), "ShowBullentin.aspx\\?id=(\\d+)' target=\"_blank\">" + title + "<").Groups[1].Value;
                // both forms load js/DateCheck.js, whose CheckDates their save's FormCheck runs on the day (empty: no end)
                foreach (string page in new[] { "MyStudio/Bulletin/AddBulletin.aspx", "Studio/Bulletin/EditBulletin.aspx?id=" + key })
                {
                    client.Get(page);
                    Assert.Contains("<script type=\"text/javascript\" src=\"../../js/DateCheck.js\"></script>", client.Html);
                    // The script must appear exactly as written: after stripping whitespace, it
                    // lets an empty day through as "no end", and otherwise returns the result of
                    // CheckDates on txtLeaveDay.
                    Assert.Contains("function FormCheck() { return document.getElementById('txtLeaveDay').value.replace(/\\s/g, '') == '' || CheckDates(['txtLeaveDay']); }", client.Html);
                    // The save button returns FormCheck's result from its onclick, so a false
                    // result stops the browser's submit.
                    Assert.Contains("onclick=\"return FormCheck();\"", client.Html);
                }
                // The loop ends on the edit page, so this post saves the edited bulletin with a
                // new day.
                client.Post(new Dictionary<string, string> { { "txtLeaveDay", "2031-4-1" }, { "btnSave", "保存" } });
                // The show page prints the stored day with slashes and no leading zeros, so
                // 2031-4-1 comes back as 2031/4/1.
                Assert.Contains("有效期至：2031/4/1", client.Get("Studio/Bulletin/ShowBullentin.aspx?id=" + key));
            }
        }

        [Fact]
        public void ABulletinPublishedFromTheList_ShowsInTheLeftPanel()
        {
            string title = "BT Left " + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Published and with no valid-to day, so it should appear in the left panel
                // checked below.
                Add(client, title, true, "", "");
                // the add dialog closed: the list posts back and reloads the frame's left panel (RefreshLeftWind of js/PageFunctions.js)
                client.Get(List);
                Assert.Contains("<script type=\"text/javascript\" src=\"../../js/PageFunctions.js\"></script>", client.Html);
                // Posting the list's add button stands in for the add dialog closing; the response
                // must call RefreshLeftWind with 1, the number the bulletins use.
                client.Post(new Dictionary<string, string> { { "btnAdd", "新增" } });
                Assert.Contains("RefreshLeftWind(1)", client.Html);
                // The left panel renders the new title in a span whose title attribute holds the
                // full text.
                Assert.Contains("<span title='" + title + "'>", client.Get("LeftPanelPage.aspx"));
                // the calendar's and the plans' lists call it too (RefreshLeftWind(5), (2))
                foreach (string page in new[] { "Studio/MyCalendar/CalendarList.aspx", "Studio/MyPlanOrTask/PlanOrTaskGeneral.aspx" })
                    Assert.Contains("<script type=\"text/javascript\" src=\"../../js/PageFunctions.js\"></script>", client.Get(page));
            }
        }

        [Fact]
        public void ABulletinForChosenReaders_IsEditedWithItsReadersOrSaysItIsNot()
        {
            string title = "BT Readers " + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MyStudio/Bulletin/AddBulletin.aspx");
                // The same chosen-reader setup as in the main test: the radio postback for value
                // "1", then the picker's hidden fields.
                client.Post(new Dictionary<string, string> { { "txtTheme", title }, { "rblType", "1" }, { "__EVENTTARGET", "rblType$1" } });
                client.Post(new Dictionary<string, string> { { "hidEmployeeIds", "admin" }, { "hidEmployeeNOs", "1" }, { "btnSelectMen", "选择" } });
                // Saved without cboxIssue, so the bulletin is unpublished and its edit page
                // accepts changes.
                client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
                string key = Regex.Match(client.Get(List), "ShowBullentin.aspx\\?id=(\\d+)' target=\"_blank\">" + title + "<").Groups[1].Value;
                // the edit saves the bulletin and its readers in one transaction
                client.Get("Studio/Bulletin/EditBulletin.aspx?id=" + key);
                // Only the content changes; the readers picked at entry must survive the save,
                // which the show page confirms below.
                client.Post(new Dictionary<string, string> { { "txtContent", "Changed" }, { "btnSave", "保存" } });
                Assert.Contains(string.Format(ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "公告"), client.Html);
                client.Get("Studio/Bulletin/ShowBullentin.aspx?id=" + key);
                Assert.Contains(">Changed</span>", client.Html);
                Assert.Contains(">公告接收人: admin,</span>", client.Html);
                // a title longer than MA_TITLE's 200 characters is not saved, and the page does not say it is
                client.Get("Studio/Bulletin/EditBulletin.aspx?id=" + key);
                // 201 characters, one past the column's 200, so the update fails and the success
                // text must be absent.
                client.Post(new Dictionary<string, string> { { "txtTheme", new string('x', 201) }, { "btnSave", "保存" } });
                Assert.DoesNotContain(string.Format(ResourceManager.Resource.GetString("STUDIO_UPDATE_SUCCESS"), "公告"), client.Html);
            }
        }

        [Fact]
        public void ABulletinForChosenReadersWithoutReaders_IsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("MyStudio/Bulletin/AddBulletin.aspx");
                client.Post(new Dictionary<string, string> { { "txtTheme", "BT Nobody" }, { "rblType", "1" }, { "__EVENTTARGET", "rblType$1" } });
                // Saves with type "1" and no reader chosen; the page answers with the 请选择指定人 alert
                // and stores nothing.
                client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
                Assert.Contains("alert('请选择指定人')", client.Html);
                client.Get(List);
                Assert.DoesNotContain("BT Nobody", client.Html);
            }
        }

        [Fact]
        public void AnEditValidOnlyUntilAPastDay_IsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Entered unpublished with no end day, then found by its title through Rows.
                Add(client, "BT Stays", false, "", "");
                client.Get(List);
                string key = Rows(client.Html)["BT Stays"].Split(' ')[0];
                client.Get("Studio/Bulletin/EditBulletin.aspx?id=" + key);
                // 2020-1-1 lies before today, so the page refuses with an alert and must leave the
                // stored title unchanged, as the show page confirms below.
                client.Post(new Dictionary<string, string> { { "txtTheme", "BT Changed" }, { "txtLeaveDay", "2020-1-1" }, { "btnSave", "保存" } });
                Assert.Contains("alert('有效日期不能小于当前日期!')", client.Html);
                client.Get("Studio/Bulletin/ShowBullentin.aspx?id=" + key);
                Assert.Contains("<B>BT Stays</B>", client.Html);
            }
        }
    }
}
