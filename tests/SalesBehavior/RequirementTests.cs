/*
 * Follows customer requirements through their pages with one logged-in client. Two requirements
 * are entered for one customer. The first creates a new opportunity typed into the form, and the
 * second then picks that opportunity from the offered list. The second is closed, and the test
 * checks that a result date alone is refused first. Both are found through a saved query on the
 * requirement list, where the closed one cannot be selected and the open one is deleted. Last, the
 * customer's own sub list is checked. Key links titles to the SCQ_KEY values checked in the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>Customer requirements (RequirementInfo: new on a new opportunity and on that one, edit, closed with its result;
    /// CustomerRequirementList through a saved query of module 30050; CustomerRequirementList_sub on a customer's page), over HTTP.</summary>
    [Collection("site")]
    public class RequirementTests
    {
        /// <summary>
        /// Requirement form, reached with op=new or op=edit and a scqKey.
        /// </summary>
        private const string Info = "SalesBehavior/RequirementInfo.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RequirementTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns the SCQ_KEY of the requirement with this title. Convert.ToString of a null
        /// scalar gives an empty string, and the deletion check relies on that empty result once
        /// the row is gone.
        /// </summary>
        private static string Key(string title)
        {
            return Convert.ToString(db.ExecuteScalar("SELECT SCQ_KEY FROM SALES_CUST_QUESTION WHERE SCQ_QUEST_TITLE = N'" + title + "'"));
        }

        [Fact]
        public void Requirements_EnteredEditedClosedListedAndDeleted()
        {
            // A prefix plus eight hex digits serves as the customer name and as the stem of every
            // title.
            string name = "需" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                // The first on a new opportunity typed in, the second on that one, now offered.
                client.Get(Info + "?op=new&scqKey=&custkey=" + cust);
                // A new form opened with custkey must already carry that customer's name.
                Assert.Contains("value=\"" + name + "\"", client.Html);
                // Typing txtOppor makes a new opportunity, named with the stem plus 机会, alongside
                // the first requirement, at urgency level 2.
                client.Post(new Dictionary<string, string> { { "txtOppor", name + "机会" }, { "txtSubject", name + "甲" }, { "drpUrgencyLevel", "2" }, { "btnSave", "保存" } });
                // The page replies with a CloseWindow() script only after a save goes through.
                Assert.Contains("CloseWindow()", client.Html);
                client.Get(Info + "?op=new&scqKey=&custkey=" + cust);
                // The opportunity just made is now offered as an option for the customer.
                Assert.Contains(">" + name + "机会</option>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtSubject", name + "乙" }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", client.Html);
                string first = Key(name + "甲"), second = Key(name + "乙");
                // Equal SCQ_SRF_KEY values show that both requirements hang on the same
                // opportunity.
                Assert.Equal(db.ExecuteScalar("SELECT SCQ_SRF_KEY FROM SALES_CUST_QUESTION WHERE SCQ_KEY = N'" + first + "'"),
                    db.ExecuteScalar("SELECT SCQ_SRF_KEY FROM SALES_CUST_QUESTION WHERE SCQ_KEY = N'" + second + "'"));

                // A result date without the result is refused; with it the requirement is closed.
                client.Get(Info + "?op=edit&scqKey=" + second);
                client.Post(new Dictionary<string, string> { { "txtResultDT", DateTime.Today.ToString("yyyy-MM-dd") }, { "btnSave", "保存" } });
                // ISNULL reads a status never set as 0, so the refused save leaves the requirement
                // open.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT ISNULL(SCQ_QUEST_STATUS_CD, 0) FROM SALES_CUST_QUESTION WHERE SCQ_KEY = N'" + second + "'")));
                client.Post(new Dictionary<string, string> { { "txtResultDT", DateTime.Today.ToString("yyyy-MM-dd") }, { "txtResult", "已报价" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                // Status 1 is the closed state written once a result is given.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT SCQ_QUEST_STATUS_CD FROM SALES_CUST_QUESTION WHERE SCQ_KEY = N'" + second + "'")));

                // Saves a query for module 30050 named with the stem. Its first condition's value
                // is the stem, with that condition shown.
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30050");
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                // The saved query's id is the numeric option value whose text is the stem.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
                client.Get("SalesBehavior/CustomerRequirementList.aspx");
                // Naming drpAllSearch in __EVENTTARGET fires the dropdown's postback, so the list
                // reloads filtered by that query.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The first's row shows title, customer link, the label for urgency 2, an empty
                // cell, creator admin and the open status.
                Assert.Matches(">" + name + "甲</a></td><td><a[^>]*>" + name + "</a></td><td>紧急</td><td>&nbsp;</td><td>admin</td><td>未解决</td>", client.Html);
                Assert.Contains(">" + name + "乙</a></td><td>", client.Html);
                // The closed one cannot be chosen for deletion; the open one is deleted.
                Assert.Matches("(?s)disabled=\"disabled\"(?:(?!</tr>).)*>" + name + "乙<", client.Html);
                // The same row-bound checkbox search as for deletion elsewhere; this list names
                // its box chbSelect.
                string box = Regex.Match(client.Html, "name=\"([^\"]*chbSelect)\"(?:(?!</tr>).)*>" + name + "甲<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(">" + name + "甲</a>", client.Html);
                Assert.Equal(string.Empty, Key(name + "甲"));

                // The closed requirement still shows on the customer's own list after the other is
                // deleted.
                client.Get("SalesBehavior/CustomerRequirementList_sub.aspx?custkey=" + cust);
                Assert.Contains(">" + name + "乙</a>", client.Html);
            }
        }
    }
}
