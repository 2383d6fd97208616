/*
 * Checks saving a personal customer's details page over HTTP and reads the results back from the
 * customer, personal and reminder tables. Each test creates its customers through NewCustomer,
 * opens PersonalInfoNew in EDIT mode, posts fields prefixed with Uc, and looks for the page's
 * success or failure alert. Value reads an input's current value from the HTML, which also checks
 * what BROWSE mode shows. The tests cover two customers saved in turn, the contact cycle with its
 * reminder, a 29 February birthday, and a customer removed by a second session before the save.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A personal customer's details (CustomerManage/PersonalInfoNew, hosting CustInfoCustPersonalInfo):
    /// the customer's row and his particulars saved, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerDetailsTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        /// <summary>
        /// The nested naming-container prefix that the details control's fields carry in posted
        /// names.
        /// </summary>
        private const string Uc = "ctl00$ContentPlaceHolder1$CustPersonalInfo1$";
        private readonly SiteFixture site;

        public CustomerDetailsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Value(string html, string name)
        {
            Match m = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            // A missing input, or one with no value, yields an empty string rather than an
            // exception.
            return Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>A personal customer (phone 0755-30) entered on CreateCustomer by a client of its own; returns his key.</summary>
        internal static string NewCustomer(string name)
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(CreateCustomerTests.BaseUrl))
                return CreateCustomerTests.NewCustomer(client, name, "0755-30");
        }

        [Fact]
        public void PersonalInfo_SavesTheCustomerAndHisParticulars()
        {
            string name = "详" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = NewCustomer(name + "甲");
                string second = NewCustomer(name + "乙");
                // Editing two customers in turn shows that each save lands on its own row.
                foreach (string key in new[] { first, second })
                {
                    client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT");
                    Assert.Equal(key, Value(client.Html, Uc + "txtCustID"));
                    client.Post(new Dictionary<string, string> { { Uc + "txtEmail", key + "@crm.cn" }, { Uc + "txtOccup", "教师" + key }, { Uc + "btnSave", "x" } });
                    Assert.Contains("alert('更新工作室记录成功！')", client.Html);
                }
                // The name and phone come from creation and the e-mail from the save, so the save
                // leaves the other columns as they were.
                Assert.Equal(name + "甲|" + first + "@crm.cn|0755-30", db.ExecuteScalar("SELECT CUS_NM_LINE + '|' + CUS_EMAIL + '|' + CUS_PHONE_NO FROM CUST WHERE CUST_KEY = '" + first + "'"));
                Assert.Equal("教师" + second, db.ExecuteScalar("SELECT PER_EMP_OCCUP FROM CUST_PERS WHERE PER_CUST_KEY = '" + second + "'"));

                client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + first + "&Status=BROWSE");
                Assert.Equal(first + "@crm.cn", Value(client.Html, Uc + "txtEmail"));
                Assert.Equal("教师" + first, Value(client.Html, Uc + "txtOccup"));
                Assert.DoesNotContain("name=\"" + Uc + "btnSave\"", client.Html);     // browsing shows no save
            }
        }

        [Fact]
        public void PersonalInfo_SetsTheContactCycleAndItsReminder()
        {
            string key = NewCustomer("周" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT");
                // The contact-cycle list offers option 3, the one-week term.
                Assert.Contains("<option value=\"3\">一周</option>", client.Html);
                client.Post(new Dictionary<string, string> { { Uc + "ddlLnkTerm", "3" }, { Uc + "btnSave", "x" } });
                Assert.Contains("alert('更新工作室记录成功！')", client.Html);
                client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT");
                Assert.Contains("<option selected=\"selected\" value=\"3\">一周</option>", client.Html);
                // Choosing the one-week cycle is expected to set the reminder seven days after
                // today; only the date part is compared.
                Assert.Equal(DateTime.Now.Date.AddDays(7), Convert.ToDateTime(db.ExecuteScalar("SELECT RMD_TRUE_DT FROM SYS_REMIND WHERE RMD_TYPE = 6 AND RMD_CUSK_KEY = N'" + key + "'")).Date);
            }
        }

        [Fact]
        public void PersonalInfo_ABirthdayOn29FebruaryIsSavedWithItsReminder()
        {
            string key = NewCustomer("闰" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT");
                client.Post(new Dictionary<string, string> { { Uc + "txtBirthDay", "2000-2-29" }, { Uc + "btnSave", "x" } });
                Assert.Contains("alert('更新工作室记录成功！')", client.Html);
                int year = DateTime.Now.Year;
                // The reminder falls in the current year. When February has 28 days, DaysInMonth
                // gives 28 and the reminder is expected on 28 February; in a leap year it stays on
                // the 29th.
                Assert.Equal(new DateTime(year, 2, DateTime.DaysInMonth(year, 2)), Convert.ToDateTime(db.ExecuteScalar("SELECT RMD_TRUE_DT FROM SYS_REMIND WHERE RMD_TYPE = 0 AND RMD_CUSK_KEY = N'" + key + "'")).Date);
            }
        }

        [Fact]
        public void PersonalInfo_ACustomerDeletedMeanwhileIsNotReportedSaved()
        {
            string name = "删" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string key = NewCustomer(name);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            using (WebFormsClient other = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/CustomerManage/PersonalInfoNew.aspx?CustKey=" + key + "&Status=EDIT");
                string query = CustomerListTests.NameQuery(other, name);     // the customer deleted on CustInfoList meanwhile
                other.Get("CustomerResource/CustInfoList.aspx");
                // Posting __EVENTTARGET as drpAllSearch raises that list's change event with the
                // name query, which puts the customer in the grid for the delete below.
                other.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                other.Post(new Dictionary<string, string> { { CustomerListTests.Box(CustomerListTests.Grid(other.Html), name), "on" }, { "btnDelete", "删除" } });
                // The first session then saves a page whose customer no longer exists.
                client.Post(new Dictionary<string, string> { { Uc + "btnSave", "x" } });
                Assert.Contains("alert('更新工作室记录失败！')", client.Html);
            }
        }
    }
}
