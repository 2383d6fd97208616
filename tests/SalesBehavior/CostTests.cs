/*
 * Tests costs end to end over HTTP. Each cost line is entered through two dialogs: SelectCustomer
 * leaves the chosen customer in the session, and CostFeeDetail pulls it in with its "..." button.
 * NewCost keeps the CostInfo form and its page, runs the dialogs once per amount, then restores
 * the form with BackTo and saves it. The cost list is reached through a saved custom query, and
 * its rows are located by line text. Effecting a cost stops it from being deleted from the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// Costs (CostInfo with its lines from CostFeeDetail, the customer chosen in SelectCustomer; CostList listed by a
    /// saved custom query of the cost module, a line deleted; a cost taken into effect and then kept from deletion), over HTTP.
    /// </summary>
    [Collection("site")]
    public class CostTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CostTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A saved custom query of the module whose first column contains the text; its id.</summary>
        internal static string Query(WebFormsClient client, int module, string text)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=" + module);
            // Field 0 of the module is filled with the text and displayed, and the query is saved
            // under the same text so its option can be found by name.
            client.Post(new Dictionary<string, string> { { "txtSearchName", text }, { "AdvancedSearchControl1$txtValue0", text }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // The text is escaped because it becomes part of the pattern that finds the query's id
            // among the drop-down options.
            return Regex.Match(client.Html, "value=\"(\\d+)\">" + Regex.Escape(text) + "<").Groups[1].Value;
        }

        /// <summary>The customer chosen in the single customer selection (it stays in the session for the cost line).</summary>
        internal static void ChooseCustomer(WebFormsClient client, string query, string name)
        {
            // single with isUpdate=y is the selection mode whose choice ends in CloseWindow.
            client.Get("CustomerResource/SelectCustomer.aspx?SearchType=single&&isUpdate=y");
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            // The lbtnChoice link is found by the customer name shown as its text;
            // gvCustList$ctlNN$ gives its postback target.
            string target = Regex.Match(client.Html, "__doPostBack\\(&#39;(gvCustList\\$ctl\\d+\\$lbtnChoice)&#39;,&#39;&#39;\\)\">" + name + "<").Groups[1].Value;
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", target } });
            Assert.Contains("CloseWindow()", client.Html);
        }

        /// <summary>A cost line of the chosen customer added in CostFeeDetail.</summary>
        private static void AddLine(WebFormsClient client, string amount, string text)
        {
            client.Get("SalesBehavior/CostFeeDetail.aspx?op=new");
            // The "..." postback takes the customer chosen by ChooseCustomer just before. Without
            // one, the line is refused, as CostWithoutLines_AndLineWithoutCustomer_AreRefused
            // shows.
            client.Post(new Dictionary<string, string> { { "btnSeachCust", "..." } });
            client.Post(new Dictionary<string, string> { { "txtfee", amount }, { "txtfeedetail", text }, { "btnSave", "保存" } });
            // The dialog answers with a script that sets returnValue and closes it.
            Assert.Contains("window.returnValue=true;window.close()", client.Html);
        }

        private static string FeeNo(string html)
        {
            // The box is matched first and its value read second, so the value is found whether it
            // comes before or after the name attribute.
            return Regex.Match(Regex.Match(html, "<input[^>]*name=\"txtFeeNo\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>Back on a page that stayed open while its dialogs ran (a new GET would load it afresh).</summary>
        private static void BackTo(WebFormsClient client, string html, Uri location)
        {
            // Html and Location are set by reflection so the next Post carries the held page's
            // form, not the dialog's.
            typeof(WebFormsClient).GetProperty("Html").SetValue(client, html);
            typeof(WebFormsClient).GetProperty("Location").SetValue(client, location);
        }

        /// <summary>A new cost of the customer with the given lines through CostInfo; its number.</summary>
        internal static string NewCost(WebFormsClient client, string query, string name, params string[] amounts)
        {
            client.Get("SalesBehavior/CostInfo.aspx?op=new&FeeNo=");
            // CostInfo's form and address are kept before the dialogs replace the client's page.
            string form = client.Html;
            Uri page = client.Location;
            foreach (string amount in amounts)
            {
                // A customer is chosen again for every line, before that line's dialog.
                ChooseCustomer(client, query, name);
                AddLine(client, amount, name + "说明" + amount);
            }
            // The lines entered through the dialogs are saved together with this restored form.
            BackTo(client, form, page);
            // btnNew is posted before btnSave, as ContractTests also does.
            client.Post(new Dictionary<string, string> { { "btnNew", "新增" } });
            client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
            Assert.Contains("保存成功！", client.Html);
            // The cost number is read from txtFeeNo on the page after saving.
            return FeeNo(client.Html);
        }

        private static DataTable Rows(string sql)
        {
            DataTable dt = new DataTable();
            db.LoadData(sql, ref dt);
            return dt;
        }

        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvCostList\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string text)
        {
            // The tempered token keeps the match inside one row, so the checkbox comes from the
            // row holding the text.
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + Regex.Escape(text) + ".*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
        }

        [Fact]
        public void Costs_EnteredListedAndALineDeleted_AnEffectiveCostIsKept()
        {
            // A fixed character plus eight GUID hex digits keeps the customer name, the queries
            // and the line texts unique to this run.
            string name = "费" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                CreateCustomerTests.NewCustomer(client, name, "0755-71");
                // Module 2 is the customer module; this query feeds SelectCustomer.
                string custQuery = Query(client, 2, name);
                string first = NewCost(client, custQuery, name, "120.5", "30");
                string second = NewCost(client, custQuery, name, "66");
                DataTable cost = Rows("SELECT SCS_TOTAL_AMT, SCS_STATUS, SCS_EMP_NO FROM SALES_COSTS WHERE SCS_KEY = '" + first + "'");
                // The two lines, 120.5 and 30, add up to a total of 150.5.
                Assert.Equal(150.5m, Convert.ToDecimal(cost.Rows[0]["SCS_TOTAL_AMT"]));
                // The cost is recorded under employee number "1".
                Assert.Equal("1", cost.Rows[0]["SCS_EMP_NO"]);
                // The items share the cost's key in SCI_KEY, one row per line.
                Assert.Equal(2, Rows("SELECT * FROM SALES_COSTS_ITEM WHERE SCI_KEY = '" + first + "'").Rows.Count);

                // Module 30090 lists the cost lines; their descriptions start with the name.
                string query = Query(client, 30090, name);
                client.Get("SalesBehavior/CostList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "说明120.5", grid);
                Assert.Contains(name + "说明30", grid);
                Assert.Contains(second, grid);

                // The list shows one row per line, so deleting the 30 row removes that line only
                // and leaves the cost.
                client.Post(new Dictionary<string, string> { { Box(grid, name + "说明30"), "on" }, { "btnDelete", "删除" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(name + "说明30", grid);
                Assert.Contains(name + "说明120.5", grid);
                // The total is recomputed from the remaining line: 150.5 minus 30 gives 120.5.
                Assert.Equal(120.5m, Convert.ToDecimal(Rows("SELECT SCS_TOTAL_AMT FROM SALES_COSTS WHERE SCS_KEY = '" + first + "'").Rows[0][0]));

                client.Get("SalesBehavior/CostInfo.aspx?op=view&FeeNo=" + second);
                client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
                Assert.Contains("生效成功！", client.Html);
                client.Get("SalesBehavior/CostList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The effected cost's row is found by its number and deleted from the list.
                client.Post(new Dictionary<string, string> { { Box(Grid(client.Html), second), "on" }, { "btnDelete", "删除" } });
                // The list refuses with the alert that the record's state has changed, and the
                // cost row is kept.
                Assert.Contains("alert('该资料的状态已被改变！')", client.Html);
                Assert.Equal(1, Rows("SELECT * FROM SALES_COSTS WHERE SCS_KEY = '" + second + "'").Rows.Count);
            }
        }

        [Fact]
        public void CostWithoutLines_AndLineWithoutCustomer_AreRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SalesBehavior/CostInfo.aspx?op=new&FeeNo=");
                string form = client.Html;
                Uri page = client.Location;
                client.Get("SalesBehavior/CostFeeDetail.aspx?op=new");
                // No customer has been chosen in this session, so saving the line ends in the
                // alert for a missing customer.
                client.Post(new Dictionary<string, string> { { "txtfee", "10" }, { "btnSave", "保存" } });
                Assert.Contains("alert('该客户已被删除！')", client.Html);

                BackTo(client, form, page);
                // The restored form is saved with no lines and is refused with the alert asking
                // for cost lines.
                client.Post(new Dictionary<string, string> { { "btnSave", "保存" } });
                Assert.Contains("alert('请添加费用明细！')", client.Html);
            }
        }
    }
}
