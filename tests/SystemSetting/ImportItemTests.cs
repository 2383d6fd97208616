using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// ImportList with its customer import batches (ImportItem) and the batch log download (ImportAttDown): the
    /// user's own batches are listed with their state, an undo for a finished one and a log for one with failed rows;
    /// another employee's batch is not listed. The batches are rows here (another employee's batch cannot be entered through
    /// the import wizard, CustImportTests).
    /// </summary>
    [Collection("site")]
    public class ImportItemTests
    {
        private readonly SiteFixture site;

        public ImportItemTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void OwnBatchesAreListedWithTheirStateUndoAndLog()
        {
            SqlHelper db = SqlHelper.GetInstance();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int id, undone;
            // another user's batch: a user of a group with the wizard's rights (admin logged out, as one user at a time is let in)
            string login;
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                login = GroupRightsTests.GroupAndUser(admin, new Dictionary<int, string> { { 90110, "11110000" } });
                GroupRightsTests.LogOut(admin);
            }
            using (System.Net.Http.HttpClient other = ProductInfoTests.LoggedIn(site.BaseUrl, login, "pw1"))
            {
                Assert.NotEmpty(CustImportTests.Import(other, "C" + tag + ".xls", null, "丙客" + tag));
                Dictionary<string, string> exit = CustImportTests.Hidden(other.GetStringAsync("Default.aspx").Result);
                exit["Header1$imgBtnExit.x"] = "3";
                exit["Header1$imgBtnExit.y"] = "3";
                other.PostAsync("Default.aspx", new System.Net.Http.FormUrlEncodedContent(exit)).Wait();
            }
            using (System.Net.Http.HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl))
            {
                // two batches imported through the wizard, the first with a name repeated (logged, not imported), the second undone from its link
                id = int.Parse(CustImportTests.Import(http, "A" + tag + ".xls", null, "甲客" + tag, "甲客" + tag));
                undone = int.Parse(CustImportTests.Import(http, "B" + tag + ".xls", null, "乙客" + tag));
                Assert.Equal("True", http.GetStringAsync("AutoCompleteAsyn.aspx?type=undoimport&words=" + undone).Result);
            }
            string remark = Convert.ToString(db.ExecuteScalar("SELECT IMN_REMARK FROM Import_Main WHERE IMN_MAINID = " + id));
            Assert.StartsWith("第3行：", remark);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/ImportList.aspx");
                Assert.Contains("src=\"ImportItem.aspx\"", client.Html);
                client.Get("SystemSetting/ImportItem.aspx");
                string first = Regex.Match(client.Html, "<tr>\\s*<td>A" + tag + ".xls</td>.*?</tr>", RegexOptions.Singleline).Value;
                string second = Regex.Match(client.Html, "<tr>\\s*<td>B" + tag + ".xls</td>.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("完成", first);
                Assert.Contains("onclick=\"undo(&#39;" + id + "&#39;)\"", first);
                Assert.Contains("href=\"ImportAttDown.aspx?DownType=ImportLog&amp;IMN_MAINID=" + id + "&amp;", first);
                Assert.Contains("已撤消", second);
                Assert.DoesNotContain("undo(", second);
                Assert.DoesNotContain("C" + tag, client.Html);

                Assert.Equal(remark.Trim(), client.Get("SystemSetting/ImportAttDown.aspx?DownType=ImportLog&IMN_MAINID=" + id + "&orgiName=x").Trim('\uFEFF').Trim());
            }
        }
    }
}
