/*
 * Tests the contract list hosted in CommonPage: contracts are saved through ContractBLL with a
 * fresh customer each, then searched, shown and deleted through the page. The list's controls sit
 * inside a naming container, so every posted field name is looked up in the current HTML with
 * Field. Rows turns the result grid into a map from contract number to checkbox name, null where
 * the checkbox is disabled. Alert reads the message a post answers with, and OrderTests uses it
 * too.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketingManagement
{
    /// <summary>
    /// The contract list (ContractSearche, in CommonPage): search, delete. No screen in the build enters
    /// contracts (NewContract.ascx is not in the code): they are entered through ContractBLL.Save, their
    /// customers as rows.
    /// </summary>
    [Collection("site")]
    public class ContractSearchTests
    {
        /// <summary>
        /// The contract list loaded as a user control of CommonPage through its Val query value.
        /// </summary>
        private const string List = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/ContractSearche.ascx";
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ContractSearchTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A contract of a customer 合同客户 (entered on the new-customer screen) signed by the administrator (employee 1), with one payment.</summary>
        private static void EnterContract(WebFormsClient client, string no, string name, int status)
        {
            // Payments go before the contract they belong to, so a rerun can save the same number
            // again.
            db.ExecuteNonqueryWithParam("DELETE FROM SALES_CONT_PAY WHERE SCP_SC_NO = @n; DELETE FROM SALES_CONTRACT WHERE SC_NO = @n", new SqlParameter("@n", no));
            // Rows[0] is filled in, so the table from this call must already hold one row.
            DataTable mast = ContractBLL.GetContractMastDataTable(true);
            DataRow m = mast.Rows[0];
            m["SC_NO"] = no; m["SC_CONT_NAME"] = name; m["SC_SIGNED_DT"] = new DateTime(2026, 12, 1); m["SC_CONT_EFFE_DT"] = new DateTime(2026, 12, 2);
            // The signer is stored as "1", which the list shows as admin; each contract gets a new
            // customer from the new-customer screen.
            m["SC_SIGNED_EMP_NAME"] = "1"; m["SC_CUST_KEY"] = CreateCustomerTests.NewCustomer(client, "合同客户", "0755-82"); m["SC_TOTAL_AMT"] = 100m; m["SC_CONT_STATUS_CD"] = status;
            DataTable pay = ContractBLL.GetPaymentModeDataTable(false);
            // Values by position in the payment table's columns: three nulls, then 100.0, 100m and
            // a due date.
            pay.Rows.Add(null, null, null, 100.0, 100m, new DateTime(2026, 12, 10));
            // Save must succeed, or the test stops before the page is used.
            Assert.True(ContractBLL.Save(mast, pay, null, "admin"));
        }

        /// <summary>The list searched by contract name: each data row's contract number with its checkbox's name
        /// (null where the checkbox is disabled).</summary>
        private static Dictionary<string, string> Search(WebFormsClient client, string name)
        {
            client.Get(List);
            // Field resolves the container-prefixed names of the search box and button from the
            // page just fetched.
            client.Post(new Dictionary<string, string> { { Field(client.Html, "txt_SC_CONT_NAME"), name }, { Field(client.Html, "btn_Searche"), "查询" } });
            return Rows(client.Html);
        }

        private static Dictionary<string, string> Rows(string html)
        {
            Dictionary<string, string> rows = new Dictionary<string, string>();
            // Each row needs both a cbAlterItem checkbox and a link's text; the header row has
            // neither and is skipped.
            foreach (Match row in Regex.Matches(html, "<tr>(.*?)</tr>", RegexOptions.Singleline))
            {
                // Group 2 matches only when the checkbox carries disabled; that row then maps to
                // null.
                Match box = Regex.Match(row.Value, "<input id=\"[^\"]*\" type=\"checkbox\" name=\"([^\"]*cbAlterItem)\"( disabled)?");
                Match no = Regex.Match(row.Value, ">([^<]*)</a>");
                if (box.Success && no.Success)
                    rows.Add(no.Groups[1].Value, box.Groups[2].Success ? null : box.Groups[1].Value);
            }
            return rows;
        }

        internal static string Field(string html, string id)
        {
            // For id "btn_Del" this matches any name ending in "$btn_Del"; with no match it
            // returns "".
            return Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }

        internal static string Alert(string html)
        {
            // The text of the first alert('...') in the page, or "" when there is none.
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        [Fact]
        public void Contracts_AreFoundByNameAndNumber_AndTheCheckedOneIsDeleted()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                EnterContract(client, "CS-SC1", "CS供货合同甲", 0);
                EnterContract(client, "CS-SC2", "CS供货合同乙", 0);
                Dictionary<string, string> rows = Search(client, "CS供货合同");
                // The keys are sorted because the list's own order is not what this checks.
                Assert.Equal(new[] { "CS-SC1", "CS-SC2" }, rows.Keys.OrderBy(k => k));
                // The row shows the customer, the signer as admin and both dates.
                Assert.Contains("<td>合同客户</td><td>admin</td><td>2026/12/1</td><td>2026/12/2</td>", client.Html);

                // The name box is cleared so only the number narrows the search.
                client.Post(new Dictionary<string, string> { { Field(client.Html, "txt_SC_CONT_NAME"), "" }, { Field(client.Html, "txt_SC_NO"), "CS-SC2" }, { Field(client.Html, "btn_Searche"), "查询" } });
                Assert.Equal(new[] { "CS-SC2" }, Rows(client.Html).Keys);

                rows = Search(client, "CS供货合同");
                // The map's value for CS-SC1 is the checkbox's posted name.
                client.Post(new Dictionary<string, string> { { rows["CS-SC1"], "on" }, { Field(client.Html, "btn_Del"), "删除" } });
                Assert.Equal(new[] { "CS-SC2" }, Rows(client.Html).Keys);
            }
            DataTable dt;
            // The two counts are added, so 0 means both the contract and its payment are gone.
            db.LoadData(CommandType.Text, "SELECT (SELECT COUNT(*) FROM SALES_CONTRACT WHERE SC_NO = N'CS-SC1') + (SELECT COUNT(*) FROM SALES_CONT_PAY WHERE SCP_SC_NO = N'CS-SC1')", out dt);
            Assert.Equal(0, Convert.ToInt32(dt.Rows[0][0]));
        }

        [Fact]
        public void AContractInForce_CannotBeChosen_AndDeleteWantsAChoice()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                EnterContract(client, "CS-SC3", "CS生效合同", 1);
                Dictionary<string, string> rows = Search(client, "CS生效合同");
                // A contract with status 1 maps to null, its checkbox disabled.
                Assert.Null(rows["CS-SC3"]);
                Assert.Contains("<td>生效</td>", client.Html);

                // Delete pressed with nothing ticked.
                client.Post(new Dictionary<string, string> { { Field(client.Html, "btn_Del"), "删除" } });
                Assert.Equal("请选择一个要删除的合同单据.", Alert(client.Html));
            }
        }
    }
}
