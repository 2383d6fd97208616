/*
 * Works on a customer's other names through the name list and the name dialog: two names are
 * added, one is edited, the customer's own name is renamed through the same dialog, one name is
 * viewed and one deleted. Name builds the dialog's posted fields with the same greeting and career
 * values every time, so tests vary only the type and the name. The keys for editing, viewing and
 * deleting are read from the list's links and checkboxes after each reload.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's other names, listed on CustOtherNameList (the customer details' name
    /// button; his own name first) and entered, edited and viewed on the CustOtherNameInfo dialog.
    /// </summary>
    [Collection("site")]
    public class CustomerOtherNamesTests
    {
        private const string Dir = "CustomerResource/CustomerManage/";
        private readonly SiteFixture site;

        public CustomerOtherNamesTests(SiteFixture site)
        {
            this.site = site;
        }

        private static Dictionary<string, string> Name(string type, string name)
        {
            // btnOK is included so that the post counts as that button's click.
            return new Dictionary<string, string> { { "ddlNameType", type }, { "txtName", name }, { "ddlGreeting", "1" }, { "ddlCareer", "2" }, { "btnOK", "" } };
        }

        [Fact]
        public void OtherNamesAreEnteredEditedViewedAndDeleted()
        {
            string name = "名" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-41");
                client.Get(Dir + "CustOtherNameList.aspx?CustKey=" + key);
                Assert.Contains("CustOtherNameInfo.aspx&amp;CUSTKEY=" + key, client.Html);
                client.Get(Dir + "CustOtherNameInfo.aspx?CUSTKEY=" + key);
                client.Post(Name("1", name + "甲"));
                // The save answers with the ShowConform script; the next post goes to that
                // response and adds the second name.
                Assert.Contains("ShowConform()", client.Html);
                client.Post(Name("1", name + "乙"));

                client.Get(Dir + "CustOtherNameList.aspx?CustKey=" + key);
                // The customer's own name is the first row, labelled 本名, and its checkbox is
                // disabled.
                Assert.Matches("disabled=\"disabled\" /></span></td>.*?>本名</span></td><td>" + name + "</td>", client.Html);
                Assert.Contains(">曾用名</span></td><td>" + name + "甲</td>", client.Html);
                // Takes the CNKEY from the link in the row that ends at the second name; the
                // escaped quote &#39; closes the script argument after the customer key.
                string second = Regex.Match(client.Html, "CNKEY=(\\d+)&amp;CustKey=\\w+&#39;(?:(?!</tr>).)*>" + name + "乙<", RegexOptions.Singleline).Groups[1].Value;

                client.Get(Dir + "CustOtherNameInfo.aspx?Type=UPDATE&CNKEY=" + second + "&CustKey=" + key);
                Assert.Contains("value=\"" + name + "乙\"", client.Html);
                // Posted to the UPDATE form, this renames the second name to 丙.
                client.Post(Name("1", name + "丙"));
                Assert.Contains("ShowSaveOk()", client.Html);
                // His own name (key 0) is changed on the customer.
                client.Get(Dir + "CustOtherNameInfo.aspx?Type=UPDATE&CNKEY=0&CustKey=" + key);
                client.Post(Name("0", name + "新"));
                // The name type's link (page function ViewOtherName) opens the name's view.
                client.Get(Dir + "CustOtherNameList.aspx?CustKey=" + key);
                // The link passes the name key, type 1 and the quoted customer key to
                // ViewOtherName.
                Assert.Contains("ViewOtherName(" + second + ",1,&#39;" + key + "&#39;);", client.Html);
                Assert.Contains("linkPath=CustomerResource/CustomerManage/' + page + '&Type=VIEW&CNKEY=' + cnKey + '&CustKey=' + encodeURIComponent(custKey)", client.Html);
                client.Get(Dir + "CustOtherNameInfo.aspx?Type=VIEW&CNKEY=" + second + "&CustKey=" + key);
                // Either alternative passes: an input named txtName that carries the edited name,
                // or that value followed by disabled in the same tag.
                Assert.Matches("name=\"txtName\"[^>]*value=\"" + name + "丙\"|value=\"" + name + "丙\"[^>]*disabled", client.Html);
                Assert.DoesNotContain("name=\"btnOK\"", client.Html);

                client.Get(Dir + "CustOtherNameList.aspx?CustKey=" + key);
                // The rename under key 0 shows in the list as the customer's own name.
                Assert.Contains(">本名</span></td><td>" + name + "新</td>", client.Html);
                // Ticks the row of the first other name, so 丙 has to stay listed.
                string box = Regex.Match(client.Html, "name=\"([^\"]*chkSingleSelect)\"(?:(?!</tr>).)*>" + name + "甲<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDel", "" } });
                Assert.Contains("alert('删除成功!')", client.Html);
                Assert.DoesNotContain(name + "甲", client.Html);
                Assert.Contains(name + "丙", client.Html);
            }
        }

        [Fact]
        public void ANameIsRequiredAndDeletingNeedsATickedName()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "名" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-42");
                client.Get(Dir + "CustOtherNameInfo.aspx?CUSTKEY=" + key);
                // An empty name is refused with an alert.
                client.Post(Name("1", ""));
                Assert.Contains("alert('姓名不能为空')", client.Html);
                client.Get(Dir + "CustOtherNameList.aspx?CustKey=" + key);
                // Delete is posted with no row ticked.
                client.Post(new Dictionary<string, string> { { "btnDel", "" } });
                Assert.Contains("alert('未选择任何产品!')", client.Html);
            }
        }
    }
}
