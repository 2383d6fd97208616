/*
 * Saves two settings pages without changes so each writes a business-log row, then reads LogList
 * and filters it by function and by operator. Each settings page takes the edit postback before
 * the save, the same two-step order the other settings tests use. The log is shared by every test
 * in the site collection, so the assertions look for rows by their content rather than by count.
 */
using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>LogList: the business log (BUSINESS_LOG rows of a class other than 0) that settings screens write, searched by function and employee.</summary>
    [Collection("site")]
    public class LogListTests
    {
        private readonly SiteFixture site;

        public LogListTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SavedSettingsAreLoggedAndSearched()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/PagesizeSet.aspx");
                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
                client.Get("SystemSetting/RepeatedRecordSetting.aspx");
                // Posted with empty button values: the test expects the page to react to the
                // button's name alone.
                client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                client.Post(new Dictionary<string, string> { { "btnSave", "" } });

                client.Get("SystemSetting/LogList.aspx");
                Assert.Contains("<td>每页显示笔数</td><td>&nbsp;</td><td>修改</td><td>admin</td>", client.Html);
                Assert.Contains("<td>重复资料设置</td>", client.Html);
                Assert.Contains("linkPath=SystemSetting/DeleteLog.aspx&amp;op=1", client.Html);

                // With ddlFunction 69 the test expects the repeated-record row to stay and the
                // page-size row logged above to drop out.
                client.Post(new Dictionary<string, string> { { "ddlFunction", "69" }, { "ddlOperType", "" }, { "btSearch", "" } });
                Assert.Contains("<td>重复资料设置</td>", client.Html);
                Assert.DoesNotContain("<td>每页显示笔数</td>", client.Html);
                // An operator name that matches no employee must leave no row by admin in the
                // list.
                client.Post(new Dictionary<string, string> { { "ddlFunction", "" }, { "ddlOperType", "" }, { "txtOperEmp", "nobody" }, { "btSearch", "" } });
                Assert.DoesNotContain("<td>admin</td>", client.Html);
            }
        }
    }
}
