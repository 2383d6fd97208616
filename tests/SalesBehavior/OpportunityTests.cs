/*
 * Exercises the opportunity form and list end to end over HTTP and checks each step against
 * SALES_REFERRL. NewOpportunity is the form helper shared with other test classes. It returns the
 * key the saved page leaves in hfSrKey, which is empty when the save is refused. The main test
 * chains creation, view, edit, a saved custom query feeding the list, and deletion. Two more tests
 * check that a subject is required and that an edit changing the stage is refused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// Opportunities (OpportunityInfo: new, view, edit; OpportunityList: listed by a saved custom query of
    /// the opportunity module, deleted), over HTTP.
    /// </summary>
    [Collection("site")]
    public class OpportunityTests
    {
        /// <summary>
        /// One helper instance serves every test for direct reads of the table.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Info = "SalesBehavior/OpportunityInfo.aspx";
        private readonly SiteFixture site;

        public OpportunityTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Value(string html, string name)
        {
            // Finds the first input tag with that name attribute, whatever the order of its
            // attributes, then takes its value. With no match, both regexes yield an empty group,
            // so the result is an empty string rather than null.
            Match m = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            // The value is HTML-decoded, because the page writes characters such as quotes and
            // ampersands as entities.
            return WebUtilityDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        private static string WebUtilityDecode(string s)
        {
            return System.Net.WebUtility.HtmlDecode(s);
        }

        /// <summary>A new opportunity of the customer through the form; its key.</summary>
        internal static string NewOpportunity(WebFormsClient client, string custKey, string subject, string amount, string stage)
        {
            client.Get(Info + "?op=new&key=&custkey=" + custKey + "&saleskey=");
            // Estimated success is fixed at 40, and the intention is derived from the subject; the
            // main test checks SRF_PROB_PERCENT against this 40.
            client.Post(new Dictionary<string, string> { { "txtSubject", subject }, { "txtIntention", "意向" + subject },
                { "txtEstdAmount", amount }, { "txtEstdSuccess", "40" }, { "ddlPresentStage", stage }, { "btnSave", "保存" } });
            // The key is read from the page returned by the save, so EmptySubject_IsNotSaved gets
            // an empty string when nothing was stored.
            return Value(client.Html, "hfSrKey");
        }

        private static DataRow Opportunity(string key)
        {
            DataTable dt = new DataTable();
            db.LoadData("SELECT SRF_SUBJECT, SRF_CUST_KEY, SRF_EMP_NO, SRF_VALUE_AMT, SRF_PROB_PERCENT, SRF_PHASE, SRF_STATUS FROM SALES_REFERRL WHERE SRF_KEY = '" + key + "'", ref dt);
            // Returns null, not an exception, when the row is gone, so a deletion can be asserted
            // with Assert.Null.
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        private static string Grid(string html)
        {
            // Singleline lets the lazy match span line breaks, and it stops at the first closing
            // table tag after the grid's opening tag.
            return Regex.Match(html, "<table[^>]*id=\"gvOpportunity\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Opportunities_EnteredListedEditedAndDeleted()
        {
            string name = "机" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                string first = NewOpportunity(client, cust, name + "甲", "1200.50", "0");
                Assert.Contains("保存成功！", client.Html);
                Assert.Matches("id=\"btnEdit\"[^>]*><img[^>]*alt=\"编辑\"", client.Html);   // the edit link's image has its alternate text
                string second = NewOpportunity(client, cust, name + "乙", "800", "0");
                DataRow row = Opportunity(first);
                Assert.Equal(name + "甲", row["SRF_SUBJECT"]);
                Assert.Equal(cust, row["SRF_CUST_KEY"]);
                // The amount posted as the text 1200.50 must come back from SRF_VALUE_AMT as the
                // decimal 1200.50.
                Assert.Equal(1200.50m, Convert.ToDecimal(row["SRF_VALUE_AMT"]));
                Assert.Equal(40, Convert.ToInt32(row["SRF_PROB_PERCENT"]));

                client.Get(Info + "?op=view&key=" + first);
                Assert.Contains(name + "甲", client.Html);
                client.Get(Info + "?op=edit&key=" + first);
                client.Post(new Dictionary<string, string> { { "txtSubject", name + "丙" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal(name + "丙", Opportunity(first)["SRF_SUBJECT"]);

                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30020");
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                // The new query's id is taken from the option whose text is this run's unique
                // name, so queries saved by other runs don't match.
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
                client.Get("SalesBehavior/OpportunityList.aspx");
                // Setting __EVENTTARGET to the dropdown acts as its change postback and loads the
                // grid with the chosen query.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "丙", grid);
                Assert.Contains(name + "乙", grid);

                // The tempered token (?:(?!</tr>).)* stops the match from crossing a row end, so
                // the 乙 name must sit in the same row as the opening tag found.
                string rowHtml = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + name + "乙.*?</tr>", RegexOptions.Singleline).Value;
                // The checkbox's full name carries the grid's row prefix, so it is read from that
                // row rather than built.
                string box = Regex.Match(rowHtml, "name=\"([^\"]*ckbSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(name + "乙", Grid(client.Html));
                Assert.Contains(name + "丙", Grid(client.Html));
                // Deleting from the list removes the table row itself, not only its line in the
                // grid.
                Assert.Null(Opportunity(second));
            }
        }
    
        [Fact]
        public void EmptySubject_IsNotSaved()
        {
            string name = "空" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                // An empty subject returns an empty key, because the form shows its Required1 mark
                // instead of saving.
                Assert.Equal("", NewOpportunity(client, cust, "", "10", "0"));
                Assert.Contains("<span id=\"Required1\" style=\"color:Red;\">*</span>", client.Html);
                // A count of zero rows for the fresh customer shows that nothing was written.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SALES_REFERRL WHERE SRF_CUST_KEY = '" + cust + "'")));
            }
        }

        [Fact]
        public void EditWithAnotherStage_IsRefusedAsChanged()
        {
            string name = "阶" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = NewOpportunity(client, NewOrderTests.OwnedCustomer(client, name), name, "10", "0");
                client.Get(Info + "?op=edit&key=" + key);
                // Stage 1 differs from the 0 the opportunity was saved with. The page refuses with
                // its changed-state alert, and the row keeps both its old subject and phase 0.
                client.Post(new Dictionary<string, string> { { "txtSubject", name + "改" }, { "ddlPresentStage", "1" }, { "btnSave", "保存" } });
                Assert.Contains("alert('该资料的状态已被改变！')", client.Html);
                DataRow row = Opportunity(key);
                Assert.Equal(name, row["SRF_SUBJECT"]);
                Assert.Equal(0, Convert.ToInt32(row["SRF_PHASE"]));
            }
        }
    }
}
