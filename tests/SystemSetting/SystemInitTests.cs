/*
 * Tests the initialisation page and its execute password against SYS_INFO 20 and the MEMO table,
 * posting forms through a logged-in WebFormsClient. Each test first writes a fixed value into
 * SYS_INFO 20 so its posts start from a known execute password; the first test restores the stored
 * value in finally, the second does not. A memo is entered through MemoInfo beforehand, so whether
 * MEMO was cleared can be seen from its row count.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// SystemInit and its execute password (SystemInitPasswordRework, SYS_INFO 20): the password is changed only
    /// with the right old one; an initialisation with a wrong password gives the code's message and clears nothing.
    /// The whole initialisation runs App_Data/Initialize_DB.sql (written by start.sh from db/): business rows go, the
    /// seed comes back and admin/admin logs in as on a new install.
    /// </summary>
    [Collection("site")]
    public class SystemInitTests
    {
        private readonly SiteFixture site;

        public SystemInitTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Message(string html)
        {
            // Returns the lblMsg text, or an empty string when the span is absent.
            return Regex.Match(html, "id=\"lblMsg\">([^<]*)<").Groups[1].Value;
        }

        /// <summary>A memo entered on MemoInfo, which the initialisation is to clear.</summary>
        private static void Memo(WebFormsClient client)
        {
            // op=1 opens the page for a new memo; on a successful save the page answers with
            // CloseWindow(), which the assertion takes as the sign that the memo was saved.
            client.Get("Studio/MemoInfo.aspx?op=1");
            client.Post(new Dictionary<string, string> { { "txtTitle", "init" }, { "txtMemoTime", "2030-01-05 10:00" }, { "txtContent", "c" }, { "btnSave", "x" } });
            Assert.Contains("CloseWindow()", client.Html);
        }

        [Fact]
        public void TheExecutePasswordIsChangedAndAWrongOneStopsTheInitialisation()
        {
            SqlHelper db = SqlHelper.GetInstance();
            string stored = Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 20"));
            // Puts a fixed execute password in place so the posts below start from a known state.
            db.ExecuteNonquery("UPDATE SYS_INFO SET SYS_VALUE = N'D41D8CD98F00B204E9800998ECF8427E' WHERE SYS_ID = 20");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    Memo(client);
                    // Memo count after the entry; the refused initialisation must leave it
                    // unchanged.
                    int memos = Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM MEMO"));
                    client.Get("SystemSetting/SystemInit.aspx");
                    Assert.Contains("SystemInitPasswordRework.aspx", client.Html);
                    client.Get("SystemSetting/SystemInitPasswordRework.aspx");
                    // A wrong old password is refused with its message; the next post, with an
                    // empty old password, is accepted and sets init1.
                    client.Post(new Dictionary<string, string> { { "txtOldPassword", "x" }, { "txtNewPassword", "init1" }, { "txtConfirmNewPassword", "init1" }, { "btnSave", "保存" } });
                    Assert.Equal("旧密码错误！", Message(client.Html));
                    client.Post(new Dictionary<string, string> { { "txtOldPassword", "" }, { "txtNewPassword", "init1" }, { "txtConfirmNewPassword", "init1" }, { "btnSave", "保存" } });
                    Assert.Equal("密码修改成功！", Message(client.Html));

                    client.Get("SystemSetting/SystemInit.aspx");
                    // 初始化 shows hfSRmsg and stops while no module is ticked, else asks hfConfirmMsg.
                    Assert.Contains("onclick=\"if (!ShowConfirm(&#39;form1&#39;, document.getElementById(&#39;hfConfirmMsg&#39;).value, document.getElementById(&#39;hfSRmsg&#39;).value)) return false;", client.Html);
                    Assert.Contains("src=\"../js/PageFunctions.js\"", client.Html);
                    // An empty execute password trips rfvPsd, so the initialisation does not run.
                    client.Post(new Dictionary<string, string> { { "txtPassword", "" }, { "Office", "on" }, { "btnInit", "初始化" } });
                    Assert.Contains("<span id=\"rfvPsd\" style=\"color:Red;\">*</span>", client.Html);
                    // A wrong password gives the alert, and the MEMO count shows nothing was
                    // cleared.
                    client.Post(new Dictionary<string, string> { { "txtPassword", "bad" }, { "Office", "on" }, { "btnInit", "初始化" } });
                    Assert.Contains("alert('执行密码错误！')", client.Html);
                    Assert.Equal(memos, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM MEMO")));
                }
            }
            finally
            {
                // Restores the execute password read at the start of the test.
                db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = @p0 WHERE SYS_ID = 20", SqlHelperExtensions.Param("@p0", stored));
            }
        }

        [Fact]
        public void TheWholeInitialisationLeavesANewInstall()
        {
            SqlHelper db = SqlHelper.GetInstance();
            // Sets SYS_INFO 20 to the same fixed value as the other test before initialising.
            db.ExecuteNonquery("UPDATE SYS_INFO SET SYS_VALUE = N'D41D8CD98F00B204E9800998ECF8427E' WHERE SYS_ID = 20");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Memo(client);
                client.Get("SystemSetting/SystemInit.aspx");
                // Only the SystemSetting module box is ticked.
                client.Post(new Dictionary<string, string> { { "txtPassword", "" }, { "SystemSetting", "on" }, { "btnInit", "初始化" } });
                Assert.Contains("alert('初始化成功！')", client.Html);
            }
            // Checked after the client is disposed: the initialisation has emptied MEMO.
            Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM MEMO")));
            // The empty using block only logs in and out again on a fresh client after the
            // initialisation.
            using (WebFormsClient.LoggedIn(site.BaseUrl)) { }
        }
    }
}
