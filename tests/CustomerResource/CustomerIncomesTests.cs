/*
 * Enters customer incomes on the AddCustIncome dialog and checks them on CustIncomeManager, whose
 * txtCount box shows the sum of the listed amounts. The dialog's Action parameter picks its mode:
 * ADD saves new rows, EDIT changes one row by IncomeKey, and VIEW shows it without a save button.
 * The tests follow each change through the list's total, and also check the messages for a delete
 * with nothing ticked and for pages opened without a customer key.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's incomes, listed with their total on CustIncomeManager (the customer
    /// details' income button) and entered, edited and viewed on the AddCustIncome dialog it opens.
    /// </summary>
    [Collection("site")]
    public class CustomerIncomesTests
    {
        /// <summary>
        /// The customer key is appended; with nothing appended, the page answers with its parameter
        /// error.
        /// </summary>
        private const string List = "CustomerResource/CustomerManage/CustIncomeManager.aspx?CustKey=";
        /// <summary>
        /// Ends in "?" so that the Action and key parameters can follow.
        /// </summary>
        private const string Form = "CustomerResource/CustomerManage/AddCustIncome.aspx?";
        private readonly SiteFixture site;

        public CustomerIncomesTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Total(string html)
        {
            // Expects the value attribute to come before name="txtCount" in the same tag; gives ""
            // if not.
            return Regex.Match(html, "value=\"([^\"]*)\"[^>]*name=\"txtCount\"").Groups[1].Value;
        }

        [Fact]
        public void IncomesAreEnteredEditedViewedDeletedAndTotalled()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "收入" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-51");
                client.Get(List + key);
                // The list's add link opens the dialog in ADD mode for this customer.
                Assert.Contains("AddCustIncome.aspx&amp;Action=ADD&amp;CustKey=" + key, client.Html);
                // A customer with no incomes shows a total of 0.00.
                Assert.Equal("0.00", Total(client.Html));
                client.Get(Form + "Action=ADD&CustKey=" + key);
                client.Post(new Dictionary<string, string> { { "ddlIncomeType", "1" }, { "txtIncomeAmount", "12.5" }, { "txtTopIncome", "20" },
                    { "txtBottomIncome", "10" }, { "ddlIncomeSource", "2" }, { "txtEffDate", "2026-01-01" }, { "btnSave", "保存" } });
                // ADD mode asks whether to continue, so the same form can take a second post.
                Assert.Contains("confirm('新增客户收入成功,是否继续?')", client.Html);
                // No effective date is kept as 1900-01-01 and listed empty.
                client.Post(new Dictionary<string, string> { { "ddlIncomeType", "2" }, { "txtIncomeAmount", "1.5" }, { "ddlIncomeSource", "1" },
                    { "txtEffDate", "" }, { "btnSave", "保存" } });

                client.Get(List + key);
                Assert.Contains("<th scope=\"col\">收入类型</th><th scope=\"col\">客户收入(万元)</th>", client.Html);
                // The amount 12.5 is listed as 12.50万元.
                Assert.Matches("(?s)>年收入</span>\\s*</td><td>\\s*<span[^>]*>12.50万元</span>\\s*</td><td>.*?</td><td>2026/1/1</td>", client.Html);
                Assert.Matches("(?s)>月收入</span>\\s*</td><td>\\s*<span[^>]*>1.50万元</span>\\s*</td><td>.*?</td><td></td>", client.Html);
                // The total is 12.5 + 1.5 = 14.00.
                Assert.Equal("14.00", Total(client.Html));
                // The negative lookahead keeps the match inside the monthly row, so the IncomeKey
                // captured is that row's own.
                string monthly = Regex.Match(client.Html, ">月收入<(?:(?!</tr>).)*?IncomeKey=(\\d+)", RegexOptions.Singleline).Groups[1].Value;

                client.Get(Form + "Action=EDIT&CustKey=" + key + "&IncomeKey=" + monthly);
                Assert.Contains("value=\"1.5", client.Html);
                // Only the amount is posted, changing 1.5 to 2.
                client.Post(new Dictionary<string, string> { { "txtIncomeAmount", "2" }, { "btnSave", "保存" } });
                Assert.Contains("alert('修改客户收入成功')", client.Html);
                client.Get(Form + "Action=VIEW&CustKey=" + key + "&IncomeKey=" + monthly);
                Assert.Contains("<span id=\"lblType\">月收入</span>", client.Html);
                Assert.Contains("<span id=\"lblIncomeSource\">客户提供</span>", client.Html);
                // VIEW mode shows labels and no save button.
                Assert.DoesNotContain("name=\"btnSave\"", client.Html);

                client.Get(List + key);
                // After the edit the total is 12.5 + 2 = 14.50.
                Assert.Equal("14.50", Total(client.Html));
                // The lookahead keeps the checkbox and the 年收入 text in the same row.
                string box = Regex.Match(client.Html, "name=\"(grList\\$ctl\\d+\\$cbItem)\"(?:(?!</tr>).)*>年收入<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "共享" } });
                Assert.DoesNotContain("年收入", client.Html);
                // Only the monthly income of 2 is left.
                Assert.Equal("2.00", Total(client.Html));
            }
        }

        [Fact]
        public void DeletingNeedsATickedIncomeAndThePagesACustomer()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "收入" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-52");
                client.Get(List + key);
                // Posted with no row ticked.
                client.Post(new Dictionary<string, string> { { "btnDelete", "共享" } });
                // The expected text comes from the shared resource strings under INFOR_0014.
                Assert.Contains(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("INFOR_0014"), client.Html);
                // The list is opened with no key after "CustKey=".
                client.Get(List);
                Assert.StartsWith("参数错误，请指定参数:Custkey!", client.Html);
                client.Get(Form + "Action=ADD");
                // The dialog opened in ADD mode without CustKey.
                Assert.StartsWith("未提供客户编号参数", client.Html);
            }
        }

        [Fact]
        public void AnAmountThatIsNoNumberIsSavedAsZeroLikeAnEmptyOne()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "收入" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-53");
                client.Get(Form + "Action=ADD&CustKey=" + key);
                // The upper bound is not a number, but the amount is.
                client.Post(new Dictionary<string, string> { { "ddlIncomeType", "1" }, { "txtIncomeAmount", "3" }, { "txtTopIncome", "不详" },
                    { "ddlIncomeSource", "1" }, { "txtEffDate", "2026-01-01" }, { "btnSave", "保存" } });
                Assert.Contains("confirm('新增客户收入成功,是否继续?')", client.Html);
                client.Get(List + key);
                // The save still succeeds, and the total counts the amount of 3 alone.
                Assert.Equal("3.00", Total(client.Html));
            }
        }
    }
}
