/*
 * Exercises the contact screen for a customer over HTTP and checks what it writes to the contact,
 * hobby and customer tables. SaveNew opens the new-contact form, reads the key the form offers,
 * posts the caller's fields with the save button, and returns that key; other test classes reuse
 * it to make contacts. Input and Value pull an input tag and its value out of the HTML, and
 * Hobbies reads a contact's interests back from the database. The tests then edit and show a saved
 * contact, and run the contact's comment list through NewLinkComment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's contact (ContactManManage/AddCustomerContact: new, edit, show) and the comments
    /// kept on him (ContactManComments on that screen, with NewLinkComment), over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerContactTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Page = "CustomerResource/ContactManManage/AddCustomerContact.aspx";
        private readonly SiteFixture site;

        public CustomerContactTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A customer (himself his contact) entered on CreateCustomer by a client of its own; returns his key.</summary>
        internal static string NewCustomer(string name)
        {
            // Uses the static BaseUrl and a separate client, so the caller's client and the page
            // it is on stay unchanged.
            using (WebFormsClient client = WebFormsClient.LoggedIn(CreateCustomerTests.BaseUrl))
                return CreateCustomerTests.NewCustomer(client, name, "");
        }

        private static string Input(string html, string name)
        {
            // Regex.Escape is needed because names such as clstSport$0 and
            // ContactManComments1$btnNew hold $, which a regex would read as end of line.
            Match m = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            // Fails the test at once, naming the field, when the input is missing, instead of
            // returning an empty match.
            Assert.True(m.Success, name + " not found");
            return m.Value;
        }

        private static string Value(string html, string name)
        {
            // Returns an empty string when the input has no value attribute.
            return Regex.Match(Input(html, name), "value=\"([^\"]*)\"").Groups[1].Value;
        }

        private static string Hobbies(string contact)
        {
            DataTable dt = new DataTable();
            db.LoadData("SELECT CCM_HBY_BO FROM CCM_HOBBY WHERE CCM_KEY = '" + contact + "' ORDER BY CCM_HBY_BO", ref dt);
            // The hobby codes come back sorted by the query and joined with commas, so 12 and 41
            // give "12,41" and tests can compare against one fixed string.
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        /// <summary>A new contact of the customer through the screen; returns his key.</summary>
        internal static string SaveNew(WebFormsClient client, string custKey, Dictionary<string, string> form)
        {
            client.Get(Page + "?CustKey=" + custKey);
            // The form shows the key the new contact will get before he is saved.
            string key = Value(client.Html, "txtContactKey");
            // The caller's own dictionary gains the btnSave entry that makes the post a save.
            form["btnSave"] = "x";
            client.Post(form);
            Assert.Contains("window.returnValue = 1;", client.Html);
            Assert.NotEqual(key, Value(client.Html, "txtContactKey"));   // the next key is ready for the next contact
            return key;
        }

        [Fact]
        public void AddCustomerContact_SavesNewContactsWithTheirInterestsThenEditsAndShowsOne()
        {
            string custKey = NewCustomer("联系人客户");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page + "?CustKey=" + custKey);
                // The form's txtCustId field holds the customer's name, not his key.
                Assert.Equal("联系人客户", Value(client.Html, "txtCustId"));
                // clstLife$1 and clstSport$0 are checkbox list items; their values 12 and 41 are
                // the hobby codes checked below.
                string first = SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", "王小明" }, { "rblSex", "1" },
                    { "drpDecisionLevel", "2" }, { "txtBirthday", "1990-05-06" }, { "chkMasterLink", "on" }, { "clstLife$1", "12" }, { "clstSport$0", "41" } });
                string second = SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", "李小红" }, { "rblSex", "0" } });

                // The query rebuilds the date as year, "-0", month, "-0", day, so 1990-05-06 reads
                // back as "1990-0" + "5" + "-0" + "6". This matches only because the month and day
                // here are single digits.
                Assert.Equal(custKey + "|王小明|2|True|1990-05-06|1", db.ExecuteScalar(
                    "SELECT CCM_CUST_KEY + '|' + CCM_NAME + '|' + CAST(CCM_LEVEL AS nvarchar(5)) + '|' + CASE WHEN CCM_CHIEFLY_FG = 1 THEN 'True' ELSE 'False' END + '|' + CAST(YEAR(CCM_DOB) AS nvarchar(4)) + '-0' + CAST(MONTH(CCM_DOB) AS nvarchar(2)) + '-0' + CAST(DAY(CCM_DOB) AS nvarchar(2)) + '|' + CCM_CREATE_BY FROM CUST_CONTACTMAN WHERE CCM_KEY = '" + first + "'"));
                Assert.Equal("12,41", Hobbies(first));
                Assert.Equal("李小红", db.ExecuteScalar("SELECT CCM_NAME FROM CUST_CONTACTMAN WHERE CCM_KEY = '" + second + "' AND CCM_CUST_KEY = '" + custKey + "'"));
                // Saving a contact sets the customer's last activity date.
                Assert.NotEqual(DBNull.Value, db.ExecuteScalar("SELECT CUS_LST_ACTIVITY_DT FROM CUST WHERE CUST_KEY = '" + custKey + "'"));

                client.Get(Page + "?mode=edit&Lid=" + first);
                Assert.Equal("王小明", Value(client.Html, "txtName"));
                // The edit form shows the stored hobbies as checked boxes and labels the contact
                // as the main one.
                Assert.Contains("checked", Input(client.Html, "clstSport$0"));
                Assert.Contains(">主联系人<", client.Html);
                // An empty value for clstSport$0 and code 21 for clstCulture$0 are expected to
                // turn the hobbies from 12,41 into 12,21.
                client.Post(new Dictionary<string, string> { { "txtName", "王大明" }, { "clstSport$0", "" }, { "clstCulture$0", "21" }, { "btnSave", "x" } });
                Assert.Contains("alert('" + Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("MODIFY_CONTACT_SUCCESS") + "')", client.Html);
                // The creator column keeps its value through the edit.
                Assert.Equal("王大明|1", db.ExecuteScalar("SELECT CCM_NAME + '|' + CCM_CREATE_BY FROM CUST_CONTACTMAN WHERE CCM_KEY = '" + first + "'"));
                Assert.Equal("12,21", Hobbies(first));

                client.Get(Page + "?mode=show&Lid=" + first);
                // Show mode renders the fields disabled and leaves out the save button.
                Assert.Contains("disabled", Input(client.Html, "txtName"));
                Assert.DoesNotContain("name=\"btnSave\"", client.Html);
            }
        }

        [Fact]
        public void AddCustomerContact_ListsTheContactsCommentsAndDeletesTheChosenOne()
        {
            string custKey = NewCustomer("意见客户");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string contact = SaveNew(client, custKey, new Dictionary<string, string> { { "txtName", "赵意见" }, { "rblSex", "1" } });
                // A new contact's comment dialog names no contact: NewLinkComment asks to save him first.
                client.Get(Page + "?CustKey=" + custKey);
                // &#39; right after LinkManId= is the encoded quote closing the script argument,
                // so the id there is empty.
                Assert.Contains("LinkManId=&#39;", Input(client.Html, "ContactManComments1$btnNew"));
                foreach (string comment in new[] { "第一条意见", "第二条意见" })
                {
                    // Each comment is entered straight on NewLinkComment with the contact's key,
                    // through a get followed by a post.
                    client.Get("CustomerResource/ContactManManage/NewLinkComment.aspx?LinkManId=" + contact);
                    client.Post(new Dictionary<string, string> { { "txtComments", comment }, { "btnSave", "x" } });
                }

                client.Get(Page + "?mode=edit&Lid=" + contact);
                // Once the contact is saved, the button's script carries his key.
                Assert.Contains("LinkManId=" + contact, Input(client.Html, "ContactManComments1$btnNew"));
                Assert.Contains("第一条意见", client.Html);
                Assert.Contains("第二条意见", client.Html);
                // In GridView naming, ctl02 is the first data row and ctl01 the header; the test
                // expects the first comment in that row.
                client.Post(new Dictionary<string, string> { { "ContactManComments1$gvComments$ctl02$chkSelect", "on" }, { "ContactManComments1$btnDelete", "x" } });

                // The expected message is the INFOR_0011 resource formatted with 用户意见.
                Assert.Contains("alert('" + string.Format(Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString("INFOR_0011"), "用户意见") + "')", client.Html);
                Assert.DoesNotContain("第一条意见", client.Html);
                Assert.Contains("第二条意见", client.Html);
            }
        }
    }
}
