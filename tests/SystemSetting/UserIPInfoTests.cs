/*
 * Checks the per-user login address list on UserIPInfo and its effect on the service login, using
 * the admin account's USER_IP rows. Each test deletes those rows before it starts and again in
 * finally. New opens the entry form for admin. The first test enters, views and edits rows. The
 * second compares the cookies LoginPage sets before and after an address is entered.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>UserIPInfo: the addresses a user may log in from (USER_IP), entered, viewed and edited.</summary>
    [Collection("site")]
    public class UserIPInfoTests
    {
        private readonly SiteFixture site;

        public UserIPInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Runs one scalar query on the site's database to check what the page stored.
        /// </summary>
        private static object Scalar(string sql)
        {
            return SqlHelper.GetInstance().ExecuteScalar(sql);
        }

        /// <summary>
        /// Opens a new-address form for admin and saves one address of the given type. For any type
        /// other than 0, the drop-down change is posted back first, so the page renders the fields
        /// for that type before the values are sent.
        /// </summary>
        private static void New(WebFormsClient client, string type, string start)
        {
            client.Get("SystemSetting/UserIPInfo.aspx?op=new&userid=admin");
            // Type 0 is skipped here because the form already opens with it.
            if (type != "0") client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlIPType" }, { "ddlIPType", type } });
            client.Post(new Dictionary<string, string> { { "ddlIPType", type }, { "txtIPStart", start }, { "btnSave", "" } });
        }

        [Fact]
        public void AddressesAreEnteredViewedAndEdited()
        {
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM USER_IP WHERE IP_USER_ID = N'admin'");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // Both fields empty: the validators show and nothing is saved.
                    New(client, "0", "");
                    // The validator star shows, and the count below confirms that nothing was
                    // stored.
                    Assert.Contains("<span id=\"reqIPStart\" style=\"color:Red;\">*", client.Html);
                    Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(1) FROM USER_IP WHERE IP_USER_ID = N'admin'")));

                    New(client, "0", "127.0.0.1");
                    Assert.Contains("CloseWindow()", client.Html);
                    // Type 2 is saved with a wildcard pattern in the start field alone.
                    New(client, "2", "127.*.*.*");
                    Assert.Contains("CloseWindow()", client.Html);
                    Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(1) FROM USER_IP WHERE IP_USER_ID = N'admin'")));
                    int id = Convert.ToInt32(Scalar("SELECT IP_ID FROM USER_IP WHERE IP_USER_ID = N'admin' AND IP_TYPE_CD = 0"));

                    client.Get("SystemSetting/UserIPInfo.aspx?op=view&userid=admin&id=" + id);
                    // In view mode the field is read-only, and an edit link for the same id is
                    // offered.
                    Assert.Contains("value=\"127.0.0.1\" readonly=\"ReadOnly\" name=\"txtIPStart\"", client.Html);
                    Assert.Contains("href=\"UserIPInfo.aspx?op=edit&amp;userid=admin&amp;id=" + id + "\"", client.Html);

                    // Edited into a range: the end address row appears with the type.
                    client.Get("SystemSetting/UserIPInfo.aspx?op=edit&userid=admin&id=" + id);
                    // Switching the type to 1 posts back first, which relabels the start field and
                    // brings in the end field.
                    client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "ddlIPType" }, { "ddlIPType", "1" } });
                    Assert.Contains("<span id=\"lblIPStart\">起始IP：", client.Html);
                    client.Post(new Dictionary<string, string> { { "ddlIPType", "1" }, { "txtIPStart", "127.0.0.1" }, { "txtIPEnd", "127.0.0.9" }, { "btnSave", "" } });
                    Assert.Contains("id=\"lblMsg\">保存成功！<", client.Html);
                    // The end of the range is stored in IP_VAL_END.
                    Assert.Equal("127.0.0.9", Scalar("SELECT IP_VAL_END FROM USER_IP WHERE IP_ID = " + id));

                    // A row deleted while its page is open is not written back.
                    client.Get("SystemSetting/UserIPInfo.aspx?op=edit&userid=admin&id=" + id);
                    // The row is deleted in the database between loading and saving the form, so
                    // the save finds no row and reports it as deleted.
                    SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM USER_IP WHERE IP_ID = " + id);
                    client.Post(new Dictionary<string, string> { { "ddlIPType", "1" }, { "txtIPStart", "127.0.0.2" }, { "txtIPEnd", "127.0.0.9" }, { "btnSave", "" } });
                    Assert.Contains("该资料已被删除！", client.Html);
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM USER_IP WHERE IP_USER_ID = N'admin'");
            }
        }

        /// <summary>LoginPage's service login (servicefg=0, the password as its MD5 hash): its cookie names the employee
        /// only from an address the user may log in from.</summary>
        [Fact]
        public void TheServiceLogin_KeepsToTheUsersAddresses()
        {
            // Requests the service login with its own HttpClient, with cookie handling off, so no
            // WebFormsClient session is involved and each call starts fresh. Returns every
            // Set-Cookie header joined by semicolons, or an empty string when there are none.
            Func<string> serviceCookie = () =>
            {
                using (HttpClient http = new HttpClient(new HttpClientHandler { UseCookies = false }))
                {
                    HttpResponseMessage response = http.GetAsync(new Uri(new Uri(site.BaseUrl), "LoginPage.aspx?servicefg=0&userName=admin&userPwd=21232F297A57A5A743894A0E4A801FC3")).Result;
                    IEnumerable<string> cookies;
                    return response.Headers.TryGetValues("Set-Cookie", out cookies) ? string.Join(";", cookies) : "";
                }
            };
            SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM USER_IP WHERE IP_USER_ID = N'admin'");
            try
            {
                // With no addresses stored for admin, the service login sets ServiceCookie=1.
                Assert.Contains("ServiceCookie=1", serviceCookie());
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    New(client, "0", "10.0.0.1");
                }
                Assert.DoesNotContain("ServiceCookie", serviceCookie());
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM USER_IP WHERE IP_USER_ID = N'admin'");
            }
        }
    }
}
