using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The customer side of the auto-complete boxes: AutoCompleteAsyn's same-name check, and the
    /// customer's other info through the business classes as AutoCompleteAsyn calls them, on the
    /// database stand-in.
    /// </summary>
    [Collection("site")]
    public class CustomerLookupTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();

        public CustomerLookupTests(SiteFixture site) { }

        [Fact]
        public void SameCustomerNameIsFoundWithoutTheIgnoredKeywords()
        {
            // GetSameCustName: the keywords of CUST_NAME_ILG_ANALYSIS are taken out of the typed name,
            // then customers with that name key are listed.
            string word = "ilg" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string nameKey = "acme" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(CreateCustomerTests.BaseUrl))
            {
                // The keyword entered on the keyword settings, the customer on NewCustInfo with the name key its script has from the host.
                client.Get("SystemSetting/CustSearchSettings.aspx");
                client.Post(new Dictionary<string, string> { { "txtName", word }, { "btnNew", "新建" } });
                client.Get("CustomerResource/NewCustInfo.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustName", "ACME " + nameKey + " " + word }, { "hdnCustNameKey", nameKey },
                    { "txtContact", "张" }, { "txtAreaCode", "0755" }, { "txtTel", "87" + new Random().Next(100000, 999999) }, { "hdnCountry", "1" }, { "hfNewFG", "0" }, { "btnAdd", "" } });
                Assert.Contains("CloseWindow()", client.Html);
            }

            // The name as typed on the new-customer screen: other case, the keyword still in it.
            string result = new AutoCompleteAsyn().GetSameCustName(" " + nameKey.ToUpper() + " " + word.ToUpper() + " ");

            Assert.Equal("{custNameKey:\"" + nameKey + "\",Msg:\"1. ACME " + nameKey + " " + word + "\\r\\n\"}", result);
            // The keyword settings' duplicate check: the keyword is there already.
            Assert.Equal("{\"success\":\"True\"}", new AutoCompleteAsyn().CheckSearchKeywords("0," + word));
        }

        [Fact]
        public void CustomerOtherInfoHasTheOwnerTheFullAddressAndTheMainContactFirst()
        {
            // CustOtherInfo: the customer with its owner's name and full address, then its contacts.
            // The country, its province and city entered on the dictionary screens, the customer on NewCustInfo with his main contact,
            // two more contacts on AddCustomerContact, one of them deleted on MoreContactsList.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), country = "C" + tag, phone = "88" + tag, custKey;
            int city;
            using (WebFormsClient client = WebFormsClient.LoggedIn(CreateCustomerTests.BaseUrl))
            {
                SystemSetting.CountryProvinceTests.NewCountry(client, country, tag.Substring(0, 3));
                string id = SystemSetting.CountryProvinceTests.Id(country), province = SystemSetting.ProvinceInfoTests.NewProvince(client, id, country);
                SystemSetting.CityListTests.Save(client, "key=&countryID=" + id + "&provinceID=" + province, "深圳", "");
                city = Convert.ToInt32(db.ExecuteScalar("SELECT MAX(CITY_ID) FROM DICT_CITIES WHERE PROVINCE_ID=" + province));
                client.Get("CustomerResource/NewCustInfo.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustName", "客户" + tag }, { "hdnCustNameKey", "客户" + tag }, { "txtContact", "main" },
                    { "txtAreaCode", "0755" }, { "txtTel", phone }, { "ddlCountry", id }, { "ddlProvince", province }, { "ddlCity", city.ToString() }, { "hdnCountry", id },
                    { "hdnProvince", province }, { "hdnCity", city.ToString() }, { "txtAddress", "科技园路1号" }, { "hfNewFG", "0" }, { "btnAdd", "" } });
                custKey = Convert.ToString(db.ExecuteScalar("SELECT CUST_KEY FROM CUST WHERE CUS_NM_LINE = N'客户" + tag + "'"));
                foreach (string name in new[] { "other", "gone" })
                    CustomerContactTests.SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", name }, { "rblSex", "1" } });
                client.Get("CustomerResource/MoreContactsList.aspx?custkey=" + custKey);
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"gvContactList\".*?</table>", RegexOptions.Singleline).Value;
                string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*>gone<.*?</tr>", RegexOptions.Singleline).Value;
                client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*chbSelect)\"").Groups[1].Value, "on" }, { "btnDel", "删除" } });
            }

            MutiLanguageHelper.RemoveCache();   // the dictionary screens added language keys since this process read them
            Cust model = new CustBLL().SearchCustByKey(custKey);
            DataTable contacts = new CustContactManBLL().GetList(custKey);

            Assert.Equal("admin", model.EMP_NAME);
            Assert.Equal(country + country + "深圳科技园路1号", model.CUS_ADDRESS_DETAILS);
            Assert.Equal(city, model.CUS_ADDR_CITY_ID);
            Assert.Equal(2, contacts.Rows.Count);
            Assert.Equal("main", contacts.Rows[0]["CCM_NAME"]);
            Assert.Null(new CustBLL().SearchCustByKey(custKey + "X"));
            // CheckCustPhoneExists: the phone is taken, except by the customer itself (the condition the page passes).
            Assert.True(new CustBLL().CheckPhoneExists(phone, ""));
            Assert.False(new CustBLL().CheckPhoneExists(phone, " AND CUST_KEY<>N'" + custKey + "'"));
        }

        [Fact]
        public void CustomerListOfAnEmployeeWithoutTheManagersRight_HoldsHisOwnAndRelatedCustomers()
        {
            // The condition PageBase.GetCustListByAuth adds for a user who may not view all customers.
            // Employees entered on EmployeeInfo, customers on CreateCustomer, their owners added on SalesList: the employee owns the
            // first, the other employee the second, which the employee is related to too, and the third.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), own, related, other;
            string emp = SystemSetting.EmployeeListTests.NewEmployee("甲" + tag), otherEmp = SystemSetting.EmployeeListTests.NewEmployee("乙" + tag);
            using (WebFormsClient client = WebFormsClient.LoggedIn(CreateCustomerTests.BaseUrl))
            {
                own = CreateCustomerTests.NewCustomer(client, "自" + tag, "");
                related = CreateCustomerTests.NewCustomer(client, "关" + tag, "");
                other = CreateCustomerTests.NewCustomer(client, "他" + tag, "");
                foreach (string[] owner in new[] { new[] { own, emp }, new[] { related, otherEmp }, new[] { related, emp }, new[] { other, otherEmp } })
                {
                    client.Get("CustomerResource/SalesList.aspx?custkey=" + owner[0]);
                    Assert.StartsWith("SetEscOwners", SalesOwnerTests.Add(client, owner[1], "1"));
                }
            }

            string where = " CUST_KEY IN ('" + own + "','" + related + "','" + other + "') AND dbo.GetCustEmpRel(CUST_KEY,N'" + emp + "')> 0 ";
            DataTable dt = new CustBLL().GetCustListByAuth(where, " top 10 ", "CUST_KEY");

            Assert.Equal(new[] { own, related }.OrderBy(k => k), dt.Rows.Cast<DataRow>().Select(r => (string)r["CUST_KEY"]));
        }
    }
}
