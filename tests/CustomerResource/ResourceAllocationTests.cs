/*
 * Allocates customers to a salesman the way a user would, through a logged-in WebFormsClient. The
 * customers are chosen through a saved custom query, then an employee is entered on the allocation
 * form. NewEmployee and CustomerCardTests.NewCustomer set up the data. Choose and Allocate must
 * run in that order, because Allocate posts to the page Choose leaves open. CUST_EMP_REL is read
 * afterwards to see which pairs were written.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// Customers allocated to a salesman: chosen in the allocation list (ResourceAllocList, by a saved query of module
    /// 10030) and given to an employee entered on the employee form (ResetResourceInfo); a second allocation to the same
    /// employee refused, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ResourceAllocationTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ResourceAllocationTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Adds an employee on the employee form with a login made unique by a Guid part. It then
        /// reads the new employee's key from USERS by that login. The same password fills both
        /// fields, and department and group 1 are chosen.
        /// </summary>
        private static string NewEmployee(WebFormsClient client, string name)
        {
            string login = "ra" + Guid.NewGuid().ToString("N").Substring(0, 8);
            client.Get("SystemSetting/EmployeeInfo.aspx?op=1");
            client.Post(new Dictionary<string, string> {
                { "txtEmpName", name }, { "txtTel", "021-5555" }, { "txtEmail", login + "@example.com" }, { "txtLoginName", login },
                { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" }, { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", "1" }, { "btnSave", "保存" } });
            return Convert.ToString(db.ExecuteScalar("SELECT USER_EMP_KEY FROM USERS WHERE USER_ID = N'" + login + "'"));
        }

        /// <summary>The allocation list of the customers named so, the given one chosen, on to the allocation form.</summary>
        private static void Choose(WebFormsClient client, string name, string customer)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=10030");
            // Saves a query named after the name part, with that text in the first condition
            // column and that column shown, so the query returns both test customers.
            client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // The saved query's id is the value of the option whose text is the query name.
            string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
            client.Get("CustomerResource/ResourceAllocList.aspx");
            // Posting __EVENTTARGET with the list's own name does what the list's automatic
            // postback does and loads that query's rows.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
            string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvResourceAlloc\".*?</table>", RegexOptions.Singleline).Value;
            // The < after the customer name makes the cell text end there, and the tempered part
            // keeps the match inside one row.
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + customer + "<.*?</tr>", RegexOptions.Singleline).Value;
            client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*chbSelect)\"").Groups[1].Value, "on" }, { "btnReAlloc", "分配" } });
            // The allocation form shows the chosen customer in a grid with the same id, so finding
            // the customer there proves the choice was carried over.
            Assert.Contains(customer, Regex.Match(client.Html, "<table[^>]*id=\"gvResourceAlloc\".*?</table>", RegexOptions.Singleline).Value);
        }

        private static void Allocate(WebFormsClient client, string empName, string empNo)
        {
            // Posts the employee name with the hidden employee number as the selection fills it,
            // and relation type 1.
            client.Post(new Dictionary<string, string> { { "txtEmployeeName", empName }, { "hdnEmpNo", empNo }, { "ddlRelationType", "1" }, { "btnOk", "确定" } });
        }

        [Fact]
        public void Customer_IsAllocatedToAnEmployee_Once()
        {
            string name = "配" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string emp = NewEmployee(client, "销售" + name);
                string first = CustomerCardTests.NewCustomer(client, name + "甲", "甲", "86000001");
                string second = CustomerCardTests.NewCustomer(client, name + "乙", "乙", "86000002");

                Choose(client, name, name + "甲");
                Allocate(client, "销售" + name, emp);
                // A successful allocation sends the client back to the allocation list.
                Assert.EndsWith("/ResourceAllocList.aspx", client.Location.AbsolutePath);
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_CUST_KEY = '" + first + "' AND CER_EMP_NO = '" + emp + "'")));
                // The second customer is in the query's rows because it shares the name part, but
                // it was not chosen, so it gets no row.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_CUST_KEY = '" + second + "' AND CER_EMP_NO = '" + emp + "'")));

                Choose(client, name, name + "甲");
                // Choosing and allocating the same customer and employee again is refused with a
                // message quoting the customer's name.
                Allocate(client, "销售" + name, emp);
                Assert.Contains("“" + name + "甲”已是该员工负责的客户！", client.Html);
            }
        }
    }
}
