using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// 062's ImportList with its customer import batches (ImportItem) and the batch log download (ImportAttDown): the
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
            using (System.Net.Http.HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl))
            {
                // two batches imported through the wizard, the first with a name repeated (logged, not imported), the second undone from its link
                id = int.Parse(CustImportTests.Import(http, "A" + tag + ".xls", null, "甲客" + tag, "甲客" + tag));
                undone = int.Parse(CustImportTests.Import(http, "B" + tag + ".xls", null, "乙客" + tag));
                Assert.Equal("True", http.GetStringAsync("AutoCompleteAsyn.aspx?type=undoimport&words=" + undone).Result);
            }
            // another user's batch (the wizard is open to the rights of 90110; this one stands as the user's import leaves it)
            db.ExecuteNonquery("INSERT INTO Import_Main (IMN_MAINID, IMN_MODULE_ID, IMN_ATTA_ORIG_NAME, IMN_STATUS, IMN_TOTAL_COUNT, IMN_SUCCESS_COUNT, IMN_FAIL_COUNT, IMN_REMARK, IMR_CREATE_BY, IMR_CREATE_DT) VALUES "
                + "(" + (undone + 100000) + ", 1, N'C" + tag + ".xls', 1, 1, 1, 0, N'', N'nobody', GETDATE())");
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
