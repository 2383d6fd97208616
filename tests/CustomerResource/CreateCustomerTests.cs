/*
 * Enters customers on the CreateCustomer page over HTTP and reads the saved rows back from CUST
 * and CUST_CONTACTMAN. The key a save will use is read from the form's ID box before posting,
 * because later queries look the customer up by that key. Personal covers the personal-customer
 * form, where the customer is his own contact. The business test first posts the customer-type
 * switch so the commerce fields appear. NewCustomer and BaseUrl are also called by other test
 * classes to make customers and to log in without a fixture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A new customer with his contact person (CustomerManage/CreateCustomer, hosting the CreateCustomer control), over HTTP.
    /// </summary>
    [Collection("site")]
    public class CreateCustomerTests
    {
        /// <summary>
        /// Used only by Customer, to read what a save wrote.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Page = "CustomerResource/CustomerManage/CreateCustomer.aspx";
        /// <summary>
        /// Field names of the hosted control carry this prefix when posted; for example, Uc +
        /// "txtName" is "CreateCustomer1$txtName".
        /// </summary>
        private const string Uc = "CreateCustomer1$";
        private readonly SiteFixture site;

        public CreateCustomerTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Finds the first input tag whose name equals the given name, escaped so "$" matches
        /// literally, then takes its value attribute. If either is missing, a failed match's group
        /// gives "", so the result is empty rather than null.
        /// </summary>
        private static string Value(string html, string name)
        {
            Match m = Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
            return Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        private static DataRow Customer(string key)
        {
            DataTable dt = new DataTable();
            // The left join returns a row even when the customer has no contact, with the contact
            // columns then null. The key is placed inside the quotes of the query text.
            db.LoadData("SELECT C.CUS_NM_LINE, C.CUS_TYP_CD, C.CUS_PHONE_NO, C.CUS_ADDR_LINE1, C.CUS_ADDR_CITY, M.CCM_NAME, M.CCM_TEL FROM CUST C LEFT JOIN CUST_CONTACTMAN M ON M.CCM_CUST_KEY = C.CUST_KEY WHERE C.CUST_KEY = '" + key + "'", ref dt);
            // Null when no customer has the key, so a caller indexing the result at once would
            // throw.
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        private static Dictionary<string, string> Personal(string name, string phone)
        {
            // The contact gets the same name and phone as the customer, matching what the page's
            // chkSelf script fills in. btnSave is the button that triggers the save.
            return new Dictionary<string, string> { { Uc + "txtName", name }, { Uc + "txtLinkman", name }, { Uc + "txtCustPhone", phone },
                { Uc + "txtLinkmanPhone", phone }, { Uc + "hdnCity", "深圳" }, { Uc + "txtAddress", "科技园1号" }, { Uc + "btnSave", "x" } };
        }

        /// <summary>The site's address as SiteFixture gives it, for the helpers that tests call without a client.</summary>
        internal static string BaseUrl { get { return "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SITE_PORT") ?? "8080") + "/"; } }

        /// <summary>A personal customer, himself his contact, entered on the screen; returns his key.</summary>
        internal static string NewCustomer(WebFormsClient client, string name, string phone)
        {
            // A fresh GET shows the ID the next save will take.
            client.Get(Page);
            string key = Value(client.Html, Uc + "txtPersonalCustID");
            client.Post(Personal(name, phone));
            // Returned without checking that the save succeeded; callers find out through their
            // own later lookups.
            return key;
        }

        [Fact]
        public void CreateCustomer_SavesTheCustomerAndHisContactWhomTheContactSearchFinds()
        {
            string name = "客" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                string first = Value(client.Html, Uc + "txtPersonalCustID");
                // He is his own contact (chkSelf): the page functions fill the contact's name and phone from his, as posted here.
                Assert.Contains("function ChangeSelf() { if (chkSelf.checked) txtLinkman.value = txtName.value; }", client.Html);
                Assert.Contains("function ChangeTel(linkmanPhone) { if (chkSelf.checked) linkmanPhone.value = txtCustPhone.value; }", client.Html);
                Assert.Contains("onKeyUp=\"ChangeTel(CreateCustomer1_txtLinkmanPhone)\"", client.Html);
                client.Post(Personal(name + "甲", "0755-1"));
                // ConfirmMessage on the init button only appears after a successful save; the
                // duplicate test asserts its absence.
                Assert.Contains("ConfirmMessage('CreateCustomer1_btnInit')", client.Html);
                client.Get(Page);
                string second = Value(client.Html, Uc + "txtPersonalCustID");
                // A fresh load after a save offers a new ID, so the second customer can't
                // overwrite the first.
                Assert.NotEqual(first, second);
                client.Post(Personal(name + "乙", "0755-2"));

                DataRow row = Customer(first);
                Assert.Equal(name + "甲", row["CUS_NM_LINE"]);
                // Type code 1 is what a personal save stores; the business test expects 2.
                Assert.Equal(1, Convert.ToInt32(row["CUS_TYP_CD"]));
                Assert.Equal("0755-1", row["CUS_PHONE_NO"]);
                Assert.Equal("深圳", row["CUS_ADDR_CITY"]);
                Assert.Equal(name + "甲", row["CCM_NAME"]);
                // The second customer's contact is his own name, which shows Personal filled both
                // fields.
                Assert.Equal(name + "乙", Customer(second)["CCM_NAME"]);

                client.Get("CustomerRelation/SearchContact.aspx");
                // Searching by the shared GUID prefix should find both contacts.
                client.Post(new Dictionary<string, string> { { "txtName", name }, { "btnSearch", "x" } });
                // The lazy Singleline match cuts out just the contact grid, so the names echoed
                // elsewhere on the page can't satisfy the asserts.
                string grid = Regex.Match(client.Html, "<table[^>]*id=\"LinkManGridView1_gvLink\".*?</table>", RegexOptions.Singleline).Value;
                Assert.Contains(name + "甲", grid);
                Assert.Contains(name + "乙", grid);
            }
        }

        [Fact]
        public void CreateCustomer_BusinessCustomerTakesTheCompanyName()
        {
            string name = "司" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                // A postback from the radio list's second item, with value "2", switches the
                // control to the business form.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", Uc + "rbtLstCustomer$1" }, { Uc + "rbtLstCustomer", "2" } });
                Assert.DoesNotContain("name=\"" + Uc + "txtName\"", client.Html);
                Assert.DoesNotContain("name=\"" + Uc + "chkSelf\"", client.Html);
                // Read after the switch, because the business form shows its own ID box.
                string key = Value(client.Html, Uc + "txtCommerceCustID");
                client.Post(new Dictionary<string, string> { { Uc + "txtCommerceName", name }, { Uc + "txtLinkman", name + "经办" }, { Uc + "btnSave", "x" } });

                DataRow row = Customer(key);
                Assert.Equal(name, row["CUS_NM_LINE"]);
                Assert.Equal(2, Convert.ToInt32(row["CUS_TYP_CD"]));
                Assert.Equal(name + "经办", row["CCM_NAME"]);
            }
        }

        [Fact]
        public void CreateCustomer_SavingTheSameCustomerTwiceIsRefused()
        {
            string name = "重" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Page);
                string key = Value(client.Html, Uc + "txtPersonalCustID");
                client.Post(Personal(name, "0755-3"));
                // The second post repeats the page state of the first, so the same ID is saved
                // again.
                client.Post(Personal(name + "又", "0755-4"));
                Assert.Contains("alert('系统提示, 请仔细检查数据！数据可能有存在重复．')", client.Html);
                Assert.DoesNotContain("ConfirmMessage(", client.Html);
                // The refused save leaves the first name in place.
                Assert.Equal(name, Customer(key)["CUS_NM_LINE"]);
            }
        }

        [Fact]
        public void CreateCustomer_CountryWithAnApostropheKeepsTheLocationArrayWhole()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The country's name contains an apostrophe.
                SystemSetting.CountryProvinceTests.NewCountry(client, "O'" + tag, tag.Substring(0, 3));
                string id = SystemSetting.CountryProvinceTests.Id("O''" + tag);   // the name as a SQL literal
                Assert.Contains("[" + id + ", 'O\\u0027" + tag + "', '", client.Get(Page));
            }
        }

        /// <summary>The new-customer, comment and phone dialogs show their form in ModalDialogFrame's frame (whose window the
        /// caller opened) and send a window that nobody opened to the login page.</summary>
        [Fact]
        public void Dialogs_ReadTheirWindowsOpener_ElseGoToTheLoginPage()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The three dialogs, each with the query its page needs; the comments page gets an
                // empty CustId.
                foreach (string page in new[] { Page, "CustomerResource/CustomerManage/NewCustomerComments.aspx?model=new&CustId=", "CustomerResource/CustomerManage/AddCustPhone.aspx?Action=ADD&CustKey=1" })
                {
                    // The guard must sit in the page's script, sending a window with no open
                    // opener to LoginPage at the top level.
                    Assert.Matches("if \\(!parent\\.opener \\|\\| parent\\.opener\\.closed\\) \\{\\s*window\\.open\\(\"/LoginPage\\.aspx\", \"_top\"\\);", client.Get(page));
                    // CreateCustomer's button carries the control prefix, while the other two
                    // pages name it plainly.
                    Assert.Matches("name=\"(CreateCustomer1\\$)?btnSave\"", client.Html);
                }
                // The target of the redirect is served and shows its user box.
                Assert.Contains("id=\"txtUser\"", client.Get("LoginPage.aspx"));
            }
        }
    }
}
