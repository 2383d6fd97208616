/*
 * Saves a page size through the settings page and checks SYS_INFO row 10, then posts a size above
 * the maximum and looks for the validator's message. The stored value is read first and written
 * back at the end, so the shared site keeps its page size.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The page size (SystemSetting/PagesizeSet, SYS_INFO 10) changed and saved; a size over MaxPageSize shows the validator's message.
    /// </summary>
    [Collection("site")]
    public class PagesizeSetTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public PagesizeSetTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ThePageSizeIsSavedAndASizeOverTheMaximumIsShown()
        {
            string before = Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 10"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/PagesizeSet.aspx");
                // The page states a maximum of 100; 25 lies inside that range and 500 is over it.
                Assert.Contains("每页显示笔数最大为100", client.Html);
                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                client.Post(new Dictionary<string, string> { { "TextPageSize", "25" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal("25", Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 10")));

                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                client.Post(new Dictionary<string, string> { { "TextPageSize", "500" }, { "btnSave", "保存" } });
                // With 500, the validator span is shown in red and carries the message as its
                // image alt text. This branch makes no database check.
                Assert.Matches("<span id=\"valpagesize\"[^>]*style=\"color:Red;\"><img [^>]*alt=\"每页显示笔数不能超过100！\"", client.Html);
            }
            db.ExecuteNonquery("UPDATE SYS_INFO SET SYS_VALUE = N'" + before + "' WHERE SYS_ID = 10");
        }
    }
}
