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
            int id = Math.Abs(Guid.NewGuid().GetHashCode() % 100000000) + 100000000;
            string tag = id.ToString();
            db.ExecuteNonquery("INSERT INTO Import_Main (IMN_MAINID, IMN_MODULE_ID, IMN_ATTA_ORIG_NAME, IMN_STATUS, IMN_TOTAL_COUNT, IMN_SUCCESS_COUNT, IMN_FAIL_COUNT, IMN_REMARK, IMR_CREATE_BY, IMR_CREATE_DT) VALUES "
                + "(" + id + ", 1, N'甲" + tag + ".xls', 1, 3, 2, 1, N'第3行：客户名称不能为空', N'1', GETDATE()), "
                + "(" + (id + 1) + ", 1, N'乙" + tag + ".xls', 2, 2, 2, 0, N'', N'1', GETDATE()), "
                + "(" + (id + 2) + ", 1, N'丙" + tag + ".xls', 1, 1, 1, 0, N'', N'nobody', GETDATE())");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/ImportList.aspx");
                Assert.Contains("src=\"ImportItem.aspx\"", client.Html);
                client.Get("SystemSetting/ImportItem.aspx");
                string first = Regex.Match(client.Html, "<tr>\\s*<td>甲" + tag + ".xls</td>.*?</tr>", RegexOptions.Singleline).Value;
                string second = Regex.Match(client.Html, "<tr>\\s*<td>乙" + tag + ".xls</td>.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("完成", first);
                Assert.Contains("onclick=\"undo(&#39;" + id + "&#39;)\"", first);
                Assert.Contains("href=\"ImportAttDown.aspx?DownType=ImportLog&amp;IMN_MAINID=" + id + "&amp;", first);
                Assert.Contains("已撤消", second);
                Assert.DoesNotContain("undo(", second);
                Assert.DoesNotContain("丙" + tag, client.Html);

                Assert.Equal("第3行：客户名称不能为空", client.Get("SystemSetting/ImportAttDown.aspx?DownType=ImportLog&IMN_MAINID=" + id + "&orgiName=x").Trim('\uFEFF'));
            }
        }
    }
}
