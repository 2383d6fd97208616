using System;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// 062's ImportItem: a batch's undo link runs the page's undo(id), which asks the AutoCompleteAsyn host to undo the import
    /// (undoimport) and reloads: the batch's customers are gone and the batch is listed as undone. The batch is written here
    /// as the import wizard writes it (CustImportTests).
    /// </summary>
    [Collection("site")]
    public class ImportUndoTests
    {
        private readonly SiteFixture site;

        public ImportUndoTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ABatchIsUndoneFromItsLink()
        {
            SqlHelper db = SqlHelper.GetInstance();
            int id = Math.Abs(Guid.NewGuid().GetHashCode() % 100000000) + 200000000;
            string cust = "UI" + id;
            db.ExecuteNonquery("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_TYP_CD) VALUES (N'" + cust + "', N'撤消" + id + "', 2)");
            db.ExecuteNonquery("INSERT INTO Import_Main (IMN_MAINID, IMN_MODULE_ID, IMN_ATTA_ORIG_NAME, IMN_STATUS, IMN_TOTAL_COUNT, IMN_SUCCESS_COUNT, IMN_FAIL_COUNT, IMN_REMARK, IMR_CREATE_BY, IMR_CREATE_DT) VALUES "
                + "(" + id + ", 1, N'撤" + id + ".xls', 1, 1, 1, 0, N'', N'1', GETDATE())");
            db.ExecuteNonquery("INSERT INTO Import_Main_Detail (IMD_MAIN_ID, IMD_CUST_KEY) VALUES (" + id + ", N'" + cust + "')");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/ImportItem.aspx");
                Assert.Contains("onclick=\"undo(&#39;" + id + "&#39;)\"", client.Html);
                // The page's undo(id): its request to the host, its messages, and the reload.
                Assert.Contains("xhr.open(\"GET\", \"../AutoCompleteAsyn.aspx?type=undoimport&words=\" + encodeURIComponent(id), false);", client.Html);
                Assert.Contains("\"撤消成功！\" : \"撤消失败！\"", client.Html);
                Assert.Equal("True", client.Get("AutoCompleteAsyn.aspx?type=undoimport&words=" + id));
                client.Get("SystemSetting/ImportItem.aspx");
                string row = Regex.Match(client.Html, "<tr>\\s*<td>撤" + id + ".xls</td>.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("已撤消", row);
                Assert.DoesNotContain("undo(", row);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST WHERE CUST_KEY = N'" + cust + "'")));
                // A number that names no batch is not undone.
                Assert.Equal("False", client.Get("AutoCompleteAsyn.aspx?type=undoimport&words=0"));
            }
        }
    }
}
