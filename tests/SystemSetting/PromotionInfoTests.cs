/*
 * Clears PROMOTION_SET, saves the two end-when-due choices through PromotionInfo, then changes
 * them and cancels. The table is emptied before the test and again in the finally block, so the
 * test starts with no row and leaves none even when an assertion fails. As on the other settings
 * pages, btnUpdate must be posted before the radio lists accept a change.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>PromotionInfo: whether promotions and marketing activities end by themselves when due (PROMOTION_SET, read by MarketAnalysis/PromotionList and MarketingList).</summary>
    [Collection("site")]
    public class PromotionInfoTests
    {
        private readonly SiteFixture site;

        public PromotionInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SettingIsSavedAndCancelled()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM PROMOTION_SET");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // No row yet: both read as 0 (否).
                    client.Get("SystemSetting/PromotionInfo.aspx");
                    Assert.Contains("id=\"rblEnd1_0\" type=\"radio\" name=\"rblEnd1\" disabled=\"disabled\" value=\"0\" checked=\"checked\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    // rblEnd1 is stored in column PROMOTION_SET and rblEnd2 in MARKETING_SET, as
                    // the checks after the save and after the cancel show.
                    client.Post(new Dictionary<string, string> { { "rblEnd1", "1" }, { "rblEnd2", "0" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Equal(1, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT PROMOTION_SET FROM PROMOTION_SET")));

                    // Changed again but cancelled: the stored values come back and nothing is written.
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    // Cancel must restore the radio lists from the stored row. rblEnd1 comes back
                    // as 1, and the table still holds one row with MARKETING_SET 0.
                    client.Post(new Dictionary<string, string> { { "rblEnd1", "0" }, { "rblEnd2", "1" }, { "btnCancel", "" } });
                    Assert.Contains("id=\"rblEnd1_1\" type=\"radio\" name=\"rblEnd1\" disabled=\"disabled\" value=\"1\" checked=\"checked\"", client.Html);
                    Assert.Equal(1, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(1) FROM PROMOTION_SET")));
                    Assert.Equal(0, Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT MARKETING_SET FROM PROMOTION_SET")));
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM PROMOTION_SET");
            }
        }
    }
}
