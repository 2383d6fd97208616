using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>RecordingSettings: the folder of call recordings (SYS_INFO 21, created on save) and the
    /// interval (22).</summary>
    [Collection("site")]
    public class RecordingSettingsTests
    {
        private readonly SiteFixture site;

        public RecordingSettingsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AFolderWithADriveIsSavedAndCreatedAndOneWithoutIsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = AdvancedSearchSettingTests.Save(client, "RecordingSettings.aspx", new Dictionary<string, string> { { "txtPath", "recordings" }, { "txtInterval", "15" } });
                Assert.DoesNotContain("保存成功！", html);
                Assert.Contains("<span id=\"validPath\" style=\"color:Red;\">*</span>", html);   // shown only when invalid
                Assert.NotEqual("recordings", AdvancedSearchSettingTests.Value(21));

                html = AdvancedSearchSettingTests.Save(client, "RecordingSettings.aspx", new Dictionary<string, string> { { "txtPath", @"C:\tmp\crmsrec" }, { "txtInterval", "15" } });
                Assert.Contains("保存成功！", html);
                Assert.Equal(@"C:\tmp\crmsrec", AdvancedSearchSettingTests.Value(21));
                Assert.Equal("15", AdvancedSearchSettingTests.Value(22));
                // Created before saving: on Linux the whole path is one folder name in the site's working folder.
                string made = System.Array.Find(System.IO.Directory.GetDirectories(System.IO.Path.Combine(SiteFixture.Root, "web")), d => d.EndsWith(@"C:\tmp\crmsrec"));
                Assert.NotNull(made);
                System.Diagnostics.Process.Start("rmdir", "\"" + made + "\"").WaitForExit();   // rmdir: Mono here reads a backslash as a separator
                Assert.Contains("value=\"15\" name=\"txtInterval\"", client.Get("SystemSetting/RecordingSettings.aspx"));
            }
        }
    }
}
