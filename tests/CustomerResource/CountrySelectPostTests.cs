/*
 * Saves three customer forms as a browser would after their scripts put the country with value 1
 * into the country select. The forms are the new-customer form and a customer's personal and
 * business detail pages. Save loads the page first so the client holds its form, sets ddlCountry
 * and btnSave under the control's name prefix, and requires an OK status. The results are read
 * back from the CUST table.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The new-customer form (CreateCustomer) and a customer's personal and business details (PersonalInfoNew,
    /// Business) saved with the country their page script puts into the country select (中国, 1), as a browser posts them.
    /// </summary>
    [Collection("site")]
    public class CountrySelectPostTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        /// <summary>
        /// The content-placeholder prefix under which the detail pages' control fields are named.
        /// </summary>
        private const string Details = "ctl00$ContentPlaceHolder1$";
        private readonly SiteFixture site;

        public CountrySelectPostTests(SiteFixture site)
        {
            this.site = site;
        }

        private static void Save(WebFormsClient client, string page, string uc, Dictionary<string, string> form)
        {
            client.Get(page);
            // The prefix is the control's naming path, so Details + "CustPersonalInfo1$" gives
            // ctl00$ContentPlaceHolder1$CustPersonalInfo1$ddlCountry.
            form[uc + "ddlCountry"] = "1";
            form[uc + "btnSave"] = "x";
            client.Post(form);
            // An OK status alone only rules out failed requests; the callers check the saved data
            // and messages.
            Assert.Equal(HttpStatusCode.OK, client.Status);
        }

        [Fact]
        public void FormsWithTheScriptFilledCountry_AreSaved()
        {
            string name = "国" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Save(client, "CustomerResource/CustomerManage/CreateCustomer.aspx", "CreateCustomer1$", new Dictionary<string, string> {
                    { "CreateCustomer1$txtName", name }, { "CreateCustomer1$txtLinkman", name }, { "CreateCustomer1$txtCustPhone", "0755-7" },
                    { "CreateCustomer1$txtLinkmanPhone", "0755-7" }, { "CreateCustomer1$hdnCountry", "中国" }, { "CreateCustomer1$txtAddress", "科技园7号" } });
                // Exactly one CUST row must carry the unique name: the save went through once.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST WHERE CUS_NM_LINE = N'" + name + "'")));

                string key = CustomerDetailsTests.NewCustomer(name + "乙");
                Save(client, "CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT", Details + "CustPersonalInfo1$",
                    new Dictionary<string, string> { { Details + "CustPersonalInfo1$txtEmail", "p" + key + "@crm.cn" } });
                Assert.Contains("alert('更新工作室记录成功！')", client.Html);
                Save(client, "CustomerResource/CustomerManage/Business.aspx?CustKey=" + key + "&Status=EDIT", Details + "CustBusinessInfo1$",
                    new Dictionary<string, string> { { Details + "CustBusinessInfo1$txtEmail", "b" + key + "@crm.cn" } });
                Assert.Contains("alert('更新工作室记录成功！')", client.Html);
                // After both saves, CUS_EMAIL holds the address posted from the business form.
                Assert.Equal("b" + key + "@crm.cn", db.ExecuteScalar("SELECT CUS_EMAIL FROM CUST WHERE CUST_KEY = '" + key + "'"));
            }
        }
    }
}
