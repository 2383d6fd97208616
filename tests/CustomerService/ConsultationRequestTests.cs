/*
 * Runs the consultation pages end to end through a logged-in web client and checks the results
 * both in the returned HTML and directly in the ADVISORIES table. Each test first creates its own
 * customer, named with a random suffix, and then creates consultations for that customer. A saved
 * custom query filtered on that same name limits every list to this run's rows. The private
 * helpers either drive a page (saving a query, entering a request) or cut pieces out of the
 * returned HTML with regular expressions (an input's value, the gvRequest grid, one row, one row's
 * checkbox name).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// Consultations (RequestInfo entered from a customer, ConsulatinList listed by a saved custom query of module 20100, one closed and
    /// kept from change, another deleted; SelectRequest chooses one; MoreRequstList lists a customer's consultations and complaints), over HTTP.
    /// </summary>
    [Collection("site")]
    public class ConsultationRequestTests
    {
        /// <summary>
        /// Shared database helper used to check stored rows directly, without going through a page.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ConsultationRequestTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A saved custom query of the module whose first column (the customer name) contains the text; its id.</summary>
        private static string Query(WebFormsClient client, int module, string text)
        {
            // The GET loads the search form first, so the following post goes back to it as a
            // postback.
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=" + module);
            // The query's name and its first condition value are both the given text, and column 0
            // is ticked for display, so the query lists exactly the rows whose name contains the
            // text.
            client.Post(new Dictionary<string, string> { { "txtSearchName", text }, { "AdvancedSearchControl1$txtValue0", text }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // The id is read from the drop-down option whose label is the query name, since that
            // name equals the text; if no option matches, the result is an empty string.
            return Regex.Match(client.Html, "value=\"(\\d+)\">" + Regex.Escape(text) + "<").Groups[1].Value;
        }

        private static string Value(string html, string name)
        {
            // Finds the whole input tag by its name first and then reads its value attribute, so
            // the order of the tag's attributes does not matter; a missing tag or attribute gives
            // an empty string.
            return Regex.Match(Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>A new consultation of the customer through RequestInfo (as a customer's "new consultation" opens it); its number.</summary>
        private static string NewRequest(WebFormsClient client, string custKey, string subject)
        {
            // An empty reqKey together with op=new and custkey opens a blank form that is already
            // tied to the customer.
            client.Get("CustomerService/RequestInfo.aspx?op=new&reqKey=&custkey=" + custKey);
            client.Post(new Dictionary<string, string> { { "txtSummar", subject }, { "txtDesc", subject + "的说明" }, { "btnSave", "保存" } });
            Assert.Contains("保存成功！", client.Html);
            // After a successful save the form is shown again with its number filled in; the tests
            // use that number as ADV_KEY.
            return Value(client.Html, "txtNo");
        }

        private static DataTable Rows(string sql)
        {
            DataTable dt = new DataTable();
            // LoadData fills the table passed by ref; an empty result leaves it with no rows.
            db.LoadData(sql, ref dt);
            return dt;
        }

        private static string Grid(string html)
        {
            // Singleline lets the match cross line breaks, and the lazy quantifier stops at the
            // first closing table tag, so the grid must not contain a nested table.
            return Regex.Match(html, "<table[^>]*id=\"gvRequest\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Row(string grid, string text)
        {
            // The tempered token (?!</tr>) keeps the text inside a single row, and only a bare
            // <tr> tag can start a match; with no match the result is an empty string.
            return Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + Regex.Escape(text) + ".*?</tr>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string text)
        {
            // Returns the form name of the row's chbSelect checkbox; posting that name with "on"
            // ticks the box.
            return Regex.Match(Row(grid, text), "name=\"([^\"]*chbSelect)\"").Groups[1].Value;
        }

        [Fact]
        public void Consultations_EnteredListedClosedAndDeleted()
        {
            // The random eight-character suffix makes the customer, its consultations and the
            // saved query unique to this run.
            string name = "咨" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-31");
                string first = NewRequest(client, cust, name + "主题一");
                string second = NewRequest(client, cust, name + "主题二");
                // Checks the stored row of the first consultation: the customer name is copied in,
                // the status is 1 and the creator is "1".
                DataTable row = Rows("SELECT ADV_CUST_NAME, ADV_STATUS, ADV_CREATE_BY, ADV_CURRENT_PROC_BY FROM ADVISORIES WHERE ADV_KEY = '" + first + "'");
                Assert.Equal(name, row.Rows[0]["ADV_CUST_NAME"]);
                Assert.Equal(1, Convert.ToInt32(row.Rows[0]["ADV_STATUS"]));
                Assert.Equal("1", row.Rows[0]["ADV_CREATE_BY"]);

                client.Get("CustomerService/RequestInfo.aspx?op=edit&reqKey=" + first);
                // Posting btnEndCase on the edit form closes the case, and the row's status
                // becomes 2.
                client.Post(new Dictionary<string, string> { { "btnEndCase", "结案" } });
                Assert.Equal(2, Convert.ToInt32(Rows("SELECT ADV_STATUS FROM ADVISORIES WHERE ADV_KEY = '" + first + "'").Rows[0][0]));

                string query = Query(client, 20100, name);
                client.Get("CustomerService/ConsulatinList.aspx");
                // Posting with __EVENTTARGET set to drpAllSearch acts as the drop-down's own
                // postback, so the list is filtered by the saved query.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains("已结案", Row(grid, first));
                // The closed consultation's row shows disedit.png and not an edit link, which
                // keeps it from being changed.
                Assert.Contains("disedit.png", Row(grid, first));
                Assert.Contains("处理中", Row(grid, second));

                // Only the second consultation's box is ticked, so btnDelete should remove only
                // that row.
                client.Post(new Dictionary<string, string> { { Box(grid, second), "on" }, { "btnDelete", "删除" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(second, grid);
                Assert.Contains(first, grid);
                // Checks the delete in the database as well as in the grid: no row with that key
                // remains.
                Assert.Equal(0, Rows("SELECT * FROM ADVISORIES WHERE ADV_KEY = '" + second + "'").Rows.Count);
            }
        }

        [Fact]
        public void ConsultationWithoutSubject_IsNotSaved()
        {
            string name = "咨" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-32");
                client.Get("CustomerService/RequestInfo.aspx?op=new&reqKey=&custkey=" + cust);
                // The subject is posted empty, which should trip the required check on txtSummar.
                client.Post(new Dictionary<string, string> { { "txtSummar", "" }, { "btnSave", "保存" } });
                Assert.DoesNotContain("保存成功！", client.Html);
                // The red asterisk of rdvSummar is what marks the missing subject in the response.
                Assert.Contains("<span id=\"rdvSummar\" style=\"color:Red;\">*</span>", client.Html);
                // The customer name validator is not triggered, because custkey already supplied
                // the name.
                Assert.DoesNotContain("<span id=\"rdvCustName\" style=\"color:Red;\">", client.Html);
                // Nothing at all was stored for this customer.
                Assert.Equal(0, Rows("SELECT * FROM ADVISORIES WHERE ADV_CUST_KEY = '" + cust + "'").Rows.Count);
            }
        }

        [Fact]
        public void SelectRequest_ChoosesAConsultation()
        {
            string name = "选" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = NewRequest(client, CreateCustomerTests.NewCustomer(client, name, "0755-33"), name + "主题");
                // The query for this test is saved under module 20010.
                string query = Query(client, 20010, name);
                client.Get("CustomerService/SelectRequest.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // Takes the postback target of the lbtnReqNo link whose text is the consultation
                // number; the quotes in the onclick handler appear HTML-encoded as &#39;.
                string target = Regex.Match(Grid(client.Html), "__doPostBack\\(&#39;(gvRequest\\$ctl\\d+\\$lbtnReqNo)&#39;,&#39;&#39;\\)\">" + key + "<").Groups[1].Value;
                // Posting only that event target counts as a click on the number link.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", target } });
                // After choosing a consultation, the page writes a script that sets returnValue to
                // true and closes the window, placed after the PageFunctions.js include.
                Assert.Matches("js/PageFunctions.js\"></script>[\\s\\S]*<script>window.returnValue=true;window.close\\(\\)</script>", client.Html);
            }
        }

        [Fact]
        public void MoreRequstList_ListsACustomersConsultationsAndComplaints_AndDeletesOne()
        {
            string name = "多" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-34");
                string request = NewRequest(client, cust, name + "咨询");
                client.Get("CustomerService/ComplainInfo.aspx?op=new&custkey=" + cust);
                // The first post only sets __EVENTTARGET to ddlComplaintType, as that drop-down's
                // postback does, so the form is rebuilt for complaint type 1 before it is saved.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlComplaintType" }, { "ddlComplaintType", "1" }, { "ddlStatus", "1" } });
                client.Post(new Dictionary<string, string> { { "ddlComplaintType", "1" }, { "ddlObjectType", "1" }, { "ddlSource", "1" }, { "ddlStatus", "1" },
                    { "txtSubject", name + "投诉" }, { "txtObject", "售后部" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功", client.Html);

                client.Get("CustomerService/MoreRequstList.aspx?custkey=" + cust);
                string grid = Grid(client.Html);
                // The mixed list shows the record's kind in its row, so the consultation and the
                // complaint are told apart by that label.
                Assert.Contains("客户请求", Row(grid, name + "咨询"));
                Assert.Contains("客户投诉", Row(grid, name + "投诉"));

                // Deletes only the consultation; the complaint row must still be there afterwards.
                client.Post(new Dictionary<string, string> { { Box(grid, name + "咨询"), "on" }, { "btnDel", "删除" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(name + "咨询", grid);
                Assert.Contains(name + "投诉", grid);
                // The deleted consultation's row is also gone from ADVISORIES.
                Assert.Equal(0, Rows("SELECT * FROM ADVISORIES WHERE ADV_KEY = '" + request + "'").Rows.Count);
            }
        }
    }
}
