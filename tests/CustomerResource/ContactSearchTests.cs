/*
 * Exercises the contact search page and the page relating a contact to another customer, over
 * HTTP. Search posts a name filter, and Grid cuts the LinkManGridView table out of the response,
 * so assertions look only at result rows and not at the search box echoing the name. Contacts are
 * created either on the contact screen (NewContacts) or written straight into CUST and
 * CUST_CONTACTMAN with numeric keys (NewCustomerWithContacts). Expected messages are read from the
 * shared resource manager.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The contact search (CustomerRelation/SearchContact, with LinkManGridView) and the
    /// relation of a contact to another customer (ContactManManage/CreateCustAndContactRel), over HTTP.
    /// </summary>
    [Collection("site")]
    public class ContactSearchTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private static readonly Random random = new Random();
        private readonly SiteFixture site;

        public ContactSearchTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A customer with a main contact and another one, written to the database: the relation
        /// screen parses both keys as small numbers, which the contact screen's keys are not.</summary>
        internal static int NewCustomerWithContacts(string name)
        {
            // The key lies in 1000..9999 and the contacts get key+10000 and key+20000, so 4321
            // gives 14321 and 24321; the three ranges never overlap.
            int key = random.Next(1000, 10000);
            // A key can repeat across runs, so the rows of an earlier run are removed first:
            // relations, then contacts, then the customer.
            foreach (string sql in new[] { "DELETE FROM CUST_CCM_REL WHERE CUST_KEY = @k OR CCM_KEY IN (@k1, @k2)",
                "DELETE FROM CUST_CONTACTMAN WHERE CCM_KEY IN (@k1, @k2)", "DELETE FROM CUST WHERE CUST_KEY = @k" })
                db.ExecuteNonqueryWithParam(sql, new SqlParameter("@k", key.ToString()),
                    new SqlParameter("@k1", (key + 10000).ToString()), new SqlParameter("@k2", (key + 20000).ToString()));
            db.ExecuteNonqueryWithParam("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE, CUS_TYP_CD) VALUES (@k, @n, 2)",
                new SqlParameter("@k", key.ToString()), new SqlParameter("@n", name));
            // The first contact is flagged as the main one (CCM_CHIEFLY_FG 1) and the second is
            // not; neither is marked deleted.
            db.ExecuteNonqueryWithParam(@"INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_CUST_KEY, CCM_NAME, CCM_TEL, CCM_LEVEL, CCM_CHIEFLY_FG, CCM_DEL_FG)
 VALUES (@k1, @k, @n1, N'0755-1', 1, 1, 0), (@k2, @k, @n2, N'0755-2', 2, 0, 0)",
                new SqlParameter("@k", key.ToString()), new SqlParameter("@k1", (key + 10000).ToString()), new SqlParameter("@k2", (key + 20000).ToString()),
                new SqlParameter("@n1", name + "主"), new SqlParameter("@n2", name + "次"));
            return key;
        }

        private static string Alert(string html)
        {
            // Returns the text of the first alert('...') or an empty string; a message containing
            // a quote would be cut short.
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>The rows of the contact list.</summary>
        private static string Grid(string html)
        {
            // Singleline lets the pattern span lines, and the lazy .*? stops at the first
            // </table>.
            return Regex.Match(html, "<table[^>]*id=\"LinkManGridView1_gvLink\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static Dictionary<string, string> Search(string name)
        {
            // Only the presence of btnSearch's name triggers the search; its value is arbitrary.
            return new Dictionary<string, string> { { "txtName", name }, { "btnSearch", "x" } };
        }

        /// <summary>A customer with a main contact and another one, entered on the contact screen.</summary>
        private static void NewContacts(WebFormsClient client, string name)
        {
            string custKey = CustomerContactTests.NewCustomer(name);
            // chkMasterLink makes this the customer's main contact; the second contact is entered
            // without it.
            CustomerContactTests.SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", name + "主" }, { "rblSex", "1" }, { "chkMasterLink", "on" } });
            CustomerContactTests.SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", name + "次" }, { "rblSex", "1" } });
        }

        [Fact]
        public void SearchContact_FindsTheContactsByNameAndDeletesTheChosenOne()
        {
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewContacts(client, name);
                client.Get("CustomerRelation/SearchContact.aspx");
                client.Post(Search(name));
                Assert.Contains(name + "主", Grid(client.Html));
                Assert.Contains(name + "次", Grid(client.Html));
                // The bare name followed by </a> can only be the customer's own linked name, since
                // both contacts carry a suffix.
                Assert.Contains(name + "</a>", Grid(client.Html));   // the customer's name, linked to its overview

                // Searching the suffixed name leaves one row, so ctl02, the GridView's first data
                // row, is that contact.
                client.Post(Search(name + "次"));
                Assert.DoesNotContain(name + "主", Grid(client.Html));
                client.Post(new Dictionary<string, string> { { "LinkManGridView1$gvLink$ctl02$chkSelect", "on" }, { "btnDelete", "x" } });

                // The success message is resource INFOR_0011 formatted with the word for contact.
                Assert.Equal(string.Format(ResourceText("INFOR_0011"), "联系人"), Alert(client.Html));
                Assert.DoesNotContain(name + "次", Grid(client.Html));
                // A fresh search shows the delete reached the data: only the chosen contact is
                // gone.
                client.Post(Search(name));
                Assert.Contains(name + "主", Grid(client.Html));
                Assert.DoesNotContain(name + "次", Grid(client.Html));
            }
        }

        [Fact]
        public void SearchContact_TheMainContactIsNotDeleted()
        {
            string name = "联" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                NewContacts(client, name);
                client.Get("CustomerRelation/SearchContact.aspx");
                client.Post(Search(name + "主"));
                client.Post(new Dictionary<string, string> { { "LinkManGridView1$gvLink$ctl02$chkSelect", "on" }, { "btnDelete", "x" } });

                // Deleting the main contact yields resource INFOR_0012 instead, and the contact is
                // still found afterwards.
                Assert.Equal(string.Format(ResourceText("INFOR_0012"), "联系人"), Alert(client.Html));
                client.Post(Search(name + "主"));
                Assert.Contains(name + "主", Grid(client.Html));
            }
        }

        [Fact]
        public void SearchContact_PagesThroughTheFoundContactsTenAtATime()
        {
            string name = "页" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string custKey = CustomerContactTests.NewCustomer(name);
                // Eleven contacts run one past a page of ten, leaving a single row on page 2.
                for (int i = 0; i < 11; i++)
                    CustomerContactTests.SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", name + "-" + i }, { "rblSex", "1" } });
                client.Get("CustomerRelation/SearchContact.aspx");
                client.Post(Search(name + "-"));
                Assert.Equal(10, Regex.Matches(Grid(client.Html), "name=\"[^\"]*chkSelect\"").Count);

                // A pager postback from anpLink with argument 2 asks for the second page.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "anpLink" }, { "__EVENTARGUMENT", "2" } });
                Assert.Equal(1, Regex.Matches(Grid(client.Html), "name=\"[^\"]*chkSelect\"").Count);
            }
        }

        [Fact]
        public void CreateCustAndContactRel_RelatesTheContactOnceThenSaysTheRelationExists()
        {
            int other = NewCustomerWithContacts("关系" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // Key+20000 is the second, non-main contact of a different customer, so the relation
            // ties it to a customer it does not belong to.
            int contact = NewCustomerWithContacts("关系" + Guid.NewGuid().ToString("N").Substring(0, 6)) + 20000;
            string url = "CustomerResource/ContactManManage/CreateCustAndContactRel.aspx?ccm_key=" + contact;
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtCustNum", other.ToString() }, { "txtDepart", "销售部" },
                { "txtZhiWu", "经理" }, { "txtLeader", "王五" }, { "radIsMain", "1" }, { "Button1", "x" } };
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(url);
                client.Post(form);
                Assert.Matches("id=\"lblMsg\"[^>]*>" + ResourceText("CUST_CCM_REL_CREATE_SUCCESS") + "<", client.Html);
                // The relation row must hold the posted department, duty and superior, and
                // radIsMain 1 must become CCM_CHIEFLY 1.
                Assert.Equal("销售部|经理|王五|True", Convert.ToString(db.ExecuteScalar(
                    "SELECT CCM_DEPT + '|' + CCM_DUTY + '|' + CCM_UPPER + '|' + CASE WHEN CCM_CHIEFLY = 1 THEN 'True' ELSE 'False' END FROM CUST_CCM_REL WHERE CUST_KEY = '" + other + "' AND CCM_KEY = '" + contact + "'")));

                // The same post again must be refused with the exists message rather than adding a
                // second row.
                client.Post(form);
                Assert.Matches("id=\"lblMsg\"[^>]*>" + ResourceText("CUST_CCM_REL_EXISTS_INFO") + "<", client.Html);

                // Without ccm_key the page only alerts that no contact number was given.
                client.Get("CustomerResource/ContactManManage/CreateCustAndContactRel.aspx");
                Assert.Equal("未指定联系人编号", Alert(client.Html));
            }
        }

        private static string ResourceText(string key)
        {
            return Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString(key);
        }
    }
}
