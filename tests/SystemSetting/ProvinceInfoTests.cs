/*
 * Saves provinces of country 1 through ProvinceInfo, naming them in the form's language grid, and
 * checks ProvinceList and the MUTI_LANGUAGE table. Save and NewProvince post the same fields.
 * NewProvince also asserts the added message and looks up the new id by name under Lan_ID 2052,
 * and other tests call it. Names carry a random six-character tag, so the duplicate check only
 * meets names from this run.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// ProvinceInfo, the province form of ProvinceList: provinces of a country entered (names per language),
    /// listed and renamed; another province of the country with the same name is refused with the code's message.
    /// </summary>
    [Collection("site")]
    public class ProvinceInfoTests
    {
        private readonly SiteFixture site;

        public ProvinceInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Always posts country 1 whatever query is given. The name goes only into row ctl02 of the
        /// language grid, and the page after the save is returned.
        /// </summary>
        private static string Save(WebFormsClient client, string query, string name)
        {
            client.Get("SystemSetting/ProvinceInfo.aspx?" + query);
            return client.Post(new Dictionary<string, string> { { "ddlCountry", "1" }, { "gbProvinceInfo$ctl02$txtLangData", name }, { "btnSave", "保存" } });
        }

        /// <summary>A province of the country entered on ProvinceInfo; its id.</summary>
        internal static string NewProvince(WebFormsClient client, string country, string name)
        {
            // An empty key opens the form for a new province of the given country.
            client.Get("SystemSetting/ProvinceInfo.aspx?key=&countryID=" + country);
            Assert.Contains("AddSuccess(\"新增成功！\")", client.Post(new Dictionary<string, string> { { "ddlCountry", country }, { "gbProvinceInfo$ctl02$txtLangData", name }, { "btnSave", "保存" } }));
            // The id is found by name alone, so the name must be unique in the table; the caller's
            // tag provides that.
            return Convert.ToString(SqlHelper.GetInstance().ExecuteScalar(
                "SELECT P.PROVINCE_ID FROM DICT_PROVINCES P INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = P.PROVINCE WHERE L.Lan_ID = 2052 AND L.Lan_Value = N'" + name + "'"));
        }

        [Fact]
        public void ProvincesAreEnteredListedAndRenamed_ADuplicateIsRefused()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("AddSuccess(\"新增成功！\")", Save(client, "key=&countryID=1", "甲" + tag));
                Assert.Contains("AddSuccess(\"新增成功！\")", Save(client, "key=&countryID=1", "乙" + tag));
                // The same name again in the same country gives the exists alert instead of a new
                // row.
                Assert.Contains("alert('此资料已存在！')", Save(client, "key=&countryID=1", "甲" + tag));

                client.Get("SystemSetting/ProvinceList.aspx");
                // Posting as the country dropdown's event fills the list for country 1.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlCountry" }, { "ddlCountry", "1" } });
                Assert.Contains("乙" + tag, client.Html);
                string id = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar(
                    "SELECT P.PROVINCE_ID FROM DICT_PROVINCES P INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = P.PROVINCE WHERE L.Lan_ID = 2052 AND L.Lan_Value = N'甲" + tag + "'"));
                // The list's edit link carries the id as key, HTML-encoded with &amp; and &#39;.
                Assert.Contains("ProvinceInfo.aspx&amp;key=" + id + "&#39;", client.Html);

                // A save with key set renames the province in place. The list then shows the new
                // name and no longer the old one.
                Assert.Contains("保存成功！", Save(client, "key=" + id, "丙" + tag));
                client.Get("SystemSetting/ProvinceList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlCountry" }, { "ddlCountry", "1" } });
                Assert.Contains("丙" + tag, client.Html);
                Assert.DoesNotContain("甲" + tag, client.Html);
            }
        }
    }
}
