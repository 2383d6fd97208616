using System;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// ImportItem: a batch's undo link runs the page's undo(id), which asks the AutoCompleteAsyn host to undo the import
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
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int id;
            using (System.Net.Http.HttpClient http = ProductInfoTests.LoggedIn(site.BaseUrl))
                id = int.Parse(CustImportTests.Import(http, "U" + tag + ".xls", null, "撤消" + tag));   // the batch imported through the wizard
            string cust = Convert.ToString(db.ExecuteScalar("SELECT CUST_KEY FROM CUST WHERE CUS_NM_LINE = N'撤消" + tag + "'"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/ImportItem.aspx");
                Assert.Contains("onclick=\"undo(&#39;" + id + "&#39;)\"", client.Html);
                // The page's undo(id): its request to the host, its messages, and the reload.
                Assert.Contains("xhr.open(\"GET\", \"../AutoCompleteAsyn.aspx?type=undoimport&words=\" + encodeURIComponent(id), false);", client.Html);
                Assert.Contains("\"撤消成功！\" : \"撤消失败！\"", client.Html);
                Assert.Equal("True", client.Get("AutoCompleteAsyn.aspx?type=undoimport&words=" + id));
                client.Get("SystemSetting/ImportItem.aspx");
                string row = Regex.Match(client.Html, "<tr>\\s*<td>U" + tag + ".xls</td>.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("已撤消", row);
                Assert.DoesNotContain("undo(", row);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST WHERE CUST_KEY = N'" + cust + "'")));
                // A number that names no batch is not undone.
                Assert.Equal("False", client.Get("AutoCompleteAsyn.aspx?type=undoimport&words=0"));
            }
        }
    }
}
