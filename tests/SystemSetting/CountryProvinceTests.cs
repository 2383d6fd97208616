/*
 * Drives the country and province pages over HTTP and checks each outcome both in the returned
 * HTML and in the database through the shared SqlHelper. NewCountry fills the new-country form. Id
 * looks a country up by its name stored under language 2052. Box finds a list row's select
 * checkbox from the id the row shows, so rows can be ticked without knowing control names. The one
 * test builds two countries under a random name and edits one. It then follows the delete rule:
 * the country with a province is refused, its province is deleted on ProvinceList, and only then
 * does the country go.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>Countries (CountryList with its CountryInfo form, names per language) and provinces (ProvinceList).</summary>
    [Collection("site")]
    public class CountryProvinceTests
    {
        /// <summary>
        /// One SqlHelper shared by the static helpers, used to read the ids and counts behind the
        /// pages.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CountryProvinceTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Opens the form in new mode with an empty key, then posts the name into the first
        /// language row (ctl02) together with the code; the reply is left in client.Html for the
        /// caller to check.
        /// </summary>
        internal static void NewCountry(WebFormsClient client, string name, string code)
        {
            client.Get("SystemSetting/CountryInfo.aspx?op=new&key=");
            client.Post(new Dictionary<string, string> { { "gbCountryInfo$ctl02$txtLangData", name }, { "txtCountryCode", code }, { "btnSave", "" } });
        }

        internal static string Id(string name)
        {
            // Returns the id of the country whose language-2052 name equals name, or an empty
            // string when no country has that name, which the last check uses to prove a deletion.
            return Convert.ToString(db.ExecuteScalar("SELECT C.COUNTRY_ID FROM DICT_COUNTRIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.COUNTRY WHERE L.Lan_ID = 2052 AND L.Lan_Value = N'" + name + "'"));
        }

        private static string Box(string html, string id)
        {
            // Returns the name of the checkbox in the row whose next cell is a span holding id, or
            // an empty string when no row matches; id goes into the pattern as it is, so it is
            // expected to hold plain digits.
            return Regex.Match(html, "name=\"([^\"]*chkSelect)\"[^<]*</td><td>\\s*<span id=\"[^\"]*\">" + id + "<").Groups[1].Value;
        }

        [Fact]
        public void CountriesAreEnteredEditedAndDeleted()
        {
            // A random eight-character suffix keeps the names unique between runs, so the
            // duplicate check only meets names this test made.
            string name = "国" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The name in the user's language is required.
                NewCountry(client, "", "C1");
                Assert.Contains("<span id=\"gbCountryInfo_ctl02_rfvLangData\" style=\"color:Red;\">*", client.Html);

                NewCountry(client, name + "甲", "C1");
                Assert.Contains("AddSuccess(\"新增成功！\")", client.Html);
                NewCountry(client, name + "乙", "C2");
                // The same name with another code is still refused, so a duplicate is judged by
                // name alone.
                NewCountry(client, name + "甲", "C3");
                Assert.Contains("此资料已存在！", client.Html);
                string first = Id(name + "甲"), second = Id(name + "乙");

                client.Get("SystemSetting/CountryInfo.aspx?op=edit&key=" + first);
                Assert.Contains("value=\"C1\" name=\"txtCountryCode\"", client.Html);
                // ctl03 is the second language row; the rename and the new code keep the country's
                // id, which the next check proves through the new name.
                client.Post(new Dictionary<string, string> { { "gbCountryInfo$ctl02$txtLangData", name + "丙" }, { "gbCountryInfo$ctl03$txtLangData", "L" + name.Substring(1) }, { "txtCountryCode", "C9" }, { "btnSave", "" } });
                Assert.Contains("id=\"lblMsg\">保存成功！<", client.Html);
                Assert.Equal(first, Id(name + "丙"));

                client.Get("SystemSetting/CountryList.aspx");
                Assert.Contains(">" + name + "丙<", client.Html);
                // The list shows the second language's name followed by a space.
                Assert.Contains(">L" + name.Substring(1) + " <", client.Html);
                Assert.Contains(">C9<", client.Html);

                // A country with a province is kept; its province is listed under it and deleted, then the country.
                ProvinceInfoTests.NewProvince(client, second, name + "省");
                client.Get("SystemSetting/CountryList.aspx");
                // Box reads the checkbox name from the list just fetched, so the Get has to come
                // right before this Post.
                client.Post(new Dictionary<string, string> { { Box(client.Html, second), "on" }, { "btnDelete", "" } });
                Assert.Contains("已被引用，不能删除！", client.Html);
                Assert.Equal(second, Id(name + "乙"));

                client.Get("SystemSetting/ProvinceList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlCountry" }, { "ddlCountry", second } });
                // The province's id is read from the table because the test does not know it; the
                // filtered list must show it.
                string province = Convert.ToString(db.ExecuteScalar("SELECT PROVINCE_ID FROM DICT_PROVINCES WHERE COUNTRY_ID = " + second));
                Assert.Contains("\">" + province + "</span>", client.Html);
                // ddlCountry is posted again so that the postback stays on this country's
                // provinces while deleting.
                client.Post(new Dictionary<string, string> { { "ddlCountry", second }, { Box(client.Html, province), "on" }, { "btnDelete", "" } });
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM DICT_PROVINCES WHERE COUNTRY_ID = " + second)));

                client.Get("SystemSetting/CountryList.aspx");
                client.Post(new Dictionary<string, string> { { Box(client.Html, second), "on" }, { "btnDelete", "" } });
                // An empty id means the country row is gone.
                Assert.Equal("", Id(name + "乙"));
                Assert.DoesNotContain(name + "乙", client.Html);
            }
        }
    }
}
