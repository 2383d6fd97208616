using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>047: the shared documents (Studio/ShareDocList.aspx) and the knowledge base (KnowledgeWarehouse/DocTree,
    /// ViewDoc). The documents go in as rows here; ShareDocInfoTests enters them through the form.</summary>
    [Collection("site")]
    public class ShareDocTests
    {
        private readonly SiteFixture site;

        public ShareDocTests(SiteFixture site)
        {
            this.site = site;
        }

        // DKT1 shared by another employee (type 1, with an attachment), DKT2 the administrator's own (type 2),
        // DKT3 another employee's, not shared.
        private static void Docs()
        {
            int knowledge = (int)ConstantEnum.AttachmentType.KNOWLEDGE;
            foreach (string sql in new[] {
                "DELETE FROM DOC WHERE DOC_KEY LIKE N'DKT%'", "DELETE FROM ATTACHMENT WHERE AT_RELATION_KEY LIKE N'DKT%'",
                @"INSERT INTO DOC (DOC_KEY, DOC_TITLE, DOC_TYPE, DOC_KEYWORDS, DOC_DESCR, DOC_SOLUTION, DOC_ANALYSE, DOC_SHARE_FG, DOC_CREATE_BY, DOC_CREATE_DT) VALUES
 (N'DKT1', N'DKT-printer-jams', 1, N'paper,tray', N'first' + CHAR(10) + N'second', N'tray', N'roller', 1, N'OTHER', '2026-01-01'),
 (N'DKT2', N'DKT-screen-flickers', 2, N'display', N'flicker', N'', N'', 0, N'1', '2026-01-02'),
 (N'DKT3', N'DKT-private-note', 1, N'', N'', N'', N'', 0, N'OTHER', '2026-01-03')",
                "INSERT INTO ATTACHMENT (AT_FILE_NAME, AT_FILE_URL, AT_RELATION_KEY, AT_TYPE) VALUES (N'jam.txt', N'jam.txt', N'DKT1', " + knowledge + "), (N'flicker.txt', N'flicker.txt', N'DKT2', " + knowledge + ")" })
                SqlHelper.GetInstance().ExecuteNonquery(sql);
        }

        private static object Scalar(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql);
        }

        [Fact]
        public void ShareDocList_SearchesTheVisibleDocsAndDeletesTheChecked()
        {
            Docs();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("Studio/ShareDocList.aspx");
                string html = client.Post(new Dictionary<string, string> { { "txtKeyWords", "DKT" }, { "btnSearch", "..." } });
                Assert.Contains("DKT-printer-jams", html);
                Assert.Contains("DKT-screen-flickers", html);
                Assert.DoesNotContain("DKT-private-note", html);     // another employee's, not shared
                // newest first: DKT2 (the administrator's) then DKT1, whose edit button is off (not his)
                Assert.Matches("ctl02\\$hfKey\" value=\"DKT2\"[\\s\\S]*ctl03\\$hfKey\" value=\"DKT1\"", html);
                Assert.Contains("disedit.png", html);

                html = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "gvShareDocList" }, { "__EVENTARGUMENT", "Sort$DOC_TITLE" } });
                Assert.Matches("ctl02\\$hfKey\" value=\"DKT1\"", html);

                html = client.Post(new Dictionary<string, string> { { "gvShareDocList$ctl03$chkSelect", "on" }, { "btnDel", "x" } });
                Assert.DoesNotContain("DKT-screen-flickers", html);
                Assert.Contains("DKT-printer-jams", html);
                Assert.Equal(0, System.Convert.ToInt32(Scalar("SELECT COUNT(*) FROM DOC WHERE DOC_KEY = N'DKT2'")));
                Assert.Equal(0, System.Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ATTACHMENT WHERE AT_RELATION_KEY = N'DKT2'")));
            }
        }

        [Fact]
        public void ShareDocList_FindsByKeywordAndType()
        {
            Docs();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("Studio/ShareDocList.aspx");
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
            Docs();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("KnowledgeWarehouse/DocTree.aspx");
                Assert.Contains("产品知识", html);
                Assert.Contains("DKT-printer-jams", html);
                Assert.Contains("DKT-screen-flickers", html);
                Assert.DoesNotContain("DKT-private-note", html);
                Assert.Contains("href=\"ViewDoc.aspx?Key=DKT2&amp;From=2\"", html);    // a doc opens in the right frame
                Assert.Contains("LoadFistRightFrame(\"ViewDoc.aspx?Key=DKT1&From=2\")", WebUtilityDecode(html));

                html = client.Get("KnowledgeWarehouse/ViewDoc.aspx?Key=DKT1&From=2");
                Assert.Matches("id=\"sharedoc_title\">DKT-printer-jams<", html);
                Assert.Matches("id=\"sharedoc_keyword\">paper,tray<", html);
                Assert.Contains("first<br />second", html);
                Assert.Contains("jam.txt", html);
                Assert.DoesNotContain("flicker.txt", html);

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
