/*
 * Drives ShareDocInfo.aspx through a logged-in WebFormsClient in the three modes chosen by op: 1
 * enters a new document, 2 edits the one named by key, and 0 shows it read-only. Each step posts
 * fields to the page fetched just before it and checks the HTML that comes back. Key reads DOC
 * directly to get the key that the edit and view URLs need. The saved documents are then looked
 * for on ShareDocList, DocTree and ViewDoc.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>A shared document (KnowledgeWarehouse/ShareDocInfo.aspx, opened by ShareDocList's new, edit and
    /// title buttons) is entered, edited and viewed, and shows in ShareDocList and DocTree.</summary>
    [Collection("site")]
    public class ShareDocInfoTests
    {
        private readonly SiteFixture site;

        public ShareDocInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Looks up a document's key by its exact title. ExecuteScalar yields only the first row,
        /// so a title must be unique for the key to be the right one. The result is converted with
        /// Convert.ToString, so no match gives an empty key rather than an exception.
        /// </summary>
        private static string Key(string title)
        {
            return System.Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT DOC_KEY FROM DOC WHERE DOC_TITLE = N'" + title + "'"));
        }

        [Fact]
        public void ShareDocInfo_EntersEditsAndShowsDocuments()
        {
            // Earlier runs' SDI documents are cleared first, so Key finds only this run's
            // SDI-toner and SDI-screen, and the list and tree checks cannot pass on leftovers.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM DOC WHERE DOC_TITLE LIKE N'SDI%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("KnowledgeWarehouse/ShareDocInfo.aspx?op=1");
                // A title of a single space counts as empty: the page comes back with the
                // required-field marker Req1 and is not saved. The next post goes to that same
                // returned page.
                client.Post(new Dictionary<string, string> { { "txtTitle", " " }, { "btnSave", "保存" } });
                Assert.Contains("<span id=\"Req1\" style=\"color:Red;\">*</span>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtTitle", "SDI-toner" }, { "ddlType", "1" }, { "txtKeyWords", "printer" }, { "chkShare", "on" }, { "txtDescr", "streaks" }, { "txtSolution", "new toner" }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
                client.Get("KnowledgeWarehouse/ShareDocInfo.aspx?op=1");
                client.Post(new Dictionary<string, string> { { "txtTitle", "SDI-screen" }, { "ddlType", "2" }, { "txtAnalyse", "cable" }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);

                // The key is read before the rename, while the title is still SDI-screen. After
                // the save it is found again as SDI-screen-2.
                client.Get("KnowledgeWarehouse/ShareDocInfo.aspx?op=2&key=" + Key("SDI-screen"));
                Assert.Contains("value=\"SDI-screen\"", client.Html);
                client.Post(new Dictionary<string, string> { { "txtTitle", "SDI-screen-2" }, { "btnSave", "保存" } });
                Assert.Contains("window.returnValue = true;", client.Html);

                // op=0 shows the saved title and solution, but the form has no save button.
                string html = client.Get("KnowledgeWarehouse/ShareDocInfo.aspx?op=0&key=" + Key("SDI-toner"));
                Assert.Contains("value=\"SDI-toner\"", html);
                Assert.Contains("new toner</textarea>", html);
                Assert.DoesNotContain("btnSave", html);

                client.Get("Studio/ShareDocList.aspx");
                html = client.Post(new Dictionary<string, string> { { "txtKeyWords", "SDI" }, { "btnSearch", "..." } });
                Assert.Contains("SDI-toner", html);
                Assert.Contains("SDI-screen-2", html);
                html = client.Get("KnowledgeWarehouse/DocTree.aspx");
                Assert.Contains("SDI-toner", html);
                Assert.Contains("SDI-screen-2", html);
                html = client.Get("KnowledgeWarehouse/ViewDoc.aspx?Key=" + Key("SDI-screen-2"));
                Assert.Contains("id=\"sharedoc_analysis\">cable<", html);
            }
        }

        [Fact]
        public void ADocumentIsNumberedApartFromTheDaysBulletins()
        {
            // Six hex characters from a new Guid make the title unique, so Key's single-row lookup
            // is unambiguous without deleting anything first.
            string title = "SDI-own-" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("KnowledgeWarehouse/ShareDocInfo.aspx?op=1");
                client.Post(new Dictionary<string, string> { { "txtTitle", title }, { "ddlType", "1" }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
                // a bulletin of the day is numbered yyyyMMdd0001…, and both keep their files under one attachment type
                Assert.DoesNotMatch("^" + System.DateTime.Now.ToString("yyyyMMdd") + "\\d{4}$", Key(title));
                Assert.Contains("value=\"" + title + "\"", client.Get("KnowledgeWarehouse/ShareDocInfo.aspx?op=0&key=" + Key(title)));
            }
        }
    }
}
