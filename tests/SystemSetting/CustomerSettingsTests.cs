/*
 * Saves each customer setting page with AdvancedSearchSettingTests.Save and reads the stored value
 * back by its SYS_INFO number with AdvancedSearchSettingTests.Value, then fetches the page to see
 * the value shown. A value the validators refuse and a Cancel after Update must both leave the
 * stored row as it was. The tests run on the shared site and leave the saved settings changed,
 * except the discount type, which is put back to 0.
 */
using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>The customer settings: the follow-up cycle (SYS_INFO 14), the most customers of a salesman (15),
    /// whether a customer's status may change (26) and the discount type (13, DISCOUNT_TYPE_CD). Each page opens
    /// read-only; Update unlocks it, Save writes the row, Cancel puts back what is stored.</summary>
    [Collection("site")]
    public class CustomerSettingsTests
    {
        private readonly SiteFixture site;

        public CustomerSettingsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void EachSettingIsSavedAndShownAgain()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // 45 days is stored as the text 45 under 14 and shown again as the field's value
                // on a fresh GET.
                Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "CustFollowUpCycle.aspx", new Dictionary<string, string> { { "txtFollowUpDay", "45" } }));
                Assert.Equal("45", AdvancedSearchSettingTests.Value(14));
                Assert.Contains("value=\"45\"", client.Get("SystemSetting/CustFollowUpCycle.aspx"));

                Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "CustSalesMaxCount.aspx", new Dictionary<string, string> { { "txtSalesMaxCust", "200" } }));
                Assert.Equal("200", AdvancedSearchSettingTests.Value(15));

                Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "CustStatusSet.aspx", new Dictionary<string, string> { { "chkAllowChangeStatus", "on" } }));
                // A ticked checkbox is stored as True.
                Assert.Equal("True", AdvancedSearchSettingTests.Value(26));
                Assert.Contains("checked=\"checked\"", client.Get("SystemSetting/CustStatusSet.aspx"));

                Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "DiscountInfo.aspx", new Dictionary<string, string> { { "rblDiscountType", "1" } }));
                Assert.Equal("1", AdvancedSearchSettingTests.Value(13));
                Assert.Contains("value=\"1\" checked=\"checked\"", client.Get("SystemSetting/DiscountInfo.aspx"));
                // The discount type is put back to 0 after the check.
                AdvancedSearchSettingTests.Save(client, "DiscountInfo.aspx", new Dictionary<string, string> { { "rblDiscountType", "0" } });
                Assert.Equal("0", AdvancedSearchSettingTests.Value(13));
            }
        }

        [Fact]
        public void ANonNumberIsRefusedByTheValidators()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The stored value is read first, so the refusal can be shown to leave it
                // unchanged.
                string before = AdvancedSearchSettingTests.Value(14);
                // abc fails the page's number check, so there is no success message and nothing is
                // written.
                Assert.DoesNotContain("保存成功！", AdvancedSearchSettingTests.Save(client, "CustFollowUpCycle.aspx", new Dictionary<string, string> { { "txtFollowUpDay", "abc" } }));
                Assert.Equal(before, AdvancedSearchSettingTests.Value(14));
                // A letter for the mail port is refused the same way; the OK status shows the page
                // answered normally instead of failing.
                Assert.DoesNotContain("保存成功！", AdvancedSearchSettingTests.Save(client, "EmailServerInfo.aspx", new Dictionary<string, string> { { "txtPort", "x" } }));
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
            }
        }

        [Fact]
        public void CancelPutsBackTheStoredValue()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string before = AdvancedSearchSettingTests.Value(15);
                client.Get("SystemSetting/CustSalesMaxCount.aspx");
                // Update unlocks the field; Cancel then drops the typed 999.
                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                string html = client.Post(new Dictionary<string, string> { { "txtSalesMaxCust", "999" }, { "btnCancel", "取消" } });
                // The page shows the stored value again, with the field disabled once more.
                Assert.Contains("value=\"" + before + "\"", html);
                Assert.Contains("disabled=\"disabled\"", html);
                Assert.Equal(before, AdvancedSearchSettingTests.Value(15));
            }
        }
    }
}
