/*
 * Saves the decimal places through the shared Save helper and checks SYS_INFO 28, the field's
 * shown value and the script variable the page writes for amounts. A blank field must leave the
 * stored pair as it was, and the test ends by storing two places for both.
 */
using System.Collections.Generic;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>DecimalNumSet: the decimal places of amounts and quantities, "amount,quantity" in SYS_INFO 28.</summary>
    [Collection("site")]
    public class DecimalNumSetTests
    {
        private readonly SiteFixture site;

        public DecimalNumSetTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void BothPlacesAreSavedAndABlankOneSavesNothing()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("保存成功！", AdvancedSearchSettingTests.Save(client, "DecimalNumSet.aspx", new Dictionary<string, string> { { "txtDecimalNumForCurrency", "3" }, { "txtDecimalNumForQty", "1" } }));
                // Amount 3 and quantity 1 are stored as 3,1, amount first.
                Assert.Equal("3,1", AdvancedSearchSettingTests.Value(28));
                Assert.Contains("value=\"3\" name=\"txtDecimalNumForCurrency\"", client.Get("SystemSetting/DecimalNumSet.aspx"));
                // The saved amount places also reach the page's script as DeicmalNumForCurrency.
                Assert.Contains("var DeicmalNumForCurrency=3;", client.Html);

                // A blank field saves nothing and leaves the page in edit mode.
                string html = AdvancedSearchSettingTests.Save(client, "DecimalNumSet.aspx", new Dictionary<string, string> { { "txtDecimalNumForCurrency", "2" }, { "txtDecimalNumForQty", "" } });
                Assert.DoesNotContain("保存成功！", html);
                Assert.Contains("id=\"btnCancel\"", html);
                // SYS_INFO 28 still holds 3,1, so the blank quantity stopped the whole save,
                // amount included.
                Assert.Equal("3,1", AdvancedSearchSettingTests.Value(28));

                // Ends with two places for both, stored as 2,2.
                AdvancedSearchSettingTests.Save(client, "DecimalNumSet.aspx", new Dictionary<string, string> { { "txtDecimalNumForCurrency", "2" }, { "txtDecimalNumForQty", "2" } });
                Assert.Equal("2,2", AdvancedSearchSettingTests.Value(28));
            }
        }
    }
}
