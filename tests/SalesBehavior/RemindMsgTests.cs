/*
 * Checks the reminder page for an activity and a memo. Both are made with a planned time one hour
 * ahead and a remind value of "2". The page must list both titles and link to each one's info
 * page. Each reminder is then cleared with its row's image button, and the test checks that the
 * row leaves the page and that the item's remind flag reads false in the database. Clear finds the
 * button to post by searching the page for the row that holds a title.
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
    /// The due reminders (RemindMsg) of an activity assigned to the administrator and of his memo, each cleared,
    /// over HTTP; the activity is entered on ActivityInfo, the memo on MemoInfo.
    /// </summary>
    [Collection("site")]
    public class RemindMsgTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RemindMsgTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The clear button of the row that shows the title.</summary>
        private static string Clear(string html, string title)
        {
            // The tempered part keeps the match from starting before the last <tr> ahead of the
            // title; the lazy tail then stops at that row's </tr>. Regex.Escape keeps the title
            // literal. With no such row the value is empty, and so is the returned name.
            string row = Regex.Match(html, "<tr>(?:(?!</tr>).)*" + Regex.Escape(title) + ".*?</tr>", RegexOptions.Singleline).Value;
            // Group 1 is the full server name of the image button inside that row.
            return Regex.Match(row, "name=\"([^\"]*ibtnClear)\"").Groups[1].Value;
        }

        [Fact]
        public void DueRemindersAreListedAndCleared()
        {
            // "R" plus twelve hex digits of a GUID keeps titles unique per run.
            string key = "R" + Guid.NewGuid().ToString("N").Substring(0, 12);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // An activity on ActivityInfo and a memo on MemoInfo, each reminded an hour ago.
                string soon = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm");
                // The activity is attached to a customer made just for it, with its planned start
                // set to soon, one hour after now.
                ActivityInfoTests.NewActivity(client, CreateCustomerTests.NewCustomer(client, key, "0755-75"), key + "活动",
                    new Dictionary<string, string> { { "txtActPlanStartDt", soon }, { "txtRemindValue", "2" } });
                // Post takes no address, so it submits to the page fetched last; this GET makes
                // that the memo form.
                client.Get("Studio/MemoInfo.aspx?op=1");
                client.Post(new Dictionary<string, string> { { "txtTitle", key + "备忘" }, { "txtMemoTime", soon }, { "txtContent", "c" }, { "chkRemind", "on" },
                    { "txtRemindValue", "2" }, { "drpRemindType", "2" }, { "btnSave", "x" } });
                string act = ActivityInfoTests.Activity(key + "活动")["ACT_KEY"].ToString();
                // The memo is found again by its unique title to learn its key.
                string memo = Convert.ToString(db.ExecuteScalar("SELECT MEMO_KEY FROM MEMO WHERE MEMO_TITLE = N'" + key + "备忘'"));
                client.Get("SalesBehavior/RemindMsg.aspx");
                Assert.Contains(key + "活动", client.Html);
                // The link's ampersands appear HTML-encoded as &amp; in the page source.
                Assert.Contains("SalesBehavior/ActivityInfo.aspx&amp;op=0&amp;ACT_KEY=" + act, client.Html);
                Assert.Contains("Studio/MemoInfo.aspx&amp;op=0&amp;key=" + memo, client.Html);

                string clear = Clear(client.Html, key + "活动");
                // An image button posts its click point as name.x and name.y; any coordinates will
                // do.
                client.Post(new Dictionary<string, string> { { clear + ".x", "1" }, { clear + ".y", "1" } });
                Assert.DoesNotContain(key + "活动", client.Html);
                // Clearing the activity must leave the memo's reminder listed, so clearing acts on
                // one row only.
                Assert.Contains(key + "备忘", client.Html);
                Assert.False(Convert.ToBoolean(db.ExecuteScalar("SELECT ACT_REMIND_FG FROM ACTIVITY WHERE ACT_KEY = '" + act + "'")));

                clear = Clear(client.Html, key + "备忘");
                client.Post(new Dictionary<string, string> { { clear + ".x", "1" }, { clear + ".y", "1" } });
                Assert.DoesNotContain(key + "备忘", client.Html);
                Assert.False(Convert.ToBoolean(db.ExecuteScalar("SELECT MEMO_REMIND_FG FROM MEMO WHERE MEMO_KEY = '" + memo + "'")));
            }
        }
    }
}
