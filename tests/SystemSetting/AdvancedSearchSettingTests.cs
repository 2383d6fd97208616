using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>AdvancedSearchSetting: whether advanced searches open expanded (SYS_INFO 23). Like CustSearchSettings, DecimalNumSet and
    /// RecordingSettings it opens read-only; Update unlocks it and Save writes the row.</summary>
    [Collection("site")]
    public class AdvancedSearchSettingTests
    {
        private readonly SiteFixture site;

        public AdvancedSearchSettingTests(SiteFixture site)
        {
            this.site = site;
        }

        internal static string Value(int id)
        {
            return System.Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = " + id));
        }

        /// <summary>Opens a settings page, presses Update, then Save with the given fields.</summary>
        internal static string Save(WebFormsClient client, string page, Dictionary<string, string> fields)
        {
            client.Get("SystemSetting/" + page);
            client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
            fields["btnSave"] = "保存";
            return client.Post(fields);
        }

        [Fact]
        public void TheChosenOptionIsSavedAndApplies()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("保存成功！", Save(client, "AdvancedSearchSetting.aspx", new Dictionary<string, string> { { "rblEnd1", "1" } }));
                Assert.Equal("1", Value(23));
                Assert.Contains("value=\"1\" checked=\"checked\"", client.Get("SystemSetting/AdvancedSearchSetting.aspx"));
                Assert.Contains("var CRMSettings=1;", client.Html);   // the settings cache was dropped
                Save(client, "AdvancedSearchSetting.aspx", new Dictionary<string, string> { { "rblEnd1", "2" } });
                Assert.Equal("2", Value(23));
            }
        }
    }
}
