/*
 * Enters, edits, lists and deletes memos through the memo pages, and reads the MEMO and REMIND
 * tables directly to check the reminder a memo gets. Save fills the memo form for the op given in
 * the URL, where "1" is a new memo; Scalar reads one value back as text. The first test depends on
 * its own order: cleanup, two entries, the reminder check, an edit that drops the reminder, then a
 * search and a delete.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>The memo book (Studio/MemoList.aspx) and a memo (Studio/MemoInfo.aspx, opened from the list).</summary>
    [Collection("site")]
    public class MemoTests
    {
        private readonly SiteFixture site;

        public MemoTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Scalar(string sql)
        {
            // Convert.ToString turns a null result into an empty string and a count into its
            // digits, so callers compare text.
            return System.Convert.ToString(SqlHelper.GetInstance().ExecuteScalar(sql));
        }

        private static void Save(WebFormsClient client, string op, string title, string time, bool remind)
        {
            client.Get("Studio/MemoInfo.aspx?op=" + op);
            Dictionary<string, string> form = new Dictionary<string, string> {
                { "txtTitle", title }, { "txtMemoTime", time }, { "txtContent", "c" }, { "txtRemindValue", "2" }, { "drpRemindType", "2" }, { "btnSave", "x" } };
            if (remind) form["chkRemind"] = "on";
            client.Post(form);
        }

        [Fact]
        public void MemoList_ListsTheMemosEnteredAndDeletesTheChecked()
        {
            // Deletes the reminders of MT- memos before the memos themselves, since the reminders
            // are found through the memo keys.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM REMIND WHERE RMD_RELATE_KEY IN (SELECT MEMO_KEY FROM MEMO WHERE MEMO_TITLE LIKE N'MT-%'); DELETE FROM MEMO WHERE MEMO_TITLE LIKE N'MT-%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Save(client, "1", "MT-call", "2030-01-05 10:00", true);
                Assert.Contains("CloseWindow()", client.Html);
                Save(client, "1", "MT-visit", "2030-01-09 09:30", false);
                string key = Scalar("SELECT MEMO_KEY FROM MEMO WHERE MEMO_TITLE = N'MT-call'");
                // Reminded two hours before the memo's time.
                Assert.Equal("2030-01-05 08:00", System.Convert.ToDateTime(SqlHelper.GetInstance().ExecuteScalar(
                    "SELECT RMD_RMIND_TIME FROM REMIND WHERE RMD_RELATE_TYP_CD = 2 AND RMD_RELATE_KEY = N'" + key + "'")).ToString("yyyy-MM-dd HH:mm"));

                client.Get("Studio/MemoInfo.aspx?op=2&key=" + key);
                // Saved with an empty remind value and no chkRemind, so the edit removes the
                // memo's reminder and the count must fall to 0.
                client.Post(new Dictionary<string, string> { { "txtTitle", "MT-call-boss" }, { "txtMemoTime", "2030-01-06 10:00" }, { "txtContent", "c" }, { "txtRemindValue", "" }, { "drpRemindType", "1" }, { "btnSave", "x" } });
                Assert.Equal("0", Scalar("SELECT COUNT(1) FROM REMIND WHERE RMD_RELATE_TYP_CD = 2 AND RMD_RELATE_KEY = N'" + key + "'"));

                client.Get("Studio/MemoList.aspx");
                // The search spans all of January 2030, which covers both memos.
                string html = client.Post(new Dictionary<string, string> { { "txtStartDT", "2030-01-01" }, { "txtEndDT", "2030-01-31" }, { "btnSearch", "x" } });
                Assert.Matches("MT-visit[\\s\\S]*MT-call-boss", html);   // the later memo first
                // ctl02 is the first row, which is MT-visit given the later-first order just
                // asserted, so only that memo is deleted.
                html = client.Post(new Dictionary<string, string> { { "gvList$ctl02$chkSelect", "on" }, { "btnDelete", "x" } });
                Assert.DoesNotContain("MT-visit", html);
                Assert.Contains("MT-call-boss", html);
            }
        }

        [Fact]
        public void MemoInfo_EmptyTitleIsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl).AsBrowser())
            {
                // An empty title on a new memo must not save: the required marker shows and the
                // page does not close.
                Save(client, "1", "", "2030-02-01 10:00", false);
                Assert.Matches("<span id=\"Req1\" style=\"color:Red;\">\\*</span>", client.Html);
                Assert.DoesNotContain("CloseWindow()", client.Html);
                // The browser checks the title first (the validator's script), before the code disables 保存.
                Assert.Contains("Req1.controltovalidate = \"txtTitle\";", client.Html);
            }
        }
    }
}
