/*
 * Drives Track_ContactInfo over HTTP and checks the SALES_REFERRL and SALES_LEAD rows it writes,
 * through the shared SqlHelper. The first test saves a contact with a typed opportunity, which
 * creates the customer's single opportunity. A second contact then picks that opportunity up from
 * the preselected drop-down, and the first contact is viewed and retitled by its key. The second
 * test deletes the opportunity between opening the new page and saving, and expects the save to be
 * refused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// Follow-up contacts (Track_ContactInfo: new for a customer, with a new opportunity typed in or an open one
    /// chosen, view, edit; a contact on an opportunity removed meanwhile refused), over HTTP.
    /// </summary>
    [Collection("site")]
    public class TrackContactTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Info = "SalesBehavior/Track_ContactInfo.aspx";
        private readonly SiteFixture site;

        public TrackContactTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Fills a new DataTable through SqlHelper.LoadData by reference. The SQL is built by the
        /// caller from keys and names the test made itself.
        /// </summary>
        private static DataTable Rows(string sql)
        {
            DataTable dt = new DataTable();
            db.LoadData(sql, ref dt);
            return dt;
        }

        /// <summary>
        /// Adds the Save button to the caller's own dictionary, so every post through here counts
        /// as a Save click.
        /// </summary>
        private static void Save(WebFormsClient client, Dictionary<string, string> form)
        {
            form["btnSave"] = "保存";
            client.Post(form);
        }

        [Fact]
        public void Contacts_EnteredOnANewAndAnOpenOpportunity_ViewedAndEdited()
        {
            string name = "访" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                client.Get(Info + "?op=new&custkey=" + cust);
                // The new page fills txtVisitor with the run's name; the saved lead later carries
                // that value in SL_VISIT_PERSON.
                Assert.Contains("value=\"" + name + "\" name=\"txtVisitor\"", client.Html);
                Save(client, new Dictionary<string, string> { { "txtOppor", name + "机会" }, { "txtVisitSubject", name + "甲" }, { "TxtVisitContent", "介绍产品" } });
                Assert.Contains("保存成功！", client.Html);
                // A typed opportunity yields exactly one SALES_REFERRL row for the customer, at
                // phase 1.
                DataTable opp = Rows("SELECT SRF_KEY, SRF_PHASE, SRF_EMP_NO FROM SALES_REFERRL WHERE SRF_CUST_KEY = '" + cust + "'");
                Assert.Equal(1, opp.Rows.Count);
                Assert.Equal(1, Convert.ToInt32(opp.Rows[0]["SRF_PHASE"]));
                string oppKey = opp.Rows[0]["SRF_KEY"].ToString();

                client.Get(Info + "?op=new&custkey=" + cust);
                // With that opportunity open, the new page preselects it, so the next save
                // attaches to it without txtOppor.
                Assert.Contains("<option selected=\"selected\" value=\"" + oppKey + "\">" + name + "机会</option>", client.Html);
                Save(client, new Dictionary<string, string> { { "txtVisitSubject", name + "乙" }, { "TxtVisitContent", "报价" } });
                Assert.Contains("保存成功！", client.Html);
                DataTable leads = Rows("SELECT SL_KEY, SL_REF_KEY, SL_VISIT_PERSON FROM SALES_LEAD WHERE SL_CUST_KEY = '" + cust + "'");
                Assert.Equal(2, leads.Rows.Count);
                // Row 1 is expected to be the 乙 contact, linked through SL_REF_KEY to the
                // opportunity created above.
                Assert.Equal(oppKey, leads.Rows[1]["SL_REF_KEY"]);
                Assert.Equal(name, leads.Rows[0]["SL_VISIT_PERSON"]);
                // The N prefix makes the literal Unicode, which the CJK title needs to compare
                // equal in SQL Server.
                string key = Rows("SELECT SL_KEY FROM SALES_LEAD WHERE SL_LEAD_TITLE = N'" + name + "甲'").Rows[0][0].ToString();

                client.Get(Info + "?op=view&key=" + key);
                Assert.Contains("value=\"" + name + "甲\"", client.Html);
                client.Get(Info + "?op=edit&key=" + key);
                // Only the subject is posted on the edit page; the SELECT below confirms that the
                // title changed in place under the same key.
                Save(client, new Dictionary<string, string> { { "txtVisitSubject", name + "丙" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal(name + "丙", Rows("SELECT SL_LEAD_TITLE FROM SALES_LEAD WHERE SL_KEY = '" + key + "'").Rows[0][0]);
            }
        }

        [Fact]
        public void ContactOnAnOpportunityRemovedMeanwhile_IsRefused()
        {
            string name = "删" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                client.Get(Info + "?op=new&custkey=" + cust);
                Save(client, new Dictionary<string, string> { { "txtOppor", name + "机会" }, { "txtVisitSubject", name }, { "TxtVisitContent", "x" } });
                // The page is opened while the opportunity still exists, so it is offered and
                // preselected as before.
                client.Get(Info + "?op=new&custkey=" + cust);
                // Removes the opportunity behind the page's back, so the following save refers to
                // an opportunity that no longer exists.
                db.ExecuteNonqueryWithParam("DELETE FROM SALES_REFERRL WHERE SRF_CUST_KEY = @k", new SqlParameter("@k", cust));
                Save(client, new Dictionary<string, string> { { "txtVisitSubject", name + "再" }, { "TxtVisitContent", "x" } });
                Assert.Contains("alert('该资料的状态已被改变！')", client.Html);
                // The refused save adds no lead: only the first contact's row remains.
                Assert.Equal(1, Rows("SELECT * FROM SALES_LEAD WHERE SL_CUST_KEY = '" + cust + "'").Rows.Count);
            }
        }
    }
}
