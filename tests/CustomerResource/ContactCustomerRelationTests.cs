/*
 * Makes one customer with contacts through ContactSearchTests, whose number comes back as an int.
 * A second customer gets a contact saved on the contact form. The relation form is opened for that
 * contact and given the first customer's number. The success label must carry the
 * CUST_CCM_REL_CREATE_SUCCESS resource text, and the CUST_CCM_REL row for the pair must hold the
 * department entered.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A contact saved on the contact form gets a number that CreateCustAndContactRel reads as a whole
    /// number, so he is related to another customer there, over HTTP.
    /// </summary>
    [Collection("site")]
    public class ContactCustomerRelationTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ContactCustomerRelationTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ContactSavedOnTheForm_IsRelatedToACustomer()
        {
            // Six hex digits; the 甲 and 乙 suffixes tell the two customers apart.
            string name = "号" + Guid.NewGuid().ToString("N").Substring(0, 6);
            int other = ContactSearchTests.NewCustomerWithContacts(name + "甲");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string contact = CustomerContactTests.SaveNew(client, CustomerContactTests.NewCustomer(name + "乙"),
                    new Dictionary<string, string> { { "txtName", name }, { "rblSex", "1" } });
                client.Get("CustomerResource/ContactManManage/CreateCustAndContactRel.aspx?ccm_key=" + contact);
                client.Post(new Dictionary<string, string> { { "txtCustNum", other.ToString() }, { "txtDepart", "采购部" },
                    { "txtZhiWu", "主管" }, { "txtLeader", "赵六" }, { "radIsMain", "0" }, { "Button1", "x" } });
                // The resource text is put into the pattern unescaped, so it must hold no regex
                // metacharacters for this match to work.
                Assert.Matches("id=\"lblMsg\"[^>]*>" + Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("CUST_CCM_REL_CREATE_SUCCESS") + "<", client.Html);
                Assert.Equal("采购部", Convert.ToString(db.ExecuteScalar("SELECT CCM_DEPT FROM CUST_CCM_REL WHERE CUST_KEY = '" + other + "' AND CCM_KEY = '" + contact + "'")));
            }
        }
    }
}
