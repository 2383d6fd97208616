/*
 * Creates a customer, a new province and a city under country 1, finds their ids through the
 * AutoCompleteAsyn lookups, and posts them in the ComplainInfo hidden fields. The complaint-type
 * postback must return the BindDDl call with the hidden province kept. The save must store the
 * same province and city on the complaint.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerService
{
    /// <summary>
    /// ComplainInfo: after the complaint type's postback the page calls its BindDDl, which asks the host again for the
    /// province and city lists of the choice the hidden fields keep and selects it; the complaint is saved with that
    /// province and city, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ComplainRegionTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ComplainRegionTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ComplaintTypeChange_RebindsTheProvinceAndCityLists_AndTheComplaintKeepsThem()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The customer gives the complaint a custkey to open with.
                string cust = CustomerCardTests.NewCustomer(client, "诉" + tag, "张" + tag, "81000051");
                client.Get("SystemSetting/ProvinceInfo.aspx?key=&countryID=1");
                // Row ctl02 of the grid takes the new province name; the tag makes it findable in
                // the lookup below.
                client.Post(new Dictionary<string, string> { { "ddlCountry", "1" }, { "gbProvinceInfo$ctl02$txtLangData", "省" + tag }, { "btnSave", "保存" } });
                // the lists BindDDl asks the host for hold the province and city entered
                string province = Regex.Match(client.Get("AutoCompleteAsyn.aspx?type=getprovinces&words=1"), "\"itemid\":\"(\\d+)\",\"text\":\"省" + tag + "\"").Groups[1].Value;
                client.Get("SystemSetting/CityInfo.aspx?key=&countryID=1&provinceID=" + province);
                client.Post(new Dictionary<string, string> { { "gbCityInfo$ctl02$txtLangData", "市" + tag }, { "btnSave", "保存" } });
                // The city lookup takes the province id as its words parameter. An empty match
                // would mean the city is not listed.
                string city = Regex.Match(client.Get("AutoCompleteAsyn.aspx?type=getcities&words=" + province), "\"itemid\":\"(\\d+)\",\"text\":\"市" + tag + "\"").Groups[1].Value;
                Assert.NotEqual("", city);

                client.Get("CustomerService/ComplainInfo.aspx?op=new&custkey=" + cust);
                Assert.Contains("function BindDDl()", client.Html);
                Dictionary<string, string> region = new Dictionary<string, string> { { "hdnCountry", "1" }, { "hdnProvince", province }, { "hdnCity", city }, { "ddlComplaintType", "1" }, { "ddlStatus", "1" } };
                // Each post is a separate form post that must carry the hidden fields, so the same
                // region values go with both.
                client.Post(new Dictionary<string, string>(region) { { "__EVENTTARGET", "ddlComplaintType" } });
                Assert.Contains("<script>BindDDl()</script>", client.Html);
                Assert.Matches("name=\"hdnProvince\"[^>]*value=\"" + province + "\"", client.Html);
                client.Post(new Dictionary<string, string>(region) { { "ddlObjectType", "1" }, { "ddlSource", "1" }, { "txtSubject", "诉" + tag }, { "txtObject", "售后部" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功", client.Html);
                // Both codes are joined in SQL as province|city, for example 35|412, and compared
                // with the ids found above.
                Assert.Equal(province + "|" + city, Convert.ToString(db.ExecuteScalar("SELECT CAST(CLP_PROVINCE_CD AS nvarchar(10)) + '|' + CAST(CLP_CITY_CD AS nvarchar(10)) FROM COMPLAINT WHERE CLP_SUBJECT = N'诉" + tag + "'")));
            }
        }
    }
}
