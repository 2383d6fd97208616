/*
 * Checks the birthday report's month-day filter. Each test creates a new customer, adds contacts
 * with known birthdays, then posts date ranges and looks for the contact names. Names carry a
 * random part so rows from other runs never match. Search reloads the page before every post, so
 * each search starts from a fresh form.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The customer birthdays report (Reports/BirthdayCustList.aspx) over customers and contacts entered on
    /// CreateCustomer and AddCustomerContact.</summary>
    [Collection("site")]
    public class BirthdayCustListTests
    {
        private readonly SiteFixture site;

        public BirthdayCustListTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(WebFormsClient client, string start, string end)
        {
            client.Get("Reports/BirthdayCustList.aspx");
            // Start and end are posted exactly as given, without a year, in whichever month-day
            // form the test uses.
            return client.Post(new Dictionary<string, string> { { "txtStartDT", start }, { "txtEndDT", end }, { "btnSearch", "x" } });
        }

        [Fact]
        public void BirthdayCustList_ListsTheContactsBornInTheMonthDayRange()
        {
            string name = "BD" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-21");
                CustomerContactTests.SaveNew(client, cust, new Dictionary<string, string> { { "txtName", name + "-feb" }, { "rblSex", "1" }, { "txtBirthday", "1980-02-14" } });
                CustomerContactTests.SaveNew(client, cust, new Dictionary<string, string> { { "txtName", name + "-dec" }, { "rblSex", "0" }, { "txtBirthday", "1985-12-30" } });

                string html = Search(client, "2-1", "2-28");
                // In a matching row the customer cell comes before the contact cell. The range 2-1
                // to 2-28 takes the 14 February contact and leaves out the 30 December one.
                Assert.Matches("<td>" + name + "</td>.*<td>" + name + "-feb</td>", html);
                Assert.DoesNotContain(name + "-dec", html);

                // A range past the new year (12-15 to 2-20) holds both, in month-day order.
                Assert.Matches(name + "-feb[\\s\\S]*" + name + "-dec", Search(client, "12/15", "2/20"));
                // Here slashes separate month and day. 3-1 to 11-30 lies between both birthdays,
                // so not even the customer name appears.
                Assert.DoesNotContain(name, Search(client, "3-1", "11-30"));
            }
        }

        [Fact]
        public void BirthdayCustList_TakesMonthDaysWrittenWithoutSeparator()
        {
            string name = "BN" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-22");
                CustomerContactTests.SaveNew(client, cust, new Dictionary<string, string> { { "txtName", name + "-mar" }, { "rblSex", "1" }, { "txtBirthday", "1982-03-05" } });

                // Four-digit MMDD: 0301 to 0331 holds 5 March, while 0401 to 0430 does not.
                string html = Search(client, "0301", "0331");
                Assert.Contains("<td>" + name + "-mar</td>", html);
                Assert.DoesNotContain(name + "-mar", Search(client, "0401", "0430"));
            }
        }
    }
}
