/*
 * Checks the business-customer page Business.aspx in EDIT mode, whose fields sit inside the
 * CustBusinessInfo1 control. The test creates a customer and posts e-mail, local staff count and
 * lead bank. It then checks that they landed in CUST and CUST_NON_PERS and that the page shows
 * them when reopened.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A business customer's details (CustomerManage/Business, hosting CustomerCustBusinessInfo):
    /// the customer's row and the company particulars saved, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerBusinessDetailsTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        /// <summary>
        /// The control's fields carry the master page's content placeholder and the control id as a
        /// name prefix. Every field name below starts with it.
        /// </summary>
        private const string Uc = "ctl00$ContentPlaceHolder1$CustBusinessInfo1$";
        private readonly SiteFixture site;

        public CustomerBusinessDetailsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Value(string html, string name)
        {
            // Finds the input tag with exactly this name (the name is regex-escaped), then returns
            // its value attribute. The result is empty when either is missing.
            Match m = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            return Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void Business_SavesTheCustomerAndTheCompanyParticulars()
        {
            string name = "企" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerDetailsTests.NewCustomer(name);
                client.Get("CustomerResource/CustomerManage/Business.aspx?CustKey=" + key + "&Status=EDIT");
                Assert.Equal(key, Value(client.Html, Uc + "txtCustID"));
                // Only these fields and the control's save button are posted.
                client.Post(new Dictionary<string, string> { { Uc + "txtEmail", key + "@crm.cn" }, { Uc + "txtEmpNm", "25" }, { Uc + "txtBank", "招商银行" }, { Uc + "btnSave", "x" } });
                Assert.Contains("alert('更新工作室记录成功！')", client.Html);
                // Concatenates the three saved values with '|' from the joined customer and
                // company rows, so a single scalar checks all of them. CAST turns the staff count
                // into text, so 25 reads as "25".
                Assert.Equal(key + "@crm.cn|25|招商银行", db.ExecuteScalar("SELECT CUS_EMAIL + '|' + CAST(NP_NO_LOCALEMP AS VARCHAR) + '|' + NP_LEAD_BANK_NM FROM CUST JOIN CUST_NON_PERS ON NP_CUST_KEY = CUST_KEY WHERE CUST_KEY = '" + key + "'"));

                client.Get("CustomerResource/CustomerManage/Business.aspx?CustKey=" + key + "&Status=EDIT");
                // Reopening the page shows the saved values in their inputs.
                Assert.Equal(key + "@crm.cn", Value(client.Html, Uc + "txtEmail"));
                Assert.Equal("25", Value(client.Html, Uc + "txtEmpNm"));
            }
        }
    }
}
