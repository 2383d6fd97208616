/*
 * Drives the contact controls over HTTP, each loaded into CommonPage with the contact's key. The
 * first test starts from a contact that has no link to a freshly made customer. It then relates
 * the two on CreateCustAndContactRel, reached through the link the related-customer control
 * renders. Finally it reads the contact's base details, related customers and attached info,
 * matching labels and table cells in the returned HTML. The second test saves a contact with a
 * health state and description, and checks that each shows in its own label.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The contact controls, which no page of the project hosts: they open in CommonPage.aspx?Val=...
    /// with the contact's key: his base details (ContactManBaseInfo) and the customers he is related
    /// to (ContactManRelateCust, ContactManAttachInfo), after a relation entered on CreateCustAndContactRel with a customer of the
    /// customer list, whose key (0000001…) the screen writes as a number.
    /// </summary>
    [Collection("site")]
    public class ContactRelatedCustomersTests
    {
        /// <summary>
        /// Given by the "site" collection; only its BaseUrl is used, to log each client in.
        /// </summary>
        private readonly SiteFixture site;

        public ContactRelatedCustomersTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// For example, Control("ContactManBaseInfo", 5) gives
        /// "CommonPage.aspx?Val=~/CustomerRelation/ContactManBaseInfo.ascx&amp;contact_key=5".
        /// </summary>
        private static string Control(string name, int contact)
        {
            return "CommonPage.aspx?Val=~/CustomerRelation/" + name + ".ascx&contact_key=" + contact;
        }

        [Fact]
        public void AContactShowsHisDetailsAndTheCustomersHeIsRelatedTo()
        {
            // Six hex characters of a new GUID make the names unique, so rows from earlier runs on
            // the same database can't match.
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 6);
            int contact = ContactSearchTests.NewCustomerWithContacts(name + "乙") + 20000;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string other = CustomerCardTests.NewCustomer(client, name + "甲", "张" + name, "81000031");    // numbered 0000001… by the customer list
                client.Get(Control("ContactManRelateCust", contact));
                // Checked before the relation is saved, so the later matches show that the post
                // created it.
                Assert.DoesNotContain(name + "甲", client.Html);
                // The quotes around the dialog URL arrive HTML-encoded as &#39;. Group 1 is the
                // relative link ending in this contact's ccm_key, or empty if the link is absent.
                string link = Regex.Match(client.Html, "showModalDialog\\(&#39;([^&]*CreateCustAndContactRel.aspx\\?ccm_key=" + contact + ")&#39;").Groups[1].Value;
                // client.Get takes a path under the base URL, so the link is resolved against the
                // current page and its leading slash is removed.
                client.Get(new Uri(client.Location, link).PathAndQuery.TrimStart('/'));   // the link as the host page resolves it
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
                Assert.Contains("function selectCustomer(custNumId, custNameId)", client.Html);      // the … picker: the customer picker
                Assert.Contains("linkPath=CustomerResource/SelectCustomer_sub.aspx", client.Html);
                // txtCustNum carries the key that NewCustomer returned; radIsMain "1" and the
                // department and title are the values matched in the grids below.
                client.Post(new Dictionary<string, string> { { "txtCustNum", other }, { "txtDepart", "销售部" },
                    { "txtZhiWu", "经理" }, { "txtLeader", "王五" }, { "radIsMain", "1" }, { "Button1", "x" } });

                client.Get(Control("ContactManBaseInfo", contact));
                Assert.Contains("<span id=\"ctl02_lblKey\">" + contact + "</span>", client.Html);
                Assert.Contains("<span id=\"ctl02_lblName\">" + name + "乙次</span>", client.Html);
                Assert.Contains("<span id=\"ctl02_lblLevel\">影响者</span>", client.Html);

                client.Get(Control("ContactManRelateCust", contact));
                // Three cells of any text sit between the customer's name and the department and
                // title just posted.
                Assert.Matches("<td>" + name + "甲</td><td>[^<]*</td><td>[^<]*</td><td>[^<]*</td><td>销售部</td><td>经理</td>", client.Html);
                // Posting the control's button makes it render again, and the related customer
                // must still be listed afterwards.
                client.Post(new Dictionary<string, string> { { "ctl02$Button1", "" } });
                Assert.Contains("<td>" + name + "甲</td>", client.Html);

                client.Get(Control("ContactManAttachInfo", contact));
                // The attached-info grid puts only two cells between the name and the department.
                Assert.Matches("<td>" + name + "甲</td>(<td>[^<]*</td>){2}<td>销售部</td><td>经理</td>", client.Html);
            }
        }

        [Fact]
        public void TheBaseDetailsShowTheHealthAndTheDeformityEachInItsLabel()
        {
            string custKey = CustomerContactTests.NewCustomer("健康客户");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // Health state "4" and its description go in with the contact's other fields;
                // SaveNew returns the new contact's key as text.
                string contact = CustomerContactTests.SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", "赵六" }, { "rblSex", "1" },
                    { "drpHealthState", "4" }, { "txtHealthDesc", "左腿不便" } });
                // The key comes back as a string, but Control takes an int.
                client.Get(Control("ContactManBaseInfo", int.Parse(contact)));
                // Health state 4 is shown as 其他, and its description goes in the separate
                // deformity label.
                Assert.Contains("<span id=\"ctl02_lblHealth\">其他</span>", client.Html);
                Assert.Contains("<span id=\"ctl02_lblDeformity\">左腿不便</span>", client.Html);
            }
        }
    }
}
