/*
 * Drives a contract's payment-terms list through a logged-in client. The test first saves a
 * contract with two terms through ContractBLL. It then reads the list, opens the second term's
 * edit form, posts bad values to trigger each alert, cancels, and deletes the first term. Alert
 * and Percents scrape the returned HTML, so the assertions depend on the exact markup of the alert
 * script and the grid rows. Each Post acts on the page the client last received, so the steps must
 * run in this order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.MarketingManagement;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.MarketingManagement
{
    /// <summary>
    /// A contract's payment terms (PaymentQuomodo, in CommonPage) with the edit form. No screen in
    /// the build enters contracts: the contract comes through ContractBLL, as PrintTests enters it.
    /// </summary>
    [Collection("site")]
    public class PaymentTermsTests
    {
        private const string List = "CommonPage.aspx?Val=MarketingManagement/Usercontrols/PaymentQuomodo.ascx";
        private readonly SiteFixture site;

        public PaymentTermsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Alert(string html)
        {
            // Takes the text inside the first alert('...') call. A page without an alert gives an
            // empty string, because a failed Match has an empty group.
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        private static string[] Percents(string html)
        {
            // Matches each grid row by its four cells: a number, the percent, the amount and a
            // date made of digits and dashes. It joins percent and amount, so 30 and 300.00 give
            // "30/300.00".
            MatchCollection ms = Regex.Matches(html, "<td>(\\d+)</td><td>([\\d.]+)</td><td>([\\d.]+)</td><td>[\\d-]+</td>");
            string[] r = new string[ms.Count];
            for (int i = 0; i < ms.Count; i++) r[i] = ms[i].Groups[2].Value + "/" + ms[i].Groups[3].Value;
            return r;
        }

        [Fact]
        public void AContractsTerms_AreListed_EditedInTheFormAndDeleted()
        {
            // Deletes the terms before the contract, so a rerun saves the same rows again.
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM SALES_CONT_PAY WHERE SCP_SC_NO = N'PQ-SC1'; DELETE FROM SALES_CONTRACT WHERE SC_NO = N'PQ-SC1'");
            DataTable mast = ContractBLL.GetContractMastDataTable(true);
            mast.Rows[0]["SC_NO"] = "PQ-SC1"; mast.Rows[0]["SC_CONT_NAME"] = "Terms contract"; mast.Rows[0]["SC_TOTAL_AMT"] = 1000m;
            DataTable pay = ContractBLL.GetPaymentModeDataTable(false);
            // Only the percent, amount and date columns are filled; 30% and 70% of the total 1000
            // give the amounts 300 and 700 that Percents reads back.
            pay.Rows.Add(null, null, null, 30.0, 300m, DateTime.Today.AddDays(10));
            pay.Rows.Add(null, null, null, 70.0, 700m, DateTime.Today.AddDays(40));
            Assert.True(ContractBLL.Save(mast, pay, null, "admin"));

            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Without a contract the list shows its empty row and nothing to delete.
                client.Get(List);
                Assert.Contains("name=\"ctl02$btnDelete\" value=\"删除\" disabled=\"disabled\"", client.Html);

                // The No parameter selects the contract whose terms are listed.
                client.Get(List + "&No=PQ-SC1");
                Assert.Equal(new[] { "30/300.00", "70/700.00" }, Percents(client.Html));
                Assert.Contains("AddPaymentQuomodo.ascx", client.Html);   // the add button opens its dialog

                // Edit the second term: the form opens with its values; the code's checks hold.
                client.Post(new Dictionary<string, string> { { "ctl02$gv_Payment$ctl03$ibtnEdit.x", "1" }, { "ctl02$gv_Payment$ctl03$ibtnEdit.y", "1" } });
                // ctl03 is the grid's second data row (ctl02 the first), and the .x/.y pair is how
                // an image button's click is posted; the form takes the grid's place, so the
                // grid's id is gone.
                Assert.Contains("value=\"70\" name=\"ctl02$AddPaymentQuomodo1$txt_SCP_PAY_PERC\"", client.Html);
                Assert.DoesNotContain("ctl02_gv_Payment", client.Html);
                // An empty percent and then 0 each fail a different check; a past date fails the
                // date check even with a valid percent.
                client.Post(new Dictionary<string, string> { { "ctl02$AddPaymentQuomodo1$txt_SCP_PAY_PERC", "" }, { "ctl02$AddPaymentQuomodo1$btn_Save", "保存" } });
                Assert.Equal("输入付款百分比错误.", Alert(client.Html));
                client.Post(new Dictionary<string, string> { { "ctl02$AddPaymentQuomodo1$txt_SCP_PAY_PERC", "0" }, { "ctl02$AddPaymentQuomodo1$btn_Save", "保存" } });
                Assert.Equal("输入付款百分比大于0", Alert(client.Html));
                client.Post(new Dictionary<string, string> { { "ctl02$AddPaymentQuomodo1$txt_SCP_PAY_PERC", "70" },
                    { "ctl02$AddPaymentQuomodo1$txt_SCP_PAY_DT", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") }, { "ctl02$AddPaymentQuomodo1$btn_Save", "保存" } });
                Assert.Equal("付款日期不能小于当前日期.", Alert(client.Html));
                // Cancel returns to the list with both terms unchanged, as none of the failed
                // saves wrote anything.
                client.Post(new Dictionary<string, string> { { "ctl02$AddPaymentQuomodo1$btn_Cancel", "取消" } });
                Assert.Equal(new[] { "30/300.00", "70/700.00" }, Percents(client.Html));

                // Delete the first term from the list.
                client.Post(new Dictionary<string, string> { { "ctl02$gv_Payment$ctl02$chkSelect", "on" }, { "ctl02$btnDelete", "删除" } });
                // Ticking ctl02 selects the first row, so only the 70% term remains.
                Assert.Equal(new[] { "70/700.00" }, Percents(client.Html));
            }
        }
    }
}
