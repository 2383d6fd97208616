using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// 051: a customer's addresses (CustomerManage/AddressInfo with AddressProperty): the main one of the customer
    /// and further ones, which can be deleted, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerAddressTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerAddressTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A further address (the screen that enters them, 059's NewAddress, is not in the build).</summary>
        private static void NewAddress(string custKey, string line)
        {
            db.ExecuteNonqueryWithParam("INSERT INTO CUST_ADDR (CA_CUST_KEY, CA_ADDR_TYP, CA_ADDR_CITY, CA_ADDR_LINE1) VALUES (@k, 2, N'广州', @l)",
                new SqlParameter("@k", custKey), new SqlParameter("@l", line));
        }

        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"AddressProperty1_gvAddress\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Row(string grid, string text)
        {
            foreach (Match row in Regex.Matches(grid, "<tr.*?</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(text))
                    return row.Value;
            return null;
        }

        [Fact]
        public void Addresses_ShowTheMainOneAndDeleteAFurtherOne()
        {
            string name = "址" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-21");
                NewAddress(key, name + "仓库");
                NewAddress(key, name + "门店");
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                string grid = Grid(client.Html);
                Assert.Contains("深圳科技园1号", Row(grid, "科技园1号"));          // the customer's own address, city and street
                Assert.Contains("disabled", Row(grid, "科技园1号"));              // which cannot be deleted
                Assert.Contains("住宅地址", Row(grid, name + "仓库"));

                string box = Regex.Match(Row(grid, name + "仓库"), "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "AddressProperty1$btnDelete", "x" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(name + "仓库", grid);
                Assert.Contains(name + "门店", grid);
                Assert.Contains("科技园1号", grid);
            }
        }

        [Fact]
        public void Delete_WithNothingChosen_SaysSo()
        {
            string name = "址" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-22");
                NewAddress(key, name + "仓库");
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                client.Post(new Dictionary<string, string> { { "AddressProperty1$btnDelete", "x" } });
                Assert.Contains("alert('不能删除自己的角色!')", client.Html);
                Assert.Contains(name + "仓库", Grid(client.Html));
            }
        }
    }
}
