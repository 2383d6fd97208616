/*
 * Checks DownloadFile.aspx by id and by file name. A knowledge document is saved with an
 * attachment uploaded on ShareDocInfo, and its AT_ID is read from ATTACHMENT. Both that id and a
 * file written into web/UploadFiles must come back as their content, while a name climbing out of
 * the folder must not return web.config. The template test downloads each import template, checks
 * how its bytes start, and checks that a missing name gives the notice.
 */
using System.IO;
using System.Linq;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>DownloadFile: a stored attachment (ATTACHMENT, by atId) or a file under UploadFiles (by fileName)
    /// is sent as a download; a path outside UploadFiles is not. The import templates the import pages link (atId=LFMT) are
    /// workbooks; a file that is gone gives the notice file.</summary>
    [Collection("site")]
    public class DownloadFileTests
    {
        private readonly SiteFixture site;

        public DownloadFileTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AnAttachmentIsSentButNothingOutsideTheUploadFolder()
        {
            // The file goes into the site's own UploadFiles folder under SiteFixture.Root, which
            // is created when absent.
            string folder = Path.Combine(SiteFixture.Root, "web", "UploadFiles");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "dl-test.txt"), "DL-CONTENT");
            // a knowledge document's attachment uploaded on ShareDocInfo (AttachFile)
            string title = "DL" + System.Guid.NewGuid().ToString("N").Substring(0, 8), url = "KnowledgeWarehouse/ShareDocInfo.aspx?op=1";
            using (System.Net.Http.HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl))
            {
                // The first post uploads report.txt through AttachFile; the second saves the
                // document with that attachment, posting from the HTML the first returned.
                string html = Studio.SchemeAttachmentTests.Post(http, url, http.GetStringAsync(url).Result, new System.Collections.Generic.Dictionary<string, string> { { "AttachFile$btnUpload", ">" } },
                    "report.txt", System.Text.Encoding.ASCII.GetBytes("DL-CONTENT"));
                Assert.Contains("CloseWindow()", Studio.SchemeAttachmentTests.Post(http, url, html, new System.Collections.Generic.Dictionary<string, string> { { "txtTitle", title },
                    { "ddlType", "1" }, { "btnSave", "保存" } }, null, null));
            }
            // The attachment is found through AT_RELATION_KEY by the document's random title.
            string id = SqlHelper.GetInstance().ExecuteScalar("SELECT A.AT_ID FROM ATTACHMENT A INNER JOIN DOC D ON D.DOC_KEY = A.AT_RELATION_KEY WHERE D.DOC_TITLE = N'" + title + "'").ToString();
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    Assert.Equal("DL-CONTENT", client.Get("SystemSetting/DownloadFile.aspx?atId=" + id));
                    Assert.Equal("DL-CONTENT", client.Get("SystemSetting/DownloadFile.aspx?fileName=dl-test.txt"));
                    // ../web.config reaches outside UploadFiles; neither an XML header nor the
                    // word configuration may come back.
                    Assert.DoesNotContain("<?xml", client.Get("SystemSetting/DownloadFile.aspx?fileName=../web.config"));
                    Assert.DoesNotContain("configuration", client.Html);
                }
            }
            finally
            {
                // The written file is removed even when an assertion fails.
                File.Delete(Path.Combine(folder, "dl-test.txt"));
            }
        }

        [Fact]
        public void TheImportTemplatesAreWorkbooksAndAMissingFileGivesTheNotice()
        {
            System.Net.Http.HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl);
            foreach (string name in new[] { "客户导入格式.xls", "产品导入格式.xls", "报价单导入格式.xls" })
            {
                // The names are escaped because they hold Chinese characters.
                byte[] file = http.GetByteArrayAsync("SystemSetting/DownloadFile.aspx?atId=LFMT&fileName=" + System.Uri.EscapeDataString(name)).Result;
                // The first four bytes must equal a fixed signature, so a notice page sent in
                // place of a template would fail.
                Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, file.Take(4).ToArray());
            }
            // A name with no file behind it gets the notice page instead of a download.
            Assert.Contains("文件不存在", http.GetStringAsync("SystemSetting/DownloadFile.aspx?atId=LFMT&fileName=none.xls").Result);
        }
    }
}
