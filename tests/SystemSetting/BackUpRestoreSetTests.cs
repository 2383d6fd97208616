using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>062's BackUpRestoreSet: a backup needs a directory; the database stand-in does no BACKUP DATABASE,
    /// so a backup gets the code's failure message and the list (App_Data/DataBaseBackupList.xml) stays empty.</summary>
    [Collection("site")]
    public class BackUpRestoreSetTests
    {
        private readonly SiteFixture site;

        public BackUpRestoreSetTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ABackupNeedsADirectoryAndTheStandInRefusesIt()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/BackUpRestoreSet.aspx");
                Assert.Contains("alert('请输入备份文件的目录！')", client.Post(new Dictionary<string, string> { { "txtPath", "" }, { "btnBackup", "备份" } }));
                string html = client.Post(new Dictionary<string, string> { { "txtPath", System.IO.Path.GetTempPath() }, { "btnBackup", "备份" } });
                Assert.Contains("alert('操作失败！')", html);
                Assert.DoesNotContain("chkSelect", html);
                // A restore needs one chosen backup.
                Assert.Contains("alert('请选择一个备份文件！')", client.Post(new Dictionary<string, string> { { "btnRestore", "恢复" } }));
            }
        }
    }
}
