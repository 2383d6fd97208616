/*
 * Drives the minimum-price setting page over HTTP as a logged-in user and checks which ticks reach
 * SYS_INFO row 27 and which come back on reload. The page has to receive the edit postback
 * (btnUpdate) before the boxes can be changed and saved. The stored value is read first and
 * written back at the end, so other tests in the shared site collection see the setting as it was.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// Which of orders, quotations and contracts may not go below the minimum price (SystemSetting/LessMiniPriceSetting, SYS_INFO 27).
    /// </summary>
    [Collection("site")]
    public class LessMiniPriceSettingTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public LessMiniPriceSettingTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TheTickedDocumentsAreSavedInOrderQuotationContractOrder()
        {
            // Kept so the closing UPDATE can put the setting back once the checks are done.
            string before = Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 27"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/LessMiniPriceSetting.aspx");
                // Before the edit postback the boxes render disabled.
                Assert.Contains("id=\"cbOrder\" type=\"checkbox\" name=\"cbOrder\" disabled=\"disabled\"", client.Html);
                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                // Only posted boxes count as ticked. Order and contract are sent and quotation is
                // left out, so the stored value reads 1,0,1 in order, quotation, contract order.
                client.Post(new Dictionary<string, string> { { "cbOrder", "on" }, { "cbContract", "on" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal("1,0,1", Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = 27")));

                client.Get("SystemSetting/LessMiniPriceSetting.aspx");
                Assert.Matches("<input id=\"cbContract\"[^>]*checked=\"checked\"", client.Html);
                Assert.DoesNotMatch("<input id=\"cbQuotation\"[^>]*checked=\"checked\"", client.Html);
            }
            db.ExecuteNonquery("UPDATE SYS_INFO SET SYS_VALUE = N'" + before + "' WHERE SYS_ID = 27");
        }
    }
}
