/*
 * Drives the activity form over HTTP and reads the saved rows back from the database. NewActivity
 * opens the form in new mode for a related record and posts a default set of fields that the
 * caller's dictionary can override. Activity loads an activity by subject together with its
 * reminder time. The tests enter, view, edit and complete an activity, check the related-record
 * picker for two modules, and check that an activity assigned to another employee shows no edit
 * link.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// The activity form (ActivityInfo: new for a customer with a reminder, view, edit, done), over HTTP.
    /// </summary>
    [Collection("site")]
    public class ActivityInfoTests
    {
        /// <summary>
        /// One shared helper serves every database read in this class.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private const string Info = "SalesBehavior/ActivityInfo.aspx";
        private readonly SiteFixture site;

        public ActivityInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new activity of the customer through the form (opened from the customer: RelateModuleID 1; or from another
        /// module's record, whose customer it takes).</summary>
        internal static void NewActivity(WebFormsClient client, string cust, string subject, Dictionary<string, string> more, string module = "1")
        {
            // RelateKey carries the customer key when the module is 1; otherwise it carries the
            // other record's key, as ActivityListTests does with an opportunity and module 2.
            client.Get(Info + "?op=1&RelateModuleID=" + module + "&RelateKey=" + cust);
            // The defaults plan the start for 2030-01-02 10:00 with a reminder of value 1 and type
            // 2; the first test reads this back as a reminder at 09:00.
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtActSubject", subject }, { "drpActType", "1" }, { "drpActStatus", "0" },
                { "txtActPlanStartDt", "2030-01-02 10:00" }, { "chkRemind", "on" }, { "txtRemindValue", "1" }, { "drpRemindType", "2" }, { "btnSave", "保存" } };
            // Entries in more replace defaults that have the same key, so callers set only the
            // fields they are testing.
            foreach (KeyValuePair<string, string> kv in more)
            {
                form[kv.Key] = kv.Value;
            }
            client.Post(form);
        }

        internal static DataRow Activity(string subject)
        {
            DataTable dt = new DataTable();
            // The left join keeps activities that have no reminder, with RMD_RMIND_TIME then
            // DBNull; RMD_RELATE_TYP_CD = 1 restricts the join to reminder rows of that relate
            // type.
            db.LoadData("SELECT A.*, R.RMD_RMIND_TIME FROM ACTIVITY A LEFT JOIN REMIND R ON R.RMD_RELATE_KEY = A.ACT_KEY AND R.RMD_RELATE_TYP_CD = 1"
                + " WHERE A.ACT_SUBJECT = N'" + subject + "'", ref dt);
            // Returns null when no activity has the subject, and the first row when several do;
            // the random subjects keep it to one.
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        [Fact]
        public void Activity_EnteredWithAReminderViewedEditedAndDone()
        {
            // The random suffix makes the subject unique for Activity's lookup.
            string name = "活" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-72");
                NewActivity(client, cust, name, new Dictionary<string, string>());
                // CloseWindow() in the response is taken as the sign that the new form saved.
                Assert.Contains("CloseWindow()", client.Html);
                DataRow row = Activity(name);
                string key = row["ACT_KEY"].ToString();
                Assert.Equal(cust, row["ACT_CUS_KEY"]);
                // No assignee was posted, and ACT_ASSIGN_TO must then be 1.
                Assert.Equal("1", row["ACT_ASSIGN_TO"]);
                // The planned 10:00 less one unit of reminder type 2 gives 09:00.
                Assert.Equal(new DateTime(2030, 1, 2, 9, 0, 0), Convert.ToDateTime(row["RMD_RMIND_TIME"]));

                // A superior's opinion entered on the dialog the form opens (ActivityOpinion) is shown on the form.
                client.Get("SalesBehavior/ActivityOpinion.aspx?ACT_KEY=" + key + "&op=1");
                client.Post(new Dictionary<string, string> { { "txtContent", name + "意见" }, { "btnSave", "保存" } });
                client.Get(Info + "?op=0&ACT_KEY=" + key);
                Assert.Contains(name, client.Html);
                Assert.Contains(name + "意见", client.Html);
                // The view page must offer the edit link (op=2) on this activity; the & appears
                // HTML-encoded as &amp;.
                Assert.Contains("ActivityInfo.aspx?op=2&amp;ACT_KEY=" + key, client.Html);

                client.Get(Info + "?op=2&ACT_KEY=" + key);
                // Status and type both become 2 in place of 0 and 1, and the subject is renamed,
                // so the row is looked up again under name + 改.
                client.Post(new Dictionary<string, string> { { "txtActSubject", name + "改" }, { "drpActType", "2" }, { "drpActStatus", "2" },
                    { "drpRemindType", "2" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                row = Activity(name + "改");
                Assert.Equal(2, Convert.ToInt32(row["ACT_STATUS"]));
                Assert.Equal(2, Convert.ToInt32(row["ACT_TYPE"]));

                // A done activity opens for edit with only its status open.
                client.Get(Info + "?op=2&ACT_KEY=" + key);
                // The regex follows the rendered attribute order: readonly comes before name.
                Assert.Matches("<input[^>]*readonly=\"ReadOnly\"[^>]*name=\"txtActSubject\"", client.Html);
                // The status select must carry neither a disabled attribute nor the e5e5e5 grey.
                Assert.DoesNotMatch("<select[^>]*name=\"drpActStatus\"[^>]*(disabled|e5e5e5)", client.Html);
            }
        }

        /// <summary>The activity of a record (as its RelateActivityList opens it) opens the picker of the record's module on 相关's "..."
        /// (btnSearchRelateModule), whose postback reads the choice from the session.</summary>
        [Fact]
        public void RelateButton_OpensTheModulesPicker()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                foreach (string[] m in new[] { new[] { "2", "SalesBehavior/SelectOpportunity.aspx" }, new[] { "4", "SalesBehavior/SelectOrder.aspx" } })
                {
                    // RelateKey X need not exist, because only the button's markup is checked.
                    client.Get(Info + "?op=1&RelateModuleID=" + m[0] + "&RelateKey=X");
                    // The onclick must open a modal dialog whose linkPath names the module's
                    // picker page; the parenthesis is escaped for the regex.
                    Assert.Matches("name=\"btnSearchRelateModule\"[^>]*onclick=\"return window.showModalDialog\\([^>]*linkPath=" + m[1], client.Html);
                }
            }
        }

        [Fact]
        public void AnotherEmployeesActivity_OffersNoEdit()
        {
            string name = "他" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // NewEmployee returns the employee number, which is used below as the assignee.
            string emp = Lorrolio.CRMS.Tests.SystemSetting.EmployeeListTests.NewEmployee("他人" + name);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-73");
                // Both the hidden number and the visible assignee field are posted with that
                // number.
                NewActivity(client, cust, name, new Dictionary<string, string> { { "hfAssignEmpNo", emp }, { "txtAssignTo", emp } });
                string key = Activity(name)["ACT_KEY"].ToString();
                Assert.Equal(emp, Activity(name)["ACT_ASSIGN_TO"]);
                client.Get(Info + "?op=0&ACT_KEY=" + key);
                Assert.Contains(name, client.Html);
                // Unlike the activity in the first test, this view must carry no op=2 link.
                Assert.DoesNotContain("ActivityInfo.aspx?op=2", client.Html);
            }
        }
    }
}
