using System;
using System.Collections.Generic;
using System.Data;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The province and city selects of the customer card (NewCustInfo and EditCustInfo; ComplainInfo, RequestInfo and
    /// AddressInfo share the page functions of js/Region.js): a country's provinces and a province's cities come from the
    /// AutoCompleteAsyn host as the page script asks them, and the customer is saved with the province and city chosen.
    /// </summary>
    [Collection("site")]
    public class RegionSelectTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public RegionSelectTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Id(string sql)
        {
            return Convert.ToString(db.ExecuteScalar(sql));
        }

        [Fact]
        public void ACustomerIsSavedWithTheProvinceAndCityChosenFromTheFilledLists()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // the province and its cities entered on ProvinceInfo and CityInfo
                string province = SystemSetting.ProvinceInfoTests.NewProvince(client, "1", "省" + tag);
                SystemSetting.CityListTests.Save(client, "key=&countryID=1&provinceID=" + province, "甲市" + tag, "");
                SystemSetting.CityListTests.Save(client, "key=&countryID=1&provinceID=" + province, "乙市" + tag, "");
                string city = "SELECT C.CITY_ID FROM DICT_CITIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.CITY WHERE L.Lan_ID = 2052 AND L.Lan_Value = N'";
                string first = Id(city + "甲市" + tag + "'"), second = Id(city + "乙市" + tag + "'");
                client.Get("CustomerResource/NewCustInfo.aspx");
                Assert.Contains("<script type=\"text/javascript\" src=\"../js/Region.js\">", client.Html);
                string script = client.Get("js/Region.js");
                Assert.Contains("\"../AutoCompleteAsyn.aspx?type=\" + type", script);
                Assert.Matches("function regionFill\\(type, words, selectId\\) \\{\\s*if \\(words == \"\"\\) \\{[^}]*return; \\}", script);   // no province chosen: no request (it answers 500)
                // The requests the page functions send when 中国 and then the province are chosen.
                Assert.Contains("{\"itemid\":\"" + province + "\",\"text\":\"省" + tag + "\"}", client.Get("AutoCompleteAsyn.aspx?type=getprovinces&words=1"));
                string cities = client.Get("AutoCompleteAsyn.aspx?type=getcities&words=" + province);
                Assert.Contains("{\"itemid\":\"" + first + "\",\"text\":\"甲市" + tag + "\"}", cities);
                Assert.Contains("{\"itemid\":\"" + second + "\",\"text\":\"乙市" + tag + "\"}", cities);

                client.Get("CustomerResource/NewCustInfo.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustName", "地" + tag }, { "hdnCustNameKey", "地" + tag }, { "txtContact", "张" + tag }, { "txtAreaCode", "0755" },
                    { "txtTel", "8200" + tag.Substring(0, 4) }, { "ddlCountry", "1" }, { "ddlProvince", province }, { "ddlCity", first }, { "hdnCountry", "1" }, { "hdnProvince", province },
                    { "hdnCity", first }, { "hfNewFG", "0" }, { "btnAdd", "" } });
                Assert.Contains("CloseWindow()", client.Html);
                string key = Id("SELECT CUST_KEY FROM CUST WHERE CUS_NM_LINE = N'地" + tag + "'");
                Assert.Equal(province + "|" + first, Id("SELECT CAST(CUS_ADDR_STATE_ID AS nvarchar(10)) + '|' + CAST(CUS_ADDR_CITY_ID AS nvarchar(10)) FROM CUST WHERE CUST_KEY = '" + key + "'"));

                client.Get("CustomerResource/EditCustInfo.aspx?rmdType=&op=edit&custkey=" + key);
                Assert.Contains("<option selected=\"selected\" value=\"" + first + "\">甲市" + tag + "</option>", client.Html);
                client.Post(new Dictionary<string, string> { { "txtCustNo", key }, { "ddlCity", second }, { "hdnCity", second }, { "btnAdd", "" } });
                Assert.Contains("保存成功", client.Html);
                Assert.Equal(second, Id("SELECT CUS_ADDR_CITY_ID FROM CUST WHERE CUST_KEY = '" + key + "'"));
            }
        }
    }
}
