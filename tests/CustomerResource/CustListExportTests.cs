using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// 070: the customer list export (CustListExport, opened from 068's CustExport with its condition): the chosen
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
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=2");
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
                client.Get("SystemSetting/CustExport.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvCustList\".*?</table>", RegexOptions.Singleline).Value;
                Dictionary<string, string> export = new Dictionary<string, string> { { "btnExport", "导出" } };
                foreach (string key in new[] { first, second })
                {
                    string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + key + ".*?</tr>", RegexOptions.Singleline).Value;
                    export[Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value] = "on";
                }
                client.Post(export);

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
