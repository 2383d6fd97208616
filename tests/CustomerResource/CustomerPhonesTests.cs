/*
 * Adds, edits, views and deletes a customer's phones through the phone list and its dialog, and
 * checks that a phone added on the contact telephone form opens in the same dialog. The list
 * always begins with the number given when the customer was created. PhoneKey reads a phone's key
 * from its view link in the list, and that key drives the EDIT and VIEW requests. Messages from
 * the shared resources are read through ResourceText, so the assertions follow those texts.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's phones, listed on CustPhoneManager (the customer's main number first) and
    /// entered, edited and viewed on the AddCustPhone dialog it opens; deleted from the list.
    /// </summary>
    [Collection("site")]
    public class CustomerPhonesTests
    {
        private const string List = "CustomerResource/CustomerManage/CustPhoneManager.aspx?CustKey=";
        private const string Form = "CustomerResource/CustomerManage/AddCustPhone.aspx?";
        private readonly SiteFixture site;

        public CustomerPhonesTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string ResourceText(string key)
        {
            return Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString(key);
        }

        /// <summary>The phone key of the listed number.</summary>
        private static string PhoneKey(string html, string number)
        {
            // Matches the VIEW link whose text is exactly the number and returns its PhoneKey, or
            // an empty string when the number isn't listed; the customer key part matches any word
            // characters.
            return Regex.Match(html, "Action=VIEW&amp;CustKey=\\w+&amp;PhoneKey=(\\d+)&#39;[^>]*>" + number + "<").Groups[1].Value;
        }

        [Fact]
        public void PhonesAreEnteredEditedViewedAndDeleted()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "电话" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-61");
                client.Get(List + key);
                Assert.Contains("AddCustPhone.aspx&amp;Action=ADD&amp;CustKey=" + key, client.Html);
                client.Get(Form + "Action=ADD&CustKey=" + key);
                // Type 3 with only a number; the list shows it as 手机.
                client.Post(new Dictionary<string, string> { { "ddlPhoneType", "3" }, { "txtTelphon", "13800000061" }, { "btnSave", "保存" } });
                Assert.Contains("confirm('新增客户联系电话成功,是否继续?')", client.Html);
                // The second save goes to the page the first save returned and adds a type 2 phone
                // with an area code and an extension.
                client.Post(new Dictionary<string, string> { { "ddlPhoneType", "2" }, { "txtArea", "0755" }, { "txtTelphon", "26000062" },
                    { "txtPhoneExt", "8" }, { "btnSave", "保存" } });

                client.Get(List + key);
                // The customer's own number comes first and cannot be ticked for deletion.
                Assert.Matches("disabled=\"disabled\" /></span></td>.*?>0755-61</a></td><td>办公电话</td>", client.Html);
                Assert.Contains(">13800000061</a></td><td>手机</td>", client.Html);
                // Country, area code and extension follow the number; 86 is listed even though no
                // country was posted.
                Assert.Contains(">26000062</a></td><td>住宅电话</td><td>86</td><td>0755</td><td>8</td>", client.Html);
                string mobile = PhoneKey(client.Html, "13800000061");

                client.Get(Form + "Action=EDIT&CustKey=" + key + "&PhoneKey=" + mobile);
                Assert.Contains("value=\"13800000061\"", client.Html);
                // Keeps type 3 and changes only the number.
                client.Post(new Dictionary<string, string> { { "ddlPhoneType", "3" }, { "txtTelphon", "13900000061" }, { "btnSave", "保存" } });
                Assert.Contains("alert('修改客户联系电话成功')", client.Html);
                client.Get(Form + "Action=VIEW&CustKey=" + key + "&PhoneKey=" + mobile);
                Assert.Contains("<span id=\"lblTelephone\">13900000061</span>", client.Html);
                Assert.Contains("<span id=\"lblType\">手机</span>", client.Html);
                // The view shows the country as its name with the code.
                Assert.Contains("<span id=\"lblCountry\">中国(86)</span>", client.Html);

                client.Get(List + key);
                // The checkbox of the row that ends at 26000062.
                string box = Regex.Match(client.Html, "name=\"(grList\\$ctl\\d+\\$cbItem)\"(?:(?!</tr>).)*>26000062<", RegexOptions.Singleline).Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                // The success text comes from the CUST_PHONE_DELETE resource.
                Assert.Contains(ResourceText("CUST_PHONE_DELETE"), client.Html);
                Assert.DoesNotContain("26000062", client.Html);
                Assert.Contains(">13900000061</a>", client.Html);
            }
        }

        [Fact]
        public void APhoneEnteredOnContactTelInfoOpensForEditing()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "电话" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-64");
                client.Get("CustomerResource/ContactTelInfo.aspx?custkey=" + key + "&op=new");     // the form sets no SMS service
                client.Post(new Dictionary<string, string> { { "txtAreaCode", "0755" }, { "txtTel", "26000064" }, { "btnAdd", "保存" } });
                client.Get(List + key);
                // The phone added on ContactTelInfo is opened in the EDIT dialog with the key read
                // from the list.
                client.Get(Form + "Action=EDIT&CustKey=" + key + "&PhoneKey=" + PhoneKey(client.Html, "26000064"));
                Assert.Contains("value=\"26000064\"", client.Html);
            }
        }

        [Fact]
        public void DeletingNeedsATickedPhoneAndTheListACustomer()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, "电话" + Guid.NewGuid().ToString("N").Substring(0, 6), "0755-63");
                client.Get(List + key);
                client.Post(new Dictionary<string, string> { { "btnDelete", "删除" } });
                // A delete with nothing ticked answers with the INFOR_0014 resource text.
                Assert.Contains(ResourceText("INFOR_0014"), client.Html);
                // Without a key value, the list answers with an error text at the very start.
                client.Get(List);
                Assert.StartsWith("参数错误，请指定参数:Custkey!", client.Html);
            }
        }
    }
}
