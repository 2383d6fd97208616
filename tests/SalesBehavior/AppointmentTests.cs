/*
 * Enters appointments through AppointmentInfo and checks them in the database and in two lists.
 * NewAppointment posts the new form and returns the key read from the edit link of the response,
 * or an empty string when no such link comes back. Appointment reads the stored row, and Grid cuts
 * the list table out of a page. The tests cover entering, viewing, editing, listing by customer
 * and by saved query, deleting, a refused empty subject, and an edit refused after the opportunity
 * changed while the form was open.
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
    /// Appointments (AppointmentInfo: new with the opportunity it creates, view, edit; AppointmentList: listed by a
    /// saved custom query of module 30030, deleted; AppointmentList_sub: a customer's appointments), over HTTP.
    /// </summary>
    [Collection("site")]
    public class AppointmentTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Info = "SalesBehavior/AppointmentInfo.aspx";
        private readonly SiteFixture site;

        public AppointmentTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new appointment of the customer through the form (its opportunity made from txtOppor); its key.</summary>
        internal static string NewAppointment(WebFormsClient client, string custKey, string subject, string time)
        {
            // op=new with custKey ties the new appointment to that customer.
            client.Get(Info + "?op=new&custKey=" + custKey);
            Dictionary<string, string> form = new Dictionary<string, string> { { "ddlSales", "1" }, { "ddlTatchType", "1" },
                { "txtPlanTime", time }, { "txtSubject", subject }, { "txtContent", "内容" + subject }, { "btnSave", "保存" } };
            // the customer's open opportunity is offered in ddlOppor; without one, the typed subject makes one
            Match oppor = Regex.Match(client.Html, "<option[^>]*value=\"(\\d+)\">商机");
            // The 商机 label prefix is the one the else branch types, so a customer's second
            // appointment picks the opportunity its first one created instead of making another.
            if (oppor.Success)
                form["ddlOppor"] = oppor.Groups[1].Value;
            else
                form["txtOppor"] = "商机" + subject;
            client.Post(form);
            // A failed match yields an empty string, which EmptySubject_IsNotSaved relies on.
            return Regex.Match(client.Html, "AppointmentInfo\\.aspx\\?op=edit&amp;key=([^\"&]+)").Groups[1].Value;
        }

        private static DataRow Appointment(string key)
        {
            DataTable dt = new DataTable();
            db.LoadData("SELECT SA_CONTACT_TITLE, SA_CUST_KEY, SA_SRF_KEY, SA_CONTACT_DT, SA_CONTACT_TYPE FROM SALES_APPOINTMENT WHERE SA_KEY = '" + key + "'", ref dt);
            // Returns null when the key has no row, as after deletion.
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        private static string Grid(string html)
        {
            // Singleline and a lazy match take the gvAppointMentList table up to its first
            // </table>.
            return Regex.Match(html, "<table[^>]*id=\"gvAppointMentList\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Appointments_EnteredListedEditedAndDeleted()
        {
            string name = "约" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                // The first appointment types 商机 + name + 甲 as its opportunity; the second, for
                // the same customer, finds that opportunity offered.
                string first = NewAppointment(client, cust, name + "甲", "2027-01-05 10:00");
                Assert.Contains("保存成功！", client.Html);
                string second = NewAppointment(client, cust, name + "乙", "2027-01-06 09:30");
                DataRow row = Appointment(first);
                Assert.Equal(cust, row["SA_CUST_KEY"]);
                // The time posted as 2027-01-05 10:00 must be stored as exactly that DateTime.
                Assert.Equal(new DateTime(2027, 1, 5, 10, 0, 0), Convert.ToDateTime(row["SA_CONTACT_DT"]));
                Assert.Equal("商机" + name + "甲", db.ExecuteScalar("SELECT SRF_SUBJECT FROM SALES_REFERRL WHERE SRF_KEY = '" + row["SA_SRF_KEY"] + "'"));

                client.Get(Info + "?op=view&key=" + first);
                Assert.Contains(name + "甲", client.Html);
                client.Get(Info + "?op=edit&key=" + first);
                // ddlOppor is posted with the stored SA_SRF_KEY, so the edit keeps the same
                // opportunity.
                client.Post(new Dictionary<string, string> { { "ddlSales", "1" }, { "ddlOppor", row["SA_SRF_KEY"].ToString() }, { "ddlTatchType", "1" },
                    { "txtSubject", name + "丙" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal(name + "丙", Appointment(first)["SA_CONTACT_TITLE"]);

                // The customer's own appointment list must show both the renamed first appointment
                // and the second.
                client.Get("SalesBehavior/AppointmentList_sub.aspx?custkey=" + cust);
                Assert.Contains(name + "丙", Grid(client.Html));
                Assert.Contains(name + "乙", Grid(client.Html));

                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=30030");
                // Saves a query of module 30030 named after this run, with the name in its first
                // condition, then picks it on AppointmentList through a drpAllSearch postback.
                client.Post(new Dictionary<string, string> { { "txtSearchName", name }, { "AdvancedSearchControl1$txtValue0", name }, { "AdvancedSearchControl1$chkDisplay0", "on" }, { "btnSave", "保存" } });
                string query = Regex.Match(client.Html, "value=\"(\\d+)\">" + name + "<").Groups[1].Value;
                client.Get("SalesBehavior/AppointmentList.aspx");
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "丙", grid);
                Assert.Contains(name + "乙", grid);

                // The row holding 乙 is taken, so only the second appointment's box is ticked.
                string rowHtml = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + name + "乙.*?</tr>", RegexOptions.Singleline).Value;
                string box = Regex.Match(rowHtml, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(name + "乙", Grid(client.Html));
                Assert.Contains(name + "丙", Grid(client.Html));
                // The second appointment must be gone from the table as well as from the grid.
                Assert.Null(Appointment(second));
            }
        }

        [Fact]
        public void EmptySubject_IsNotSaved()
        {
            string name = "空" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = NewOrderTests.OwnedCustomer(client, name);
                // An empty subject returns no key, shows the reqSubject required marker, and
                // stores no appointment for the customer.
                Assert.Equal("", NewAppointment(client, cust, "", "2027-01-05 10:00"));
                Assert.Contains("<span id=\"reqSubject\" style=\"color:Red;\">*</span>", client.Html);
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM SALES_APPOINTMENT WHERE SA_CUST_KEY = '" + cust + "'")));
            }
        }

        [Fact]
        public void EditOnceTheOpportunityIsLost_IsRefusedAsChanged()
        {
            string name = "失" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = NewAppointment(client, NewOrderTests.OwnedCustomer(client, name), name, "2027-01-05 10:00");
                // The form is opened before Lose runs on its opportunity, so the post that follows
                // carries data from before that change.
                client.Get(Info + "?op=edit&key=" + key);
                OpportunityLostTests.Lose(client, Appointment(key)["SA_SRF_KEY"].ToString());
                client.Post(new Dictionary<string, string> { { "ddlSales", "1" }, { "ddlTatchType", "1" }, { "txtSubject", name + "改" }, { "btnSave", "保存" } });
                // The page must answer with the status-changed alert, and the stored title must
                // stay as it was.
                Assert.Contains("alert('该资料的状态已被改变！')", client.Html);
                Assert.Equal(name, Appointment(key)["SA_CONTACT_TITLE"]);
            }
        }
    }
}
