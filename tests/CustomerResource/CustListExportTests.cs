using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The customer list export (CustListExport, opened from CustExport with its condition): the chosen
    /// columns of the chosen customers, as tab-separated text under an Excel type.
    /// </summary>
    [Collection("site")]
    public class CustListExportTests
    {
        private readonly SiteFixture site;

        public CustListExportTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ChosenColumnsOfTheChosenCustomers_AreExported()
        {
            string name = "导" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string first = CreateCustomerTests.NewCustomer(client, name + "甲", "0755-83");
                string second = CreateCustomerTests.NewCustomer(client, name + "乙", "0755-84");
                CreateCustomerTests.NewCustomer(client, name + "丙", "0755-85");

                // The list page (CustExport) lists the three by a saved query and hands on the condition of the two chosen.
                string query = CustomerListTests.NameQuery(client, name);
                client.Get("SystemSetting/CustExport.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = CustomerListTests.Grid(client.Html);
                client.Post(new Dictionary<string, string> { { CustomerListTests.Box(grid, first), "on" }, { CustomerListTests.Box(grid, second), "on" }, { "btnExport", "导出" } });

                client.Get("CustomerResource/CustListExport.aspx");
                MatchCollection boxes = Regex.Matches(client.Html, "name=\"([^\"]*chkSelect)\"");
                Assert.Equal(3, boxes.Count);   // the columns of My customers (program 10010): name, phone, created

                // Two of them (name, phone), of the two customers chosen on the list page.
                client.Post(new Dictionary<string, string> {
                    { boxes[0].Groups[1].Value, "on" }, { boxes[1].Groups[1].Value, "on" }, { "btnConfirm", "导出" } });
                Assert.Contains("\t=\"0755-83\"\t", client.Html);
                Assert.Contains("\t=\"0755-84\"\t", client.Html);
                Assert.DoesNotContain("0755-85", client.Html);
            }
        }
    }
}
