/*
 * Drives the complaint pages over HTTP with one logged-in client. NewComplaint posts the type
 * change first, then the full form. Key reads the number the saved form shows, and the tests use
 * it to find rows and database records. Query saves a custom search for a module. Posting its id
 * to drpAllSearch narrows the list or picker to this run's complaints, which Row then picks out by
 * text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// The complaints (ComplainList with the ComplainInfo form it opens, SelectComplain): complaints entered in
    /// ComplainInfo, listed by a saved custom query of the list, closed and reopened, deleted, chosen; over HTTP.
    /// </summary>
    [Collection("site")]
    public class ComplaintTests
    {
        private const string Info = "CustomerService/ComplainInfo.aspx";
        private const string List = "CustomerService/ComplainList.aspx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ComplaintTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new service complaint (type 1) about a department entered in ComplainInfo; the page after the save.</summary>
        internal static string NewComplaint(WebFormsClient client, string subject, string custName)
        {
            client.Get(Info + "?op=new");
            // The type change is posted on its own first, as a browser's autopostback would,
            // before the full form is saved.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlComplaintType" }, { "ddlComplaintType", "1" }, { "ddlStatus", "1" } });
            return client.Post(new Dictionary<string, string> { { "ddlComplaintType", "1" }, { "ddlObjectType", "1" }, { "ddlSource", "1" }, { "ddlStatus", "1" },
                { "txtCustName", custName }, { "txtSubject", subject }, { "txtObject", "售后部" }, { "btnSave", "保存" } });
        }

        private static string Key(string html)
        {
            // Reads the complaint number from the txtComplaintNo input after the save; it is empty
            // when the page has no such input.
            return Regex.Match(Regex.Match(html, "<input[^>]*name=\"txtComplaintNo\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>Saves a custom query of the module for complaints whose subject contains the text; its id.</summary>
        internal static string Query(WebFormsClient client, int module, string subject)
        {
            string name = "诉" + Guid.NewGuid().ToString("N").Substring(0, 8);
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=" + module);
            // The subject text goes in the second condition's value, and the first three columns
            // are shown.
            client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "btnSave", "保存" }, { "AdvancedSearchControl1$txtValue2", subject },
                { "AdvancedSearchControl1$chkDisplay0", "on" }, { "AdvancedSearchControl1$chkDisplay1", "on" }, { "AdvancedSearchControl1$chkDisplay2", "on" } });
            Assert.Contains("保存成功！", client.Html);
            // MAX picks the newest query of that name in the module; the random tag in the name
            // keeps it unique.
            return Convert.ToString(db.ExecuteScalar("SELECT MAX(UQ_QueryID) FROM USER_QUERY WHERE UQ_ModuleID = " + module + " AND UQ_QueryName = N'" + name + "'"));
        }

        /// <summary>The grid row (tr) that shows the text.</summary>
        private static string Row(string html, string text)
        {
            Match table = Regex.Match(html, "<table[^>]*id=\"gvComplaint\".*?</table>", RegexOptions.Singleline);
            // Each row of the gvComplaint table is tested in turn. Null comes back when no row
            // holds the text, which the delete checks rely on.
            foreach (Match row in Regex.Matches(table.Value, "<tr.*?</tr>", RegexOptions.Singleline))
            {
                if (row.Value.Contains(text)) return row.Value;
            }
            return null;
        }

        [Fact]
        public void ComplaintsAreEnteredListedByAQueryAndDeleted()
        {
            // Both complaints share the tag, so one query on it lists both.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("保存成功", NewComplaint(client, "投诉甲" + tag, "客户甲" + tag));
                string first = Key(client.Html);
                NewComplaint(client, "投诉乙" + tag, "客户乙" + tag);
                string second = Key(client.Html);
                Assert.NotEqual(first, second);

                string query = Query(client, 20090, tag);
                client.Get(List);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The first complaint's row shows its customer and the type, object and status
                // texts that the saved choices map to.
                string row = Row(client.Html, first);
                Assert.Contains("客户甲" + tag, row);
                Assert.Contains("服务投诉", row);
                Assert.Contains("售后部", row);
                Assert.Contains("处理中", row);
                Assert.Contains("客户乙" + tag, Row(client.Html, second));

                string box = Regex.Match(row, "name=\"(gvComplaint\\$ctl\\d+\\$chkSelect)\"").Groups[1].Value;
                // drpAllSearch is posted again with the delete so the grid stays on the query's
                // results.
                client.Post(new Dictionary<string, string> { { "drpAllSearch", query }, { box, "on" }, { "btnDelete", "删除" } });
                Assert.Null(Row(client.Html, first));
                Assert.NotNull(Row(client.Html, second));
                // A null scalar means no COMPLAINT row with that key is left.
                Assert.Null(db.ExecuteScalar("SELECT CLP_KEY FROM COMPLAINT WHERE CLP_KEY = N'" + first + "'"));
            }
        }

        [Fact]
        public void AComplaintWithoutSubjectIsNotSaved()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewComplaint(client, "", "客户丙" + tag);
                // The subject's required-field marker shows, and nothing is stored for that
                // customer.
                Assert.DoesNotContain("保存成功", client.Html);
                Assert.Matches("<span id=\"rfvSubject\"[^>]*>\\*</span>", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM COMPLAINT WHERE CLP_CUST_NAME = N'客户丙" + tag + "'")));
            }
        }

        [Fact]
        public void AClosedComplaintCannotBeDeletedAndReopeningIsRecorded()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewComplaint(client, "投诉丁" + tag, "客户丁" + tag);
                string key = Key(client.Html);
                client.Get(Info + "?op=view&compKey=" + key);
                // Closing the case sets status 2; reopening below sets it back to 1.
                client.Post(new Dictionary<string, string> { { "btnEndCase", "结案" } });
                Assert.Equal(2, Convert.ToInt32(db.ExecuteScalar("SELECT CLP_STATUS FROM COMPLAINT WHERE CLP_KEY = N'" + key + "'")));

                string query = Query(client, 20090, "投诉丁" + tag);
                client.Get(List);
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string row = Row(client.Html, key);
                Assert.Contains("已结案", row);
                // A closed complaint's row checkbox is rendered disabled, so it cannot be chosen
                // for deletion.
                Assert.Matches("type=\"checkbox\"[^>]*disabled", row);

                client.Get(Info + "?op=view&compKey=" + key);
                client.Post(new Dictionary<string, string> { { "btnReopen", "重新开启" } });
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT CLP_STATUS FROM COMPLAINT WHERE CLP_KEY = N'" + key + "'")));
                // The reopening is listed in the gvFee table of the view page.
                Assert.Contains("重新开启", Regex.Match(client.Html, "<table[^>]*id=\"gvFee\".*?</table>", RegexOptions.Singleline).Value);
            }
        }

        [Fact]
        public void AComplaintIsChosenInSelectComplain()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewComplaint(client, "投诉戊" + tag, "客户戊" + tag);
                string key = Key(client.Html);
                // SelectComplain uses queries of a different module id, 20020.
                string query = Query(client, 20020, "投诉戊" + tag);
                client.Get("CustomerService/SelectComplain.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // Posting the target of the row's complaint-number link chooses that complaint.
                string link = Regex.Match(Row(client.Html, key), "__doPostBack\\(&#39;(gvComplaint\\$ctl\\d+\\$lbtnComplaintNo)&#39;").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link } });
                // Choosing returns true to the opener and closes the window, in a script that
                // follows the page functions.
                Assert.Matches("js/PageFunctions.js\"></script>[\\s\\S]*<script>window.returnValue=true;window.close\\(\\)</script>", client.Html);
            }
        }
    }
}
