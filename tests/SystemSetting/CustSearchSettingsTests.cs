/*
 * Checks the customer search settings page. Keywords are added, refused when an edit duplicates
 * one, renamed, used to rebuild the customers' name keys, and deleted. The three least lengths are
 * saved into SYS_INFO 29 through the Save and Value helpers of AdvancedSearchSettingTests. The
 * keyword test empties CUST_NAME_ILG_ANALYSIS first, so the grid rows and the final count hold
 * only its own keywords.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>CustSearchSettings: the least lengths of the same-customer check (SYS_INFO 29) and the keywords
    /// left out of customer names (CUST_NAME_ILG_ANALYSIS), which Reset takes out of every customer's name key.</summary>
    [Collection("site")]
    public class CustSearchSettingsTests
    {
        private const string Page = "SystemSetting/CustSearchSettings.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustSearchSettingsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Keywords_AreAddedEditedDeletedAndResetTheNameKeys()
        {
            // Starting from an empty table makes ctl02 and ctl03 the rows of Ltd and Trade, and
            // makes the last count exact.
            db.ExecuteNonquery("DELETE FROM CUST_NAME_ILG_ANALYSIS");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // A customer whose name holds both later keywords, so Reset can be seen to strip
                // them.
                string key = CustomerResource.CreateCustomerTests.NewCustomer(client, "Acme Trading Ltd", "");
                client.Get(Page);
                client.Post(new Dictionary<string, string> { { "txtName", "Ltd" }, { "btnNew", "新建" } });
                string html = client.Post(new Dictionary<string, string> { { "txtName", "Trade" }, { "btnNew", "新建" } });
                Assert.Contains("<td>Ltd</td>", html);
                Assert.Contains("<td>Trade</td>", html);

                // Editing the second to the first's keyword is refused with the code's message.
                client.Post(new Dictionary<string, string> { { "gvActivity$ctl03$ibtnEdit.x", "1" }, { "gvActivity$ctl03$ibtnEdit.y", "1" } });
                html = client.Post(new Dictionary<string, string> { { "gvActivity$ctl03$txtEditName", "Ltd" }, { "__EVENTTARGET", "gvActivity$ctl03$lbtnSave" } });
                Assert.Contains("alert('关键字已存在！')", html);
                html = client.Post(new Dictionary<string, string> { { "gvActivity$ctl03$txtEditName", "Trading" }, { "__EVENTTARGET", "gvActivity$ctl03$lbtnSave" } });
                Assert.Contains("<td>Trading</td>", html);

                // Reset rebuilds every customer's name key from the keywords now stored, Ltd and
                // Trading.
                html = client.Post(new Dictionary<string, string> { { "btnReset", "重置关键字" } });
                Assert.Contains("重置关键字成功！", html);
                // With Trading and Ltd taken out of Acme Trading Ltd, the key is acme, lower case
                // and without spaces.
                Assert.Equal("acme", db.ExecuteScalar("SELECT CUS_NAME_KEY FROM CUST WHERE CUST_KEY = '" + key + "'"));

                html = client.Post(new Dictionary<string, string> { { "gvActivity$ctl02$chkSelect", "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain("<td>Ltd</td>", html);
                Assert.Contains("<td>Trading</td>", html);
                // Only Trading is left in the table.
                Assert.Equal(1, System.Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM CUST_NAME_ILG_ANALYSIS")));
            }
        }

        [Fact]
        public void Lengths_AreSavedAsNamePhoneContact()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The three lengths are stored in the one SYS_INFO 29 value, joined by commas in
                // the order name, phone, contact.
                string html = AdvancedSearchSettingTests.Save(client, "CustSearchSettings.aspx",
                    new Dictionary<string, string> { { "txtCustNameLength", "4" }, { "txtPhoneLength", "7" }, { "txtContactLength", "2" } });
                Assert.Contains("保存成功！", html);
                Assert.Equal("4,7,2", AdvancedSearchSettingTests.Value(29));
                // Fetched again, the page shows the stored phone length in its field.
                Assert.Contains("value=\"7\" name=\"txtPhoneLength\"", client.Get(Page));
            }
        }
    }
}
