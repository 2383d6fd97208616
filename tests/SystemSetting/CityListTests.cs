/*
 * Every test works on a province it creates through ProvinceInfoTests.NewProvince, so the city
 * list starts empty and no names are shared with other tests. NewCity builds the CityInfo query
 * for a new city of that province. Save opens CityInfo and posts a name and zip. List reloads
 * CityList filtered to the province by an auto-postback of its dropdown, and Names reads the city
 * names back in grid order. The last test adds a country on CountryInfo and checks that pages
 * across the site list it by its name rather than its language key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>CityList with the CityInfo dialog it opens: the cities of a country's province, named per
    /// language (DICT_CITIES.CITY holds the language key), are added, edited and deleted.</summary>
    [Collection("site")]
    public class CityListTests
    {
        private readonly SiteFixture site;

        public CityListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A province of its own, without cities, under the seeded country, entered on ProvinceInfo.</summary>
        private static string Province(WebFormsClient client)
        {
            // Country 1 is taken to exist in the seeded data; the GUID suffix keeps the province
            // name unique.
            return ProvinceInfoTests.NewProvince(client, "1", "省" + Guid.NewGuid().ToString("N").Substring(0, 8));
        }

        private static string NewCity(string province)
        {
            // CityInfo needs both country and province, so the country is read from
            // DICT_PROVINCES, e.g. "key=&countryID=1&provinceID=42"; the empty key means a new
            // city.
            return "key=&countryID=" + SqlHelper.GetInstance().ExecuteScalar("SELECT COUNTRY_ID FROM DICT_PROVINCES WHERE PROVINCE_ID = " + province) + "&provinceID=" + province;
        }

        /// <summary>The simplified-Chinese column of the list's grid.</summary>
        private static string[] Names(string html)
        {
            // Each name is the cell right after the one holding lblCityLanID, taken in the grid's
            // order.
            return Regex.Matches(html, "lblCityLanID\"[^>]*>[^<]*</span>\\s*</td><td[^>]*>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        internal static string Save(WebFormsClient client, string query, string name, string zip)
        {
            client.Get("SystemSetting/CityInfo.aspx?" + query);
            // gbCityInfo$ctl02$txtLangData is the dialog's first language name box; the reply HTML
            // is returned so callers can check its message.
            return client.Post(new Dictionary<string, string> { { "gbCityInfo$ctl02$txtLangData", name }, { "txtZip", zip }, { "btnSave", "保存" } });
        }

        private static string List(WebFormsClient client, string province)
        {
            client.Get("SystemSetting/CityList.aspx");
            // __EVENTTARGET marks the dropdown change as the cause of the postback, so the grid is
            // filtered to the chosen province.
            return client.Post(new Dictionary<string, string> { { "ddlProvince", province }, { "__EVENTTARGET", "ddlProvince" } });
        }

        [Fact]
        public void Cities_AreAddedEditedAndDeleted()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string province = Province(client);
                string query = NewCity(province);
                Assert.Contains("AddSuccess(\"新增成功！\")", Save(client, query, "甲市", "100001"));
                Assert.Contains("AddSuccess(\"新增成功！\")", Save(client, query, "乙市", "100002"));
                // Another city of the province with the same name is refused.
                Assert.Contains("alert('此资料已存在！')", Save(client, query, "甲市", ""));

                string html = List(client, province);
                Assert.Equal(new[] { "甲市", "乙市" }, Names(html));
                Assert.Contains("100002", html);

                // The first edit link is taken; with the order asserted above that is 甲市, which
                // then becomes 丙市.
                string id = Regex.Match(html, "CityInfo.aspx&amp;key=(\\d+)").Groups[1].Value;
                // A key alone opens the existing city for editing.
                Assert.Contains("保存成功", Save(client, "key=" + id, "丙市", "100003"));
                html = List(client, province);
                Assert.Equal(new[] { "丙市", "乙市" }, Names(html));

                // Ticks the row named ctl02, which the edit above made 丙市, so only 乙市 is left.
                html = client.Post(new Dictionary<string, string> { { "gdvCityList$ctl02$chkSelect", "on" }, { "btnDelete", "删除" } });
                Assert.Equal(new[] { "乙市" }, Names(html));
            }
        }

        [Fact]
        public void ACityWithoutANameIsNotSaved()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string province = Province(client);
                Save(client, NewCity(province), "", "100001");
                // No DICT_CITIES row may exist for the province after a save with an empty name.
                Assert.Equal("0", SqlHelper.GetInstance().ExecuteScalar("SELECT COUNT(1) FROM DICT_CITIES WHERE PROVINCE_ID = " + province).ToString());
            }
        }

        [Fact]
        public void ACountryAddedOnCountryInfo_IsListedByItsName()
        {
            string name = "国" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/CountryInfo.aspx?op=new&key=");
                client.Post(new Dictionary<string, string> { { "gbCountryInfo$ctl02$txtLangData", name }, { "txtCountryCode", "CL" }, { "btnSave", "" } });
                // DICT_COUNTRIES holds a language key, so the id is found by joining that key to
                // its MUTI_LANGUAGE value, the name just entered.
                string id = SqlHelper.GetInstance().ExecuteScalar("SELECT C.COUNTRY_ID FROM DICT_COUNTRIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.COUNTRY WHERE L.Lan_Value = N'" + name + "'").ToString();
                foreach (string page in new[] { "SystemSetting/CityList.aspx", "SystemSetting/ProvinceList.aspx", "CustomerResource/NewCustInfo.aspx",
                    "CustomerService/ComplainInfo.aspx?op=new", "CustomerService/RequestInfo.aspx?op=new", "CustomerResource/AddressInfo.aspx?op=new" })
                    Assert.Contains("<option value=\"" + id + "\">" + name + "</option>", client.Get(page));    // not its language key
                // The country name doubles as the new customer's name; the returned key opens that
                // customer's edit pages.
                string key = CustomerResource.CreateCustomerTests.NewCustomer(client, name, "0755-31");
                foreach (string page in new[] { "CreateCustomer.aspx", "NewAddress.aspx?model=new&CustId=" + key, "PersonalInfoNew.aspx?Status=EDIT&CustKey=" + key, "Business.aspx?Status=EDIT&CustKey=" + key })
                    Assert.Contains("[" + id + ", '" + name + "'", client.Get("CustomerResource/CustomerManage/" + page));    // the country list of the page script
            }
        }
    }
}
