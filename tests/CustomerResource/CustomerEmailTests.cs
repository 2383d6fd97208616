/*
 * Checks the customer's additional e-mail form over HTTP: op=1 adds an address, op=2 with a CE_KEY
 * changes one, and an address made of only a space is refused. Emails reads the customer's
 * addresses straight from the database, with the key as a parameter and the rows ordered by
 * CE_KEY, so tests can check both the count and which row holds which address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's further e-mail address (CustEmailInfo): entered, changed, and refused empty, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerEmailTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerEmailTests(SiteFixture site)
        {
            this.site = site;
        }

        private static DataTable Emails(string custKey)
        {
            DataTable dt = null;
            // Ordering by key makes Rows[0] the row with the lowest key, which the tests treat as
            // the first one entered.
            db.LoadData(CommandType.Text, "SELECT CE_KEY, CE_EmailAddress FROM CUST_EMAILS WHERE CE_CUST_KEY = @k ORDER BY CE_KEY", ref dt, new SqlParameter("@k", custKey));
            return dt;
        }

        [Fact]
        public void Email_IsEnteredAndChanged()
        {
            string name = "邮" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-31");
                foreach (string mail in new[] { "a@" + name + ".cn", "b@" + name + ".cn" })
                {
                    client.Get("CustomerResource/CustEmailInfo.aspx?op=1&CustKey=" + key);
                    client.Post(new Dictionary<string, string> { { "txtEmail", mail }, { "btnSave", "保存" } });
                    // CloseWindow() in the response marks each new address as saved.
                    Assert.Contains("CloseWindow()", client.Html);
                }
                DataTable dt = Emails(key);
                Assert.Equal(2, dt.Rows.Count);
                // Two saves give two rows, with the second address on the higher key.
                Assert.Equal("b@" + name + ".cn", dt.Rows[1]["CE_EmailAddress"]);

                string ceKey = dt.Rows[0]["CE_KEY"].ToString();
                client.Get("CustomerResource/CustEmailInfo.aspx?op=2&CustKey=" + key + "&CE_KEY=" + ceKey);
                Assert.Contains("a@" + name + ".cn", client.Html);
                client.Post(new Dictionary<string, string> { { "txtEmail", "c@" + name + ".cn" }, { "btnSave", "保存" } });
                // An edit reports success on the page instead of closing the window.
                Assert.Contains("保存成功！", client.Html);
                // The edited address is read back on the first row.
                Assert.Equal("c@" + name + ".cn", Emails(key).Rows[0]["CE_EmailAddress"]);
            }
        }

        [Fact]
        public void EmptyEmail_IsRefused()
        {
            string name = "邮" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-32");
                client.Get("CustomerResource/CustEmailInfo.aspx?op=1&CustKey=" + key);
                // A lone space counts as empty.
                client.Post(new Dictionary<string, string> { { "txtEmail", " " }, { "btnSave", "保存" } });
                // The required marker span rdfddress shows its asterisk, and no row is written.
                Assert.Matches("<span id=\"rdfddress\"[^>]*>\\*</span>", client.Html);
                Assert.Equal(0, Emails(key).Rows.Count);
            }
        }
    }
}
