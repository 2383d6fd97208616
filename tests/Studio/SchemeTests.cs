/*
 * Creates work schemes through SchemeInfo.aspx (op=1 for new, op=2 with key to edit) and checks
 * SchemeList's search and delete. The list tests build their state step by step: two schemes are
 * saved, one is edited, the list is searched and the first checked row is deleted. Each step posts
 * on top of the page that the previous Get or Post loaded.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>The work schemes (Studio/SchemeList.aspx) and a scheme (Studio/SchemeInfo.aspx, opened from the list).</summary>
    [Collection("site")]
    public class SchemeTests
    {
        private readonly SiteFixture site;

        public SchemeTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Opens the form with the given op and posts every field; the end date is always
        /// 2030-03-31 and the response HTML is returned.
        /// </summary>
        private static string Save(WebFormsClient client, string op, string title, string start, string priority)
        {
            client.Get("Studio/SchemeInfo.aspx?op=" + op);
            return client.Post(new Dictionary<string, string> {
                { "txtTitle", title }, { "txtStartDT", start }, { "txtEndDT", "2030-03-31" }, { "ddlStatus", "1" }, { "ddlPriority", priority },
                { "txtContent", "c" }, { "txtRemarks", "r" }, { "btnSave", "x" } });
        }

        [Fact]
        public void SchemeList_SearchesTheSchemesEnteredAndDeletesTheChecked()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM SCHEME WHERE SCH_TITLE LIKE N'ST-%'");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // A new scheme that saves successfully answers with CloseWindow().
                Assert.Contains("CloseWindow()", Save(client, "1", "ST-launch", "2030-03-02", "1"));
                Save(client, "1", "ST-review", "2030-03-05", "3");
                string key = System.Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT SCH_KEY FROM SCHEME WHERE SCH_TITLE = N'ST-review'"));
                client.Get("Studio/SchemeInfo.aspx?op=2&key=" + key);
                // Renames the second scheme and sets status 2; the edit page signals success
                // through window.returnValue = true.
                client.Post(new Dictionary<string, string> { { "txtTitle", "ST-review-2" }, { "ddlStatus", "2" }, { "ddlPriority", "3" }, { "btnSave", "x" } });
                Assert.Contains("window.returnValue = true;", client.Html);

                client.Get("Studio/SchemeList.aspx");
                // The search takes the title prefix and the start-date range of March 2030, which
                // covers both schemes.
                string search = client.Post(new Dictionary<string, string> { { "txtTitle", "ST-" }, { "ddlPriority", "" }, { "ddlStatus", "" }, { "txtStartDT", "2030-03-01" }, { "txtEndDT", "2030-03-31" }, { "btnSearch", "x" } });
                // The edited scheme comes before ST-launch, shown as 低 (low, priority 3) and 已完成
                // (done, status 2); ST-launch shows 高 (high) and 进行中 (in progress).
                Assert.Matches("ST-review-2[\\s\\S]*低[\\s\\S]*已完成[\\s\\S]*ST-launch[\\s\\S]*高[\\s\\S]*进行中", search);
                // Narrowing the search to priority 1 leaves out the low-priority scheme.
                string high = client.Post(new Dictionary<string, string> { { "ddlPriority", "1" }, { "ddlStatus", "" }, { "btnSearch", "x" } });
                Assert.DoesNotContain("ST-review-2", high);

                // The search is repeated so that the grid lists ST-review-2 first; gvList$ctl02 is
                // the first data row, so its checkbox selects that scheme for deletion.
                client.Get("Studio/SchemeList.aspx");
                client.Post(new Dictionary<string, string> { { "txtTitle", "ST-" }, { "ddlPriority", "" }, { "ddlStatus", "" }, { "txtStartDT", "2030-03-01" }, { "txtEndDT", "2030-03-31" }, { "btnSearch", "x" } });
                string html = client.Post(new Dictionary<string, string> { { "ddlPriority", "" }, { "ddlStatus", "" }, { "gvList$ctl02$chkSelect", "on" }, { "btnDelete", "x" } });
                Assert.DoesNotContain("ST-review-2", html);
                Assert.Contains("ST-launch", html);
            }
        }

        [Fact]
        public void SchemeInfo_EmptyTitleIsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // A title of one space is refused: the Req1 marker appears and the window isn't
                // closed.
                string html = Save(client, "1", " ", "2030-03-02", "1");
                Assert.Contains("<span id=\"Req1\" style=\"color:Red;\">*</span>", html);
                Assert.DoesNotContain("CloseWindow()", html);
            }
        }
    }
}
