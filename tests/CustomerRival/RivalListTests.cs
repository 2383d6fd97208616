/*
 * These tests drive the competitor form and its activity dialog through a logged-in WebForms
 * client, reusing the Value, Dialog and Form helpers from RivalFormTests. Each test opens the add
 * form (type=2) to read the proposed competitor number. It posts activities through
 * UpdateRivalploy and then saves the whole form with But_save. Results are checked in the returned
 * HTML and by querying RIVALPLOY directly for that number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;
using static Lorrolio.CRMS.Tests.CustomerRival.RivalFormTests;

namespace Lorrolio.CRMS.Tests.CustomerRival
{
    /// <summary>
    /// A competitor's activities, entered in the activity dialog (UpdateRivalploy) of the competitor
    /// form, and the competitor list (UpdateRivalinfo) that shows a chosen competitor's contacts,
    /// products and activities.
    /// </summary>
    [Collection("site")]
    public class RivalListTests
    {
        /// <summary>
        /// Shared helper for the direct RIVALPLOY queries that check what a save stored.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RivalListTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void CompetitorWithTwoActivitiesIsListedAndShowsThemWhenChosen()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // An 11-character name ("L" plus 10 hex digits of a GUID), so runs do not clash on
                // list rows or activity titles.
                string name = "L" + Guid.NewGuid().ToString("N").Substring(0, 10);
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                // The number the add form proposes; it later finds the competitor's row in the
                // list and its rows in the database.
                string no = Value(client.Html, "txt_NO");
                Assert.Contains("window.returnValue=1", Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", Ploy("Fair-" + name, "2026-03-01")));
                // An empty date is accepted; only the first activity carries one.
                Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", Ploy("Sale-" + name, ""));
                // This postback redraws the form's activity list, where the shortened titles are
                // checked.
                client.Post(new Dictionary<string, string> { { "but_NewPloyInfo", "x" } });
                // "Fair-" plus the 11-character name is 16 characters, so the list shows its first
                // 10, "Fair-" and five name characters, followed by "..".
                Assert.Contains(">Fair-" + name.Substring(0, 5) + "..<", client.Html);   // titles over 10 characters are cut
                // The 13-character introduction "0123456789abc" is what the list later shows cut
                // to "0123456789..".
                client.Post(Form(name, "0123456789abc", "But_save"));
                Assert.Contains("保存成功", client.Html);

                client.Get("CustomerRival/UpdateRivalinfo.aspx");
                // Recorded before paging, because the cut-introduction check below applies only to
                // a first load.
                bool firstPage = client.Html.Contains(">" + no + "<");
                // Posts the grid pager from page 2 upward until a cell holding exactly the number
                // appears.
                for (int page = 2; !client.Html.Contains(">" + no + "<"); page++)
                    client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "pagerItem" }, { "__EVENTARGUMENT", page.ToString() } });
                // Matches the one row holding the number: the tempered part cannot cross a </tr>,
                // Singleline lets dots span lines, and the lazy tail stops at that row's own
                // </tr>.
                string row = Regex.Match(client.Html, "<tr[^>]*>(?:(?!</tr>).)*>" + no + "<.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("seletValue(&#39;" + no + "&#39;)", row);   // a double-click gives the number back
                if (firstPage)
                    Assert.Contains(">0123456789..<", row);   // the first load cuts the introduction to 10 characters
                // Replays the row's own Select$n postback on gr_rival; the chosen competitor's
                // activities then show with full, uncut titles.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gr_rival" }, { "__EVENTARGUMENT", Regex.Match(row, "Select\\$\\d+").Value } });
                Assert.Contains(">Fair-" + name + "<", client.Html);
                Assert.Contains(">Sale-" + name + "<", client.Html);
            }
        }

        [Fact]
        public void ActivityTitlesAreUniqueAndAnEditKeepsItsCreator()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string name = "A" + Guid.NewGuid().ToString("N").Substring(0, 10);
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                string no = Value(client.Html, "txt_NO");
                Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", Ploy("T1", ""));
                Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", Ploy("T2", ""));
                // The third post repeats T1 and is refused with the duplicate-name alert.
                Assert.Contains("alert('重复的活动名')", Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", Ploy("T1", "")));
                Dictionary<string, string> longText = Ploy("T3", "");
                // 501 characters of content make the dialog show its too-long label instead of
                // accepting T3.
                longText["txt_text"] = new string('x', 501);
                Assert.Matches("id=\"alert\">内容过长<", Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", longText));
                client.Post(Form(name, "", "But_save"));
                // Only T1 and T2 were stored: neither the duplicate nor the overlong entry reached
                // the table.
                Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM RIVALPLOY WHERE RIVY_NO = '" + no + "'")));

                // The saved competitor's form is reopened before each dialog call in this part of
                // the test.
                client.Get("CustomerRival/AddRivalinfo.aspx?type=1&ID=" + no);
                // The title at index 0 is read, not assumed, and the other title is derived from
                // it.
                string title = Value(client.Get("CustomerRival/UpdateRivalploy.aspx?index=0&type=2"), "txt_Title");
                client.Get("CustomerRival/AddRivalinfo.aspx?type=1&ID=" + no);
                string other = title == "T1" ? "T2" : "T1";
                // Renaming the first activity to the other existing title gets the same duplicate
                // alert.
                Assert.Contains("alert('重复的活动名')", Dialog(client, "CustomerRival/UpdateRivalploy.aspx?index=0&type=2", new Dictionary<string, string> { { "txt_Title", other }, { "Button2", "x" } }));
                client.Get("CustomerRival/AddRivalinfo.aspx?type=1&ID=" + no);
                Dialog(client, "CustomerRival/UpdateRivalploy.aspx?index=0&type=2", new Dictionary<string, string> { { "txt_Title", title + "-new" }, { "Button2", "x" } });
                client.Post(Form(name, "", "But_save"));
                Assert.Contains("更新成功", client.Html);
                DataTable dt = new DataTable();
                db.LoadData("SELECT RIVY_CREATE_BY, RIVY_LST_MAINT_BY FROM RIVALPLOY WHERE RIVY_NO = '" + no + "' AND RIVY_TITLE = '" + title + "-new'", ref dt);
                // Both audit columns hold user 1: the edit changed the title but left the creator
                // as it was.
                Assert.Equal("1", dt.Rows[0]["RIVY_CREATE_BY"]);
                Assert.Equal("1", dt.Rows[0]["RIVY_LST_MAINT_BY"]);
                // The edited activity's dialog names its creator and editor (ShowEditByInfo).
                Assert.Matches("id=\"ShowEditByInfo1_lblEditBy\">admin<", client.Get("CustomerRival/UpdateRivalploy.aspx?index=1&type=2&see=1"));
            }
        }

        [Fact]
        public void AnEditRefusedForADuplicateTitleKeepsTheActivity()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                string no = Value(client.Html, "txt_NO");
                // The activities are never saved with a form here; the refused edit happens while
                // the form is still unsaved.
                Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", Ploy("T1", ""));
                Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", Ploy("T2", ""));
                Assert.Contains("alert('重复的活动名')", Dialog(client, "CustomerRival/UpdateRivalploy.aspx?index=0&type=2", new Dictionary<string, string> { { "txt_Title", "T2" }, { "Button2", "x" } }));
                client.Post(Form("K" + Guid.NewGuid().ToString("N").Substring(0, 10), "", "But_save"));
                // Exactly two rows: the refused rename neither dropped the activity nor added a
                // copy.
                Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM RIVALPLOY WHERE RIVY_NO = '" + no + "'")));
            }
        }

        /// <summary>
        /// Dialog fields for a new activity, with fixed place and content; Button2 is the dialog's
        /// submit button.
        /// </summary>
        private static Dictionary<string, string> Ploy(string title, string date)
        {
            return new Dictionary<string, string> { { "txt_Title", title }, { "txt_dt", date }, { "txt_place", "p" }, { "txt_text", "text" }, { "Button2", "x" } };
        }
    }
}
