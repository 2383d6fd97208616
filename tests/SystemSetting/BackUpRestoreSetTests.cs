/*
 * Runs a backup, add, restore and delete round trip on BackUpRestoreSet in a fresh temporary
 * directory. The first client backs up and adds a customer through
 * CreateCustomerTests.NewCustomer. It then restores the backup and checks that the customer row is
 * gone from CUST. The restore sends the user back to the login page, so a second client logs in
 * again to delete the listed backup together with its file. The directory is removed last, which
 * only succeeds once the backup file is gone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>BackUpRestoreSet: the database backed up to a file in the chosen directory (listed in
    /// App_Data/DataBaseBackupList.xml), a customer added afterwards is gone once that backup is restored, and the
    /// listed backup is deleted with its file.</summary>
    [Collection("site")]
    public class BackUpRestoreSetTests
    {
        private const string Page = "SystemSetting/BackUpRestoreSet.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public BackUpRestoreSetTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Counts CUST rows with exactly this key: 1 right after the customer is added, 0 after the
        /// restore.
        /// </summary>
        private static int Customers(string key)
        {
            DataTable dt = new DataTable();
            db.LoadData("SELECT CUST_KEY FROM CUST WHERE CUST_KEY = '" + key + "'", ref dt);
            return dt.Rows.Count;
        }

        /// <summary>The grid row's checkbox of the listed backup whose file is <paramref name="file"/>.</summary>
        private static string Row(string html, string file)
        {
            // The hidden hfFileID holds the file name without extension, so the row is found by
            // that value; the group keeps its trailing $ for building the chkSelect name.
            Match m = Regex.Match(html, "name=\"(gvFileList\\$ctl\\d+\\$)hfFileID\"[^>]*value=\"" + Regex.Escape(Path.GetFileNameWithoutExtension(file)) + "\"");
            Assert.True(m.Success, file + " is not listed");
            return m.Groups[1].Value + "chkSelect";
        }

        [Fact]
        public void ABackupRestoredTakesBackTheCustomerAddedSinceAndIsDeletedFromTheList()
        {
            // Eight hex characters of a new GUID keep each run's directory distinct.
            string dir = Path.Combine(Path.GetTempPath(), "crms_backup_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string file;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                // An empty path must be refused with an alert.
                Assert.Contains("alert('请输入备份文件的目录！')", client.Post(new Dictionary<string, string> { { "txtPath", "" }, { "btnBackup", "备份" } }));
                string html = client.Post(new Dictionary<string, string> { { "txtPath", dir }, { "txtNote", "round trip" }, { "btnBackup", "备份" } });
                Assert.Contains("alert('操作成功！')", html);
                // The new file name is read from the reply; if nothing matches it is empty and the
                // File.Exists check below fails.
                file = Regex.Match(html, "ZENMEVIO_\\d+_\\d+\\.Bak").Value;
                Assert.True(File.Exists(Path.Combine(dir, file)), "no backup file " + file + " in " + dir);

                string name = "备" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-88");
                Assert.Equal(1, Customers(key));

                client.Get(Page);
                // Restore with no ticked row is refused with an alert.
                Assert.Contains("alert('请选择一个备份文件！')", client.Post(new Dictionary<string, string> { { "btnRestore", "恢复" } }));
                html = client.Post(new Dictionary<string, string> { { Row(client.Html, file), "on" }, { "btnRestore", "恢复" } });
                Assert.Contains("执行成功，请重新登录！", html);
                Assert.Contains("window.top.location.href='/LoginPage.aspx'", html);   // the login page, at the site's root
                Assert.Contains("id=\"txtUser\"", client.Get("LoginPage.aspx"));
                // The customer was added after the backup, so the restored database no longer
                // holds it.
                Assert.Equal(0, Customers(key));
            }
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                // The backup list is kept outside the database, so the entry and its directory are
                // still shown after the restore.
                Assert.Contains(dir, client.Html);
                string html = client.Post(new Dictionary<string, string> { { Row(client.Html, file), "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(file, html);
                Assert.False(File.Exists(Path.Combine(dir, file)));
            }
            // Directory.Delete throws on a non-empty directory, so this also checks that the
            // delete left nothing behind.
            Directory.Delete(dir);
        }
    }
}
