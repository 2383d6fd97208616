/*
 * Changes the order-effect flag on AuditProcessInfo.aspx and checks SYSSLB row 9 after each step.
 * The page must first be put into edit mode with btnUpate before a save or cancel is accepted.
 * Save stores the value. Cancel throws the chosen value away and shows the stored one again. The
 * value read at the start is saved back at the end.
 */
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>AuditProcessInfo: when an order takes effect (SYSSLB 9, CDE_ORDER_EFF_FLAG); Cancel puts the
    /// stored choice back.</summary>
    [Collection("site")]
    public class AuditProcessInfoTests
    {
        private readonly SiteFixture site;

        public AuditProcessInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Value()
        {
            // Reads the stored flag as a string. The same string is posted back as a drop-down
            // value at the end.
            return SqlHelper.GetInstance().ExecuteScalar("SELECT SY_VALUE FROM SYSSLB WHERE SY_NO = 9").ToString();
        }

        [Fact]
        public void TheOrderEffectFlagIsSavedAndCancelKeepsIt()
        {
            string before = Value();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/AuditProcessInfo.aspx");
                client.Post(new Dictionary<string, string> { { "btnUpate", "修改" } });
                Assert.Contains("保存成功！", client.Post(new Dictionary<string, string> { { "ddlOrderEffFlag", "0" }, { "btnSave", "保存" } }));
                Assert.Equal("0", Value());
                Assert.Contains("<option selected=\"selected\" value=\"0\">", client.Get("SystemSetting/AuditProcessInfo.aspx"));

                client.Post(new Dictionary<string, string> { { "btnUpate", "修改" } });
                // 2 is chosen but cancelled, so the page shows 0 again and the stored value stays
                // 0.
                string html = client.Post(new Dictionary<string, string> { { "ddlOrderEffFlag", "2" }, { "btnCancel", "取消" } });
                Assert.Contains("<option selected=\"selected\" value=\"0\">", html);
                Assert.Equal("0", Value());

                client.Post(new Dictionary<string, string> { { "btnUpate", "修改" } });
                client.Post(new Dictionary<string, string> { { "ddlOrderEffFlag", before }, { "btnSave", "保存" } });
                Assert.Equal(before, Value());
            }
        }
    }
}
