/*
 * Holds the public-pool helpers, which PublicCustomerDeleteTests also uses. PublicCustomer makes a
 * customer, saves him as inactive and sets him public. ListPool saves an advanced query on the
 * name and picks it in the pool's dropdown, and Grid and Box pick out the list and a row's
 * checkbox. One test takes a customer from the pool and checks he leaves the list and goes to
 * employee 1. The other sets the salesman's limit to his current count and checks that taking is
 * refused. Both tests switch SYS_INFO 26 on and back off in finally.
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
    /// The public customers: an inactive customer given up on his card (EditCustInfo, set to public) is listed in the
    /// public pool (CustPublicList, by a saved query of module 10090) and taken back; the limit of customers per salesman
    /// refuses a taking, over HTTP.
    /// </summary>
    [Collection("site")]
    public class PublicCustomerTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Pool = "CustomerResource/CustPublicList.aspx";
        private readonly SiteFixture site;

        public PublicCustomerTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new customer made inactive on his card (the status may be changed: SYS_INFO 26) and given up to the pool.</summary>
        internal static string PublicCustomer(WebFormsClient client, string name)
        {
            // Starts from a customer made on the card; his key is also posted as the customer
            // number.
            string key = CustomerCardTests.NewCustomer(client, name, "甲", "82000001");
            string url = "CustomerResource/EditCustInfo.aspx?rmdType=&op=edit&custkey=" + key;
            client.Get(url);
            // Saves the card with status 0, posting the name and phone again, and the save must
            // succeed before he can be given up.
            client.Post(new Dictionary<string, string> { { "txtCustNo", key }, { "txtCustName", name }, { "txtTel", "82000001" }, { "drpStatus", "0" }, { "btnAdd", "" } });
            Assert.Contains("保存成功", client.Html);
            // Posted on the same page without reloading it; setting the customer public must
            // answer with CloseWindow.
            client.Post(new Dictionary<string, string> { { "btnSetPublic", "设为公共客户" } });
            Assert.Contains("CloseWindow()", client.Html);
            return key;
        }

        internal static void ListPool(WebFormsClient client, string name)
        {
            client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=10090");
            // Saves a query named after the search text, whose first condition value is also that
            // text and is shown.
            client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
            // Takes the numeric value of the dropdown option whose label is exactly the name.
            // Names are unique per run, so there is one match.
            string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
            client.Get(Pool);
            // Posting drpAllSearch as __EVENTTARGET stands in for the dropdown's change postback,
            // which runs the chosen query.
            client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
        }

        internal static string Grid(string html)
        {
            // The lazy match ends at the first </table> after gvCustList; "" if there is no such
            // grid.
            return Regex.Match(html, "<table[^>]*id=\"gvCustList\".*?</table>", RegexOptions.Singleline).Value;
        }

        /// <summary>
        /// Returns the checkbox name of the first row containing text, or "" if none. text goes
        /// into the pattern unescaped.
        /// </summary>
        internal static string Box(string grid, string text)
        {
            string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + text + ".*?</tr>", RegexOptions.Singleline).Value;
            return Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
        }

        /// <summary>
        /// Update must be pressed first, then the value is saved on the next post; the two posts
        /// rely on that order.
        /// </summary>
        private static void SetMaxCount(WebFormsClient client, string value)
        {
            client.Get("SystemSetting/CustSalesMaxCount.aspx");
            client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
            client.Post(new Dictionary<string, string> { { "txtSalesMaxCust", value }, { "btnSave", "保存" } });
        }

        [Fact]
        public void CustomerGivenUp_IsListedInThePoolAndTaken()
        {
            string name = "公" + Guid.NewGuid().ToString("N").Substring(0, 8);
            db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = N'True' WHERE SYS_ID = 26");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    string first = PublicCustomer(client, name + "甲");
                    PublicCustomer(client, name + "乙");
                    // Once given up, the customer has no CUST_EMP_REL row.
                    Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_CUST_KEY = '" + first + "'")));

                    ListPool(client, name);
                    string grid = Grid(client.Html);
                    Assert.Contains(name + "甲", grid);
                    Assert.Contains(name + "乙", grid);
                    // Ticks 甲 alone and takes him for the logged-in user.
                    client.Post(new Dictionary<string, string> { { Box(grid, name + "甲"), "on" }, { "btnAllocToYourself", "分配给自己" } });
                    grid = Grid(client.Html);
                    Assert.DoesNotContain(name + "甲", grid);
                    Assert.Contains(name + "乙", grid);
                    // Taking the customer writes "1" into CUS_EMP_ID.
                    Assert.Equal("1", Convert.ToString(db.ExecuteScalar("SELECT CUS_EMP_ID FROM CUST WHERE CUST_KEY = '" + first + "'")));
                }
            }
            finally
            {
                db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = N'False' WHERE SYS_ID = 26");
            }
        }

        [Fact]
        public void SalesmanAtHisLimit_TakesNoCustomer()
        {
            string name = "限" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Set before the try, so the finally also resets the setting if a step inside fails.
            db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = N'True' WHERE SYS_ID = 26");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                try
                {
                    string key = PublicCustomer(client, name);
                    CustomerCardTests.NewCustomer(client, name + "自", "乙", "82000002");
                    // The limit is set to the number of CUST_EMP_REL rows employee '1' holds,
                    // counted after the extra customer was made, so one more taking goes over it.
                    SetMaxCount(client, Convert.ToString(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_EMP_NO = '1'")));
                    ListPool(client, name);
                    client.Post(new Dictionary<string, string> { { Box(Grid(client.Html), name), "on" }, { "btnAllocToYourself", "分配给自己" } });
                    Assert.Contains("您负责的客户数已达上限！", client.Html);
                    // The trailing "<" anchors the match at the end of the name's text, and the
                    // customer must still be listed.
                    Assert.Contains(name + "<", Grid(client.Html));
                    // The refused customer gets no CUST_EMP_REL row.
                    Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_CUST_KEY = '" + key + "'")));
                }
                finally
                {
                    // The finally runs inside the using block, so the client is still open to post
                    // an empty limit before the setting is switched off.
                    SetMaxCount(client, "");
                    db.ExecuteNonqueryWithParam("UPDATE SYS_INFO SET SYS_VALUE = N'False' WHERE SYS_ID = 26");
                }
            }
        }
    }
}
