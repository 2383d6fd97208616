/*
 * Enters two follow-up contacts for a fresh customer on Track_ContactInfo, then checks them on the
 * two list pages. The first contact types a new opportunity and the second is saved without one.
 * The contacts are found through an advanced search saved for module 30040, picked from
 * drpAllSearch on TrackAndContactList. The first contact is deleted there by its row checkbox, and
 * the survivor is then checked on the customer's own sub-list. All steps share one logged-in
 * WebFormsClient session, so each Post follows a Get or an earlier post of the same page.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>The follow-up contacts list (TrackAndContactList, through a saved query of module 30040; TrackAndContactList_sub,
    /// a customer's contacts as his page opens them): contacts entered on Track_ContactInfo listed, searched and deleted, over HTTP.</summary>
    [Collection("site")]
    public class TrackAndContactListTests
    {
        private readonly SiteFixture site;

        public TrackAndContactListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Cuts the gvTrackAndContactList table out of a page: the lazy .*? with Singleline stops
        /// at the first &lt;/table&gt; after the opening tag. It returns an empty string when no
        /// such table is on the page.
        /// </summary>
        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvTrackAndContactList\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Contacts_ListedByASavedQueryAndForTheirCustomer_OneDeleted()
        {
            // A prefix character plus the first 8 hex digits of a GUID makes a name unique to this
            // run, so every row the test makes can be found by it.
            string name = "触" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The returned customer key is what Track_ContactInfo and TrackAndContactList_sub
                // take as custkey.
                string cust = NewOrderTests.OwnedCustomer(client, name);
                // The first on a new opportunity, the second on that one, now open.
                foreach (string subject in new[] { "甲", "乙" })
                {
                    client.Get("SalesBehavior/Track_ContactInfo.aspx?op=new&custkey=" + cust);
                    Dictionary<string, string> form = new Dictionary<string, string> { { "txtVisitSubject", name + subject }, { "TxtVisitContent", "介绍" }, { "btnSave", "保存" } };
                    if (subject == "甲") form["txtOppor"] = name + "机会";
                    client.Post(form);
                    Assert.Contains("保存成功！", client.Html);
                }

                // txtSearchName names the saved query after the run's name. Condition 0 is
                // filtered on that same name and marked for display, so the query returns only
                // this run's rows.
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30040");
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                // Reads the saved query's numeric id from the option whose text is exactly the
                // run's name; it stays empty if no such option exists.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
                client.Get("SalesBehavior/TrackAndContactList.aspx");
                // Setting __EVENTTARGET to drpAllSearch makes the post act as the drop-down's own
                // postback, which applies the chosen query to the grid.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(">" + name + "甲</a>", grid);
                Assert.Contains(">" + name + "乙</a>", grid);
                // The run's name holds only a CJK character and hex digits, so it is safe inside
                // this pattern. The check needs a cell holding the name directly followed by a
                // cell with today's date.
                Assert.Matches("<td>" + name + "</td><td>" + DateTime.Today.ToString("yyyy-MM-dd") + "</td>", grid);

                // Takes the name attribute of the checkbox in the row whose link reads name甲. The
                // tempered (?:(?!</tr>).)* stops a match from crossing a row end, so a checkbox of
                // another row cannot pair with that text.
                string box = Regex.Match(grid, "name=\"([^\"]*ckbSelect)\"(?:(?!</tr>).)*>" + name + "甲<", RegexOptions.Singleline).Groups[1].Value;
                // Posting that checkbox as "on" together with btnDelete deletes just the one
                // selected contact.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(name + "甲<", Grid(client.Html));
                Assert.Contains(name + "乙<", Grid(client.Html));

                client.Get("SalesBehavior/TrackAndContactList_sub.aspx?custkey=" + cust);
                Assert.Contains(">" + name + "乙</a>", Grid(client.Html));
                // A search for the deleted contact's subject must leave the remaining 乙 contact
                // out of the sub-list grid.
                client.Post(new Dictionary<string, string> { { "txtOpportunities", name + "甲" }, { "btSearch", "查询" } });
                Assert.DoesNotContain(name + "乙<", Grid(client.Html));
            }
        }
    }
}
