/*
 * Makes a customer with a main contact, then saves other ways of contact on OtherContactInfo in
 * three ways. op=1 without a contact key is answered with CloseWindow, and a second identical
 * entry is refused with a message. op=1 with COC_CCM_KEY stores a row in CUST_OTHER_CONTACT. op=2
 * with that row's Cocid changes the row in place.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A contact's other ways of contact (OtherContactInfo): one kept for a contact being entered, the same one
    /// refused, one saved for a contact and changed, over HTTP.
    /// </summary>
    [Collection("site")]
    public class OtherContactWaysTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public OtherContactWaysTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Loads url afresh before each post, so every save is made on a new form.
        /// </summary>
        private static void Save(WebFormsClient client, string url, string type, string value)
        {
            client.Get(url);
            client.Post(new Dictionary<string, string> { { "ddlContactMethod", type }, { "txtInfo", value }, { "btnSave", "保存" } });
        }

        [Fact]
        public void OtherWays_AreKeptSavedAndChanged_NotTwice()
        {
            string name = "其" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerCardTests.NewCustomer(client, name, "主" + name, "89000004");
                // Key of the contact that NewCustomer saved for this customer.
                string ccm = Convert.ToString(db.ExecuteScalar("SELECT CCM_KEY FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = N'" + key + "'"));

                Save(client, "CustomerResource/OtherContactInfo.aspx?op=1", "1", name);
                Assert.Contains("CloseWindow()", client.Html);
                // Same type and value as before; the refusal message shows the type's label and
                // the value.
                Save(client, "CustomerResource/OtherContactInfo.aspx?op=1", "1", name);
                Assert.Contains("联系方式“QQ：" + name + "”已存在！", client.Html);

                Save(client, "CustomerResource/OtherContactInfo.aspx?op=1&COC_CCM_KEY=" + ccm, "3", "wx" + name);
                // The row is found by contact and type 3, and its COC_ID is used for the edit
                // below.
                string id = Convert.ToString(db.ExecuteScalar("SELECT COC_ID FROM CUST_OTHER_CONTACT WHERE COC_CCM_KEY = N'" + ccm + "' AND COC_TYPE_CD = 3"));
                Assert.Equal("wx" + name, Convert.ToString(db.ExecuteScalar("SELECT COC_VALUE FROM CUST_OTHER_CONTACT WHERE COC_ID = " + id)));

                // The type changes to 2 and the value to "msn" + name. Reading the value back by
                // the same id shows the row was changed in place.
                Save(client, "CustomerResource/OtherContactInfo.aspx?op=2&COC_CCM_KEY=" + ccm + "&Cocid=" + id, "2", "msn" + name);
                Assert.Contains("CloseWindow()", client.Html);
                Assert.Equal("msn" + name, Convert.ToString(db.ExecuteScalar("SELECT COC_VALUE FROM CUST_OTHER_CONTACT WHERE COC_ID = " + id)));
            }
        }
    }
}
