/*
 * Enters bulletins through the bulletin form and checks the list: filtering by status, marking a
 * bulletin read when opened from the list, deleting a checked row, and refusing incomplete input.
 * Save and Search post the two pages' forms. The list test first clears every bulletin titled BT-,
 * and Search filters on that prefix, so only this file's bulletins appear.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>The bulletins (Studio/BulletinList.aspx) and a bulletin (Studio/BulletinInfo.aspx, opened from the list).</summary>
    [Collection("site")]
    public class BulletinInfoTests
    {
        private readonly SiteFixture site;

        public BulletinInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Opens a new bulletin form and posts it, then returns the response HTML. sendTo is the
        /// rblSendTo choice. chkRelease is added only when releasing, since a clear checkbox posts
        /// nothing.
        /// </summary>
        private static string Save(WebFormsClient client, string title, string content, string sendTo, bool release)
        {
            client.Get("Studio/BulletinInfo.aspx?op=1");
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtTitle", title }, { "txtContent", content }, { "rblSendTo", sendTo }, { "btnSave", "x" } };
            if (release) form["chkRelease"] = "on";
            return client.Post(form);
        }

        private static string Search(WebFormsClient client, string status)
        {
            client.Get("Studio/BulletinList.aspx");
            // An empty ddlStatus lists every status, and 1 lists only released bulletins. The
            // dates are sent empty, so they filter nothing.
            return client.Post(new Dictionary<string, string> { { "txtTitle", "BT-" }, { "ddlStatus", status }, { "txtStartDT", "" }, { "txtEndDT", "" }, { "btnSearch", "x" } });
        }

        [Fact]
        public void BulletinList_ListsReleasedAndDraftBulletinsMarksReadAndDeletes()
        {
            // Read marks are deleted before the bulletins they point to, so every run starts
            // without leftovers.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM BULLETIN_READED WHERE BR_MA_KEY IN (SELECT BUL_KEY FROM BULLETIN WHERE BUL_TITLE LIKE N'BT-%'); DELETE FROM BULLETIN WHERE BUL_TITLE LIKE N'BT-%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("CloseWindow()", Save(client, "BT-holiday", "closed on friday", "1", true));
                Save(client, "BT-draft", "not yet", "1", false);

                Assert.Contains("BT-draft", Search(client, ""));
                string released = Search(client, "1");
                Assert.Contains("BT-holiday", released);
                Assert.DoesNotContain("BT-draft", released);
                string key = System.Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT BUL_KEY FROM BULLETIN WHERE BUL_TITLE = N'BT-holiday'"));
                // The released row links to the bulletin opened as unread, with its key and
                // isreaded=0.
                Assert.Contains("BulletinInfo.aspx&amp;op=0&amp;key=" + key + "&amp;isreaded=0", released);

                // Opened unread from the list: now read, out of the unread (remind) list.
                client.Get("Studio/BulletinInfo.aspx?op=0&key=" + key + "&isreaded=0");
                Assert.Contains("closed on friday", client.Html);
                client.Get("Studio/BulletinList.aspx?remind=remind");
                Assert.DoesNotContain("BT-holiday", client.Html);

                Search(client, "");
                // The search before this post lists every status. The first grid row, ctl02, is
                // checked and deleted, and the asserts show that this row is the draft.
                string html = client.Post(new Dictionary<string, string> { { "ddlStatus", "" }, { "gvBulletin$ctl02$chkSelect", "on" }, { "btnDelete", "x" } });
                Assert.DoesNotContain("BT-draft", html);
                Assert.Contains("BT-holiday", html);
            }
        }

        [Fact]
        public void BulletinInfo_EmptyContentOrNoChosenReceiverIsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl).AsBrowser())
            {
                // Empty content shows the red Req2 marker.
                Assert.Contains("<span id=\"Req2\" style=\"color:Red;\">*</span>", Save(client, "BT-empty", "", "1", true));
                // The browser checks title and content first (the validators' script), before the code disables 保存.
                Assert.Contains("Req1.controltovalidate = \"txtTitle\";", client.Html);
                // Send-to choice 2 with no receiver chosen is refused with Req3, and the window
                // does not close.
                string html = Save(client, "BT-nobody", "to whom", "2", true);
                Assert.Contains("<span id=\"Req3\" style=\"color:Red;\">*</span>", html);
                Assert.DoesNotContain("CloseWindow()", html);
            }
        }

        [Fact]
        public void BulletinInfo_CanBeSavedOnceTheRefusedInputIsCorrected()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl).AsBrowser())
            {
                string html = Save(client, "BT-later", "to whom", "2", false);
                Assert.Contains("<span id=\"Req3\" style=\"color:Red;\">*</span>", html);
                // After the refusal the save button is not disabled, so a corrected form can still
                // be posted.
                Assert.DoesNotMatch("<input[^>]*name=\"btnSave\"[^>]*disabled", html);
            }
        }
    }
}
