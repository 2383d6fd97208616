using System.IO;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>062's DownloadFile: a stored attachment (ATTACHMENT, by atId) or a file under UploadFiles (by fileName)
    /// is sent as a download; a path outside UploadFiles is not.</summary>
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
            string folder = Path.Combine(SiteFixture.Root, "web", "UploadFiles");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "dl-test.txt"), "DL-CONTENT");
            string id = SqlHelper.GetInstance().ExecuteScalar("INSERT INTO ATTACHMENT (AT_FILE_NAME, AT_FILE_URL, AT_TYPE) VALUES (N'报告.txt', N'dl-test.txt', 1); SELECT CAST(SCOPE_IDENTITY() AS int)").ToString();
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    Assert.Equal("DL-CONTENT", client.Get("SystemSetting/DownloadFile.aspx?atId=" + id));
                    Assert.Equal("DL-CONTENT", client.Get("SystemSetting/DownloadFile.aspx?fileName=dl-test.txt"));
                    Assert.DoesNotContain("<?xml", client.Get("SystemSetting/DownloadFile.aspx?fileName=../web.config"));
                    Assert.DoesNotContain("configuration", client.Html);
                }
            }
            finally
            {
                File.Delete(Path.Combine(folder, "dl-test.txt"));
            }
        }
    }
}
