/*
 * Covers the older marketing search: campaigns inserted straight through MarketingBA, then found,
 * paged and deleted through the page. Campaigns gives every test its own key prefix and clears
 * that prefix first, so reruns start from the same rows. Search always reloads the page before
 * posting, so each search starts from a fresh form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.MarketAnalysis.Marketing;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketAnalysis
{
    /// <summary>The older marketing search (class SharchMarketing, at SearchMarketing.aspx, the URL MarketFlow opens): search, page and delete campaigns.
    /// The campaigns (of the older generation's states) go in through MarketingBA.InsertMarketData.</summary>
    [Collection("site")]
    public class SharchMarketingTests
    {
        /// <summary>
        /// The page this class drives for every search.
        /// </summary>
        private const string Url = "MarketAnalysis/Marketing/SearchMarketing.aspx";
        private readonly SiteFixture site;

        public SharchMarketingTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Inserts count campaigns keyed prefix + "01"… with the given status; every other listed
        /// column is posted as "".
        /// </summary>
        private static void Campaigns(string prefix, int count, int status)
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM MARKETING WHERE MKT_KEY LIKE N'" + prefix + "%'");
            string[] cols = { "MKT_TYPE_CD", "MKT_TARGET", "MKT_GOAL", "MKT_DESC", "MKT_END_DATE", "MKT_EXPECTED_CHARGE", "MKT_REAL_CHARGE",
                "MKT_EXPECTED_OPPORTUNITIES", "MKT_REAL_OPPORTUNITIES", "MKT_CHARGE_DEPT", "MKT_CREATE_DT", "MKT_LST_MAINT_BY", "MKT_LST_MAINT_DT", "MKT_AUDI_EMP_NO" };
            for (int i = 1; i <= count; i++)
            {
                Hashtable ht = new Hashtable();
                foreach (string c in cols) ht[c] = "";
                ht["MKT_KEY"] = prefix + i.ToString("00");
                ht["MKT_NAME"] = prefix + " campaign " + i;
                ht["MKT_STATUS_CD"] = status.ToString();
                // Math.Min keeps the day a single digit, so campaign 11 gets day 9 like campaign 9
                // and the string stays a valid date.
                ht["MKT_BEGIN_DATE"] = "2026-03-0" + Math.Min(i, 9);
                ht["MKT_CHARGE_EMP_NO"] = "1";
                ht["MKT_CREATE_BY"] = "1";
                // The insert reports success or failure, and a failed one stops the test here.
                Assert.True(new MarketingBA().InsertMarketData(ht, "1", prefix + i.ToString("00")));
            }
        }

        private static string Search(WebFormsClient client, string name)
        {
            client.Get(Url);
            // Returns the results page's HTML for a name search.
            return client.Post(new Dictionary<string, string> { { "txtMarketName", name }, { "btnSearch", "查询" } });
        }

        [Fact]
        public void Search_ListsTheCampaignsAndDeletesTheCheckedUnsentOne()
        {
            // Two unsent campaigns (status 0) and one sent one (status 1), all matching the search
            // "SMD".
            Campaigns("SMDA", 2, 0);
            Campaigns("SMDB", 1, 1);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = Search(client, "SMD");
                Assert.Contains("SMDA campaign 1", html);
                Assert.Contains("SMDA campaign 2", html);
                Assert.Contains("SMDB campaign 1", html);
                Assert.Contains("<td>生效</td>", html);   // the status's description
                // a sent campaign (status 1) can't be checked for deleting
                Assert.Matches("<input[^>]*name=\"gvMarketing\\$ctl04\\$chkSingleSelect\"[^>]*disabled", html.Replace("'", "\""));

                // The first data row (ctl02) is SMDA01, as the delete message confirms; SMDA02
                // stays listed.
                html = client.Post(new Dictionary<string, string> { { "gvMarketing$ctl02$chkSingleSelect", "on" }, { "btnDeleteMarketing", "删除" } });
                Assert.Contains("市场推广编号(SMDA01)删除成功！", html);
                Assert.DoesNotContain("SMDA campaign 1", html);
                Assert.Contains("SMDA campaign 2", html);
            }
        }

        [Fact]
        public void Search_PagesByTen()
        {
            Campaigns("SMKP", 11, 0);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = Search(client, "SMKP");
                // Eleven rows at ten a page give two pages.
                Assert.Contains("共11条记录/共2页", html);
                // Each listed row shows its name once, so ten matches mean a full first page.
                Assert.Equal(10, Regex.Matches(html, "SMKP campaign").Count);
                // A pager postback with argument 2 shows the remaining row, campaign 11.
                html = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "pagerMarketing" }, { "__EVENTARGUMENT", "2" } });
                Assert.Equal(1, Regex.Matches(html, "SMKP campaign").Count);
                Assert.Contains("SMKP campaign 11", html);
            }
        }
    }
}
