/*
 * Covers the shared-document list and the knowledge tree with three documents seeded by Docs. The
 * first two are entered by a second user, one shared with an attachment and one private. The third
 * belongs to the administrator, also with an attachment. Enter fills ShareDocInfo through the
 * client's own HttpClient, so the login cookies carry over, and uses SchemeAttachmentTests.Post
 * for the upload and the save. Each test calls Docs again, which wipes and re-enters the
 * documents, and then checks visibility, ordering, sorting, search, deletion and the ViewDoc page
 * from the administrator's point of view.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>The shared documents (Studio/ShareDocList.aspx) and the knowledge base (KnowledgeWarehouse/DocTree,
    /// ViewDoc). The documents are entered on ShareDocInfo (as in ShareDocInfoTests), one user's and another's.</summary>
    [Collection("site")]
    public class ShareDocTests
    {
        private readonly SiteFixture site;

        public ShareDocTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>Enters a document on ShareDocInfo as the client's user, with an attachment uploaded first when given.</summary>
        private void Enter(WebFormsClient client, Dictionary<string, string> fields, string file)
        {
            // The client's HttpClient is read by reflection from its non-public instance field
            // named http. If that field were renamed, GetField would return null and this line
            // would throw a NullReferenceException.
            HttpClient http = (HttpClient)typeof(WebFormsClient).GetField("http", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
            string url = site.BaseUrl + "KnowledgeWarehouse/ShareDocInfo.aspx?op=1", html = http.GetStringAsync(url).Result;
            // The upload posts the file, whose bytes are just the ASCII of its own name, by
            // clicking AttachFile$btnUpload. The page returned by that post becomes the page the
            // save is posted from, so the attachment stays with the new document.
            if (file != null)
                html = SchemeAttachmentTests.Post(http, url, html, new Dictionary<string, string> { { "AttachFile$btnUpload", ">" } }, file, Encoding.ASCII.GetBytes(file));
            // This writes into the caller's dictionary, so each call needs a fresh one.
            fields["btnSave"] = "x";
            Assert.Contains("CloseWindow()", SchemeAttachmentTests.Post(http, url, html, fields, null, null));
        }

        // DKT-printer-jams shared by another employee (type 1, with an attachment), DKT-private-note his, not shared, then
        // DKT-screen-flickers the administrator's own (type 2); returns the keys of the shared one and the administrator's.
        private string[] Docs()
        {
            // Attachments are deleted before documents because their subquery finds the DKT-
            // document keys. Deleting DOC first would leave the subquery empty and the attachments
            // behind.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM ATTACHMENT WHERE AT_RELATION_KEY IN (SELECT DOC_KEY FROM DOC WHERE DOC_TITLE LIKE N'DKT-%'); DELETE FROM DOC WHERE DOC_TITLE LIKE N'DKT-%'");
            // The callback runs as a separate user with the rights string given for program 50050.
            // The first two documents therefore belong to someone other than the administrator.
            SystemSetting.GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 50050, "11100000" } }, (user, login) =>
            {
                Enter(user, new Dictionary<string, string> { { "txtTitle", "DKT-printer-jams" }, { "ddlType", "1" }, { "txtKeyWords", "paper,tray" }, { "txtDescr", "first\nsecond" },
                    { "txtSolution", "tray" }, { "txtAnalyse", "roller" }, { "chkShare", "on" } }, "jam.txt");
                Enter(user, new Dictionary<string, string> { { "txtTitle", "DKT-private-note" }, { "ddlType", "1" } }, null);
            });
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
                Enter(admin, new Dictionary<string, string> { { "txtTitle", "DKT-screen-flickers" }, { "ddlType", "2" }, { "txtKeyWords", "display" }, { "txtDescr", "flicker" } }, "flicker.txt");
            // Index 0 is the shared document and index 1 the administrator's. The private note's
            // key is never needed, since it should never appear.
            return new[] { Key("DKT-printer-jams"), Key("DKT-screen-flickers") };
        }

        private static string Key(string title)
        {
            return System.Convert.ToString(Scalar("SELECT DOC_KEY FROM DOC WHERE DOC_TITLE = N'" + title + "'"));
        }

        private static object Scalar(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql);
        }

        [Fact]
        public void ShareDocList_SearchesTheVisibleDocsAndDeletesTheChecked()
        {
            string[] dkt = Docs();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("Studio/ShareDocList.aspx");
                string html = client.Post(new Dictionary<string, string> { { "txtKeyWords", "DKT" }, { "btnSearch", "..." } });
                Assert.Contains("DKT-printer-jams", html);
                Assert.Contains("DKT-screen-flickers", html);
                Assert.DoesNotContain("DKT-private-note", html);     // another employee's, not shared
                // newest first: the administrator's then the shared one, whose edit button is off (not his)
                Assert.Matches("ctl02\\$hfKey\" value=\"" + dkt[1] + "\"[\\s\\S]*ctl03\\$hfKey\" value=\"" + dkt[0] + "\"", html);
                Assert.Contains("disedit.png", html);

                // Sorting by DOC_TITLE reverses them: DKT-printer-jams sorts before
                // DKT-screen-flickers because p comes before s, so dkt[0] moves to ctl02.
                html = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvShareDocList" }, { "__EVENTARGUMENT", "Sort$DOC_TITLE" } });
                Assert.Matches("ctl02\\$hfKey\" value=\"" + dkt[0] + "\"", html);

                // After the sort, row ctl03 is the administrator's DKT-screen-flickers, and that
                // is the one ticked and deleted. Both its DOC row and its ATTACHMENT rows must
                // then be gone.
                html = client.Post(new Dictionary<string, string> { { "gvShareDocList$ctl03$chkSelect", "on" }, { "btnDel", "x" } });
                Assert.DoesNotContain("DKT-screen-flickers", html);
                Assert.Contains("DKT-printer-jams", html);
                Assert.Equal(0, System.Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DOC WHERE DOC_KEY = N'" + dkt[1] + "'")));
                Assert.Equal(0, System.Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ATTACHMENT WHERE AT_RELATION_KEY = N'" + dkt[1] + "'")));
            }
        }

        [Fact]
        public void ShareDocList_FindsByKeywordAndType()
        {
            Docs();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("Studio/ShareDocList.aspx");
                // tray is one of the printer document's keywords and also its solution, so only
                // that document matches. The type filter 2 then keeps only the screen document
                // even though DKT matches both.
                string html = client.Post(new Dictionary<string, string> { { "txtKeyWords", "tray" }, { "btnSearch", "..." } });
                Assert.Contains("DKT-printer-jams", html);
                Assert.DoesNotContain("DKT-screen-flickers", html);
                html = client.Post(new Dictionary<string, string> { { "txtKeyWords", "DKT" }, { "ddlShareDocType", "2" }, { "btnSearch", "..." } });
                Assert.Contains("DKT-screen-flickers", html);
                Assert.DoesNotContain("DKT-printer-jams", html);
            }
        }

        [Fact]
        public void DocTree_ListsTheVisibleDocsByTypeAndViewDocShowsOne()
        {
            string[] dkt = Docs();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("KnowledgeWarehouse/DocTree.aspx");
                Assert.Contains("产品知识", html);
                Assert.Contains("DKT-printer-jams", html);
                Assert.Contains("DKT-screen-flickers", html);
                Assert.DoesNotContain("DKT-private-note", html);
                // In the raw markup the ampersand of the link is encoded as &amp;. The
                // LoadFistRightFrame script call is matched only after HtmlDecode, with plain &.
                Assert.Contains("href=\"ViewDoc.aspx?Key=" + dkt[1] + "&amp;From=2\"", html);    // a doc opens in the right frame
                Assert.Contains("LoadFistRightFrame(\"ViewDoc.aspx?Key=" + dkt[0] + "&From=2\")", WebUtilityDecode(html));

                html = client.Get("KnowledgeWarehouse/ViewDoc.aspx?Key=" + dkt[0] + "&From=2");
                Assert.Matches("id=\"sharedoc_title\">DKT-printer-jams<", html);
                Assert.Matches("id=\"sharedoc_keyword\">paper,tray<", html);
                // The newline typed into the description is shown as a line break.
                Assert.Contains("first<br />second", html);
                Assert.Contains("jam.txt", html);
                // Only the viewed document's own attachment is listed, not the other document's.
                Assert.DoesNotContain("flicker.txt", html);

                // An unknown key still returns 200, but with no attachment grid.
                html = client.Get("KnowledgeWarehouse/ViewDoc.aspx?Key=NONE");
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
                Assert.DoesNotContain("gvAttachment", html);
            }
        }

        private static string WebUtilityDecode(string html)
        {
            return System.Net.WebUtility.HtmlDecode(html);
        }
    }
}
