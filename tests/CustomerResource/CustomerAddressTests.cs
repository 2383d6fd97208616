/*
 * Lists a customer's addresses on AddressInfo: the main address from creation, plus further ones
 * added through NewAddress, which returns ConfirmMessage() when a save succeeds. Grid cuts the
 * AddressProperty table out of the page, and Row picks the first row containing a given text. The
 * tests use these to check cells, follow a row's edit link, and tick a row's checkbox for
 * deletion. They also check that a delete with nothing ticked is refused, and that an edit without
 * a customer key gets an error.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's addresses (CustomerManage/AddressInfo with AddressProperty): the main one of the customer
    /// and further ones, entered and edited on NewAddress, which can be deleted, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerAddressTests
    {
        private readonly SiteFixture site;

        public CustomerAddressTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A further address, entered on NewAddress (AddressProperty's new button).</summary>
        private static void NewAddress(WebFormsClient client, string custKey, string line)
        {
            client.Get("CustomerResource/CustomerManage/NewAddress.aspx?model=new&CustId=" + custKey);
            // Address type "2", a country, province and city set through the hidden fields, and
            // postcode 510000, all of which the grid asserts match.
            client.Post(new Dictionary<string, string> { { "ddlAddrType", "2" }, { "hdnCountry", "中国" }, { "hdnProvince", "广东" },
                { "hdnCity", "广州" }, { "txtAddress", line }, { "txtPostCode", "510000" }, { "btnSave", "保存" } });
            Assert.Contains("ConfirmMessage()", client.Html);
        }

        private static string Grid(string html)
        {
            // A lazy Singleline match from the table's opening tag to its first closing tag; empty
            // if the table is missing.
            return Regex.Match(html, "<table[^>]*id=\"AddressProperty1_gvAddress\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Row(string grid, string text)
        {
            // Rows are scanned in page order, and the first containing the text wins, so the text
            // must be unique in the grid.
            foreach (Match row in Regex.Matches(grid, "<tr.*?</tr>", RegexOptions.Singleline))
                if (row.Value.Contains(text))
                    return row.Value;
            // Null when no row matches, which makes the Contains asserts that follow fail.
            return null;
        }

        [Fact]
        public void Addresses_ShowTheMainOneAndDeleteAFurtherOne()
        {
            string name = "址" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-21");
                NewAddress(client, key, name + "仓库");
                NewAddress(client, key, name + "门店");
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                string grid = Grid(client.Html);
                // The main address shows its city and street run together.
                Assert.Contains("深圳科技园1号", Row(grid, "科技园1号"));          // the customer's own address, city and street
                Assert.Contains("disabled", Row(grid, "科技园1号"));              // which cannot be deleted
                // Address type "2" is listed as 住宅地址.
                Assert.Contains("住宅地址", Row(grid, name + "仓库"));
                // Country, province, city-plus-street and postcode each sit in their own cell, in
                // this order.
                Assert.Contains("<td>中国</td><td>广东</td><td>广州" + name + "门店</td><td>510000</td>", Row(grid, name + "门店"));

                // A further address is edited on NewAddress, opened from its row.
                string addr = Regex.Match(Row(grid, name + "门店"), "AddrId=(\\d+)&amp;model=Update").Groups[1].Value;
                // The edit link on the grid has &amp; between its parameters; the dialog is opened
                // here with the customer key added.
                client.Get("CustomerResource/CustomerManage/NewAddress.aspx?AddrId=" + addr + "&model=Update&CustKey=" + key);
                Assert.Contains("value=\"" + name + "门店\"", client.Html);
                // Only the street is posted; the other fields keep what the form loaded.
                client.Post(new Dictionary<string, string> { { "txtAddress", name + "新店" }, { "btnSave", "保存" } });
                // After an edit the dialog returns true and closes itself, instead of asking to
                // continue.
                Assert.Contains("window.returnValue = true;window.close();", client.Html);
                client.Get("CustomerResource/CustomerManage/NewAddress.aspx?AddrId=" + addr + "&model=view&CustKey=" + key);
                // View mode shows the address without a save button.
                Assert.DoesNotContain("name=\"btnSave\"", client.Html);
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                grid = Grid(client.Html);
                Assert.Contains("广州" + name + "新店", grid);

                // The warehouse row's checkbox name, taken from that row alone.
                string box = Regex.Match(Row(grid, name + "仓库"), "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "AddressProperty1$btnDelete", "x" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(name + "仓库", grid);
                Assert.Contains(name + "新店", grid);
                // Only the ticked row is gone; the edited address and the main address remain.
                Assert.Contains("科技园1号", grid);
            }
        }

        [Fact]
        public void Delete_WithNothingChosen_AndAnEditWithoutItsCustomer_SaySo()
        {
            string name = "址" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-22");
                NewAddress(client, key, name + "仓库");
                client.Get("CustomerResource/CustomerManage/AddressInfo.aspx?CustId=" + key);
                // Nothing is ticked.
                client.Post(new Dictionary<string, string> { { "AddressProperty1$btnDelete", "x" } });
                Assert.Contains("alert('不能删除自己的角色!')", client.Html);
                // The refused delete leaves the grid unchanged.
                Assert.Contains(name + "仓库", Grid(client.Html));
                // The CustKey parameter is left out on purpose.
                client.Get("CustomerResource/CustomerManage/NewAddress.aspx?AddrId=1&model=Update");
                Assert.Contains("alert('客户编号错误')", client.Html);
            }
        }

        [Fact]
        public void NewAddress_ACountryWithAnApostropheKeepsTheLocationArrayWhole()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                SystemSetting.CountryProvinceTests.NewCountry(client, "O'" + tag, tag.Substring(0, 3));
                string id = SystemSetting.CountryProvinceTests.Id("O''" + tag);   // the name as a SQL literal
                string key = CreateCustomerTests.NewCustomer(client, "址" + tag, "0755-23");
                Assert.Contains("[" + id + ", 'O\\u0027" + tag + "', '", client.Get("CustomerResource/CustomerManage/NewAddress.aspx?model=new&CustId=" + key));
            }
        }
    }
}
