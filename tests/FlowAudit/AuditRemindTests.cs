/*
 * Tests the approval reminders that AuditRemind sends for orders, quotations and visits. Each test
 * first creates its records through the web pages, logged in as the administrator. It then sets
 * the reminder template with SetTemplate and calls the AuditRemind method directly. The test
 * either waits for the mail to reach the local mail server through Mailed or reads the SMS_RECORD
 * row. The expected text is rebuilt from database columns, so the checks follow whatever values
 * the pages stored. Keys come from NewKey, and the addresses and names built from them keep each
 * test's mail and rows apart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;
using static Lorrolio.CRMS.Tests.SendMail.SendMailHost;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// AuditRemind: the approval reminders of an order, a quotation and a visit, each built from its
    /// SET_REMID_MSG template and the rows it names, sent through the enabled Mail_Setting row's server.
    /// </summary>
    [Collection("site")]
    public class AuditRemindTests
    {
        private readonly SiteFixture site;

        public AuditRemindTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// A single shared SqlHelper, used here only for the direct SMS_RECORD query.
        /// </summary>
        private static readonly SqlHelper Db = SqlHelper.GetInstance();

        /// <summary>An employee with his login entered on EmployeeInfo (as EmployeeBL reads them); his number.</summary>
        internal static string Employee(WebFormsClient admin, string name, string email, string mobile)
        {
            admin.Get("SystemSetting/EmployeeInfo.aspx?op=1");
            admin.Post(new Dictionary<string, string> { { "txtEmpName", name }, { "txtTel", "021-5555" }, { "txtEmail", email }, { "txtMobile", mobile }, { "txtLoginName", "ar" + Guid.NewGuid().ToString("N").Substring(0, 8) },
                { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" }, { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", "1" }, { "btnSave", "保存" } });
            Assert.Contains("CloseWindow()", admin.Html);
            // The number is looked up by name, so the name must be unique; the callers build it
            // from a fresh key.
            return Convert.ToString(Scalar("SELECT EMP_EMP_NO FROM EMPLOYEE WHERE EMP_NAME = @p0", name));
        }

        /// <summary>An employee "Emp {key}" and an order of the customer "Cust {key}" entered on NewOrder; the employee's number and the order's.</summary>
        private string[] AddEmployeeAndOrder(string key, string email, string mobile)
        {
            // The client must be logged in as the administrator, since the administrator becomes
            // the order's salesman.
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string emp = Employee(admin, "Emp " + key, email, mobile);
                // The order is saved for a new customer owned by the administrator, with one
                // product line built from the same key.
                NewOrderTests.SaveOrder(admin, NewOrderTests.OwnedCustomer(admin, "Cust " + key), key, new[] { "P" + key, "甲" + key, "1", "1", "1" });
                return new[] { emp, NewOrderTests.Value(admin.Html, "txtOrderNO") };
            }
        }

        /// <summary>The administrator's name: the salesman of what he enters.</summary>
        private static object Admin() { return Scalar("SELECT EMP_NAME FROM EMPLOYEE WHERE EMP_EMP_NO = N'1'"); }

        /// <summary>A column of the order's row.</summary>
        private static object Of(string order, string column)
        {
            // The column name is concatenated into the SQL; only the fixed column names of these
            // tests are passed to it.
            return Scalar("SELECT " + column + " FROM SALES_ORDER WHERE SO_ORDER_NO = @p0", order);
        }

        /// <summary>Runs a reminder (or the post of a screen that sends one) with the mail server (127.0.0.1:2525) as the enabled Mail_Setting row; gives the first
        /// new mail it took for the address within the wait, or null.</summary>
        internal static Mail Mailed(string address, Action remind, int waitMs)
        {
            // Configuring the mail server before counting means the count and the reminder use the
            // same server.
            RunServers();
            UseMailServer(2525);
            // Mails already held for the address are counted first, so that earlier mail is never
            // mistaken for the new one. With two old mails, for example, the first new mail is
            // mails[2].
            int before = MailsTo(address).Count;
            remind();
            DateTime until = DateTime.Now.AddMilliseconds(waitMs);
            // Polls every 100 ms until the deadline; the loop always makes at least one check,
            // even with a very short wait.
            do
            {
                List<Mail> mails = MailsTo(address);
                if (mails.Count > before)
                    return mails[before];
                Thread.Sleep(100);
            } while (DateTime.Now < until);
            return null;
        }

        private static List<MultiSelect> Auditor(string empNo)
        {
            // The auditor list holds just one entry whose select key is the employee number, so
            // the reminder goes to that employee's address or mobile.
            return new List<MultiSelect> { new MultiSelect { MS_SELECT_KEY = empNo } };
        }

        private static void Remind(string[] empAndOrder)
        {
            // AU_REL_KEY carries the order number; the employee number goes through the auditor
            // list.
            new AuditRemind().SendOrderAuditReminder(new AUDIT { AU_REL_KEY = empAndOrder[1] }, Auditor(empAndOrder[0]), 1);
        }

        [Fact]
        public void OrderReminderIsBuiltFromItsTemplateAndTheOrderAndReachesTheMailServer()
        {
            string key = NewKey();
            string address = "aud-" + key.ToLowerInvariant() + "@localhost";
            string[] empAndOrder = AddEmployeeAndOrder(key, address, "");
            // The two flags switch mail on and SMS off for this template, the reverse of the SMS
            // test below.
            SetTemplate((int)ConstantEnum.MailTemplateLanguage.OrderCreatorConfigure, 1, 0, "Order to audit " + key,
                "[Employee Name]: [Order Number] of [Order Date], [Customer Name], [Salesman], [Company Name]", "");

            Mail mail = Mailed(address, () => Remind(empAndOrder), 30000);

            Assert.NotNull(mail);
            Assert.Contains(address, mail.Recipients);
            // the subject template is sent as it stands; the body's tags are filled in
            Assert.Equal("Order to audit " + key, mail.Subject);
            // The expected body follows the template's tag order, with the date formatted the same
            // way as the mail (the current culture's short date). The salesman and the company are
            // read from the database, not fixed.
            Assert.Equal("Emp " + key + ": " + empAndOrder[1] + " of " + Convert.ToDateTime(Of(empAndOrder[1], "SO_ORDER_DT")).ToShortDateString() + ", Cust " + key + ", " + Of(empAndOrder[1], "SO_SALES_NAME") + ", " + Company(), mail.Body.Trim());
        }

        /// <summary>
        /// The company name is read through the same business class that fills the [Company Name]
        /// tag.
        /// </summary>
        internal static string Company() { return new CompanyInfoBL().GetModel().CP_NAME; }

        [Fact]
        public void WithMailSwitchedOffTheOrderReminderGoesToTheMobileThroughTheSmsGatewayAndIsRecorded()
        {
            RunServers(); // the SMS gateway stand-in
            string key = NewKey();
            string mobile = NewMobile();
            string[] empAndOrder = AddEmployeeAndOrder(key, "aud-" + key.ToLowerInvariant() + "@localhost", mobile);
            // With mail off and only an SMS template, the reminder has no mail to send and goes to
            // the mobile instead.
            SetTemplate((int)ConstantEnum.MailTemplateLanguage.OrderCreatorConfigure, 0, 1, "", "", "[Order Number] [Customer Name] [Salesman]");
            UseSmsAccount();
            Remind(empAndOrder);

            DataTable sent = null;
            // The mobile from NewMobile is unique, so exactly one SMS_RECORD row belongs to this
            // reminder.
            Db.LoadData(CommandType.Text, "SELECT SMS_CONTENT, SMS_STATUS_CD FROM SMS_RECORD WHERE SMS_TO = @p0", ref sent, Param("@p0", mobile));
            DataRow row = Assert.Single(sent.Rows.Cast<DataRow>());
            Assert.Equal(empAndOrder[1] + " Cust " + key + " " + Of(empAndOrder[1], "SO_SALES_NAME"), row["SMS_CONTENT"]);
            Assert.Equal(1, Convert.ToInt32(row["SMS_STATUS_CD"])); // the gateway answered 000
        }

        [Fact]
        public void QuotationReminderMailsTheAuditorTheQuotationItsCustomerAndTheSalesmanOfItsOpportunity()
        {
            string id = NewKey();
            string address = "auditor-" + id.ToLowerInvariant() + "@localhost";
            SetTemplate((int)ConstantEnum.MailTemplateLanguage.QuotationCreatorConfigure, 1, 0, "Quotation to audit",
                "[Employee Name]: [Quotation Number] of [Quotation Date], [Customer Name], [Salesman], [Company Name]", "");
            string auditor;
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                auditor = Employee(admin, "Auditor " + id, address, "");
                // The quotation (QuotationInfo) and the opportunity it makes, whose salesman is the administrator.
                QuotationTests.NewQuotation(admin, NewOrderTests.OwnedCustomer(admin, "Quoted " + id), id, "chance", "", new[] { "P" + id, "甲", "1", "1" });
            }

            // The quotation's key is the same id that was passed to NewQuotation, so the expected
            // body repeats id as the quotation number.
            Mail mail = Mailed(address, () => new AuditRemind().SendQuotationAuditReminder(new AUDIT { AU_REL_KEY = id }, Auditor(auditor), 1), 30000);

            Assert.NotNull(mail);
            Assert.Contains(address, mail.Recipients);
            // The salesman is the administrator because the opportunity was created by him.
            Assert.Equal("Auditor " + id + ": " + id + " of " + Convert.ToDateTime(Scalar("SELECT QUOT_DATE FROM SALES_QUOTATION WHERE QUOT_NO = @p0", id)).ToShortDateString()
                + ", Quoted " + id + ", " + Admin() + ", " + Company(), mail.Body.Trim());
        }

        [Fact]
        public void VisitReminderNamesTheVisitItsCustomerAndVisitor_AndAnUnknownVisitSendsNone()
        {
            string id = NewKey();
            string address = "visit-" + id.ToLowerInvariant() + "@localhost";
            SetTemplate((int)ConstantEnum.MailTemplateLanguage.VisitCreatorConfigure, 1, 0, "Visit to audit", "[Out Number] [Out Date] [Customer Name] [Salesman]", "");
            string auditor, visit;
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                auditor = Employee(admin, "Visitor " + id, address, "");
                // The administrator's visit of the customer, entered on TrackOutContactInfo.
                string cust = CreateCustomerTests.NewCustomer(admin, "Visited " + id, "0755-49");
                admin.Get("Studio/TrackOutContactInfo.aspx?op=new");
                admin.Post(new Dictionary<string, string> { { "CID", cust }, { "txtCustName", "Visited " + id }, { "txtContactMan", "张三" }, { "txtContactPhone", "139" },
                    { "txtVisitSubject", "访" + id }, { "TxtVisitContent", "介绍产品" }, { "btnSave", "保存" } });
                // The visit key is found through its subject, made unique by the id.
                visit = Convert.ToString(Scalar("SELECT SLO_KEY FROM TRACK_CONTACT_OUT WHERE SLO_SUBJECT = @p0", "访" + id));
            }

            Mail mail = Mailed(address, () => new AuditRemind().SendVisitedAuditReminder(new AUDIT { AU_REL_KEY = visit }, Auditor(auditor), 1), 30000);
            Assert.NotNull(mail);
            Assert.Equal(visit + " " + Convert.ToDateTime(Scalar("SELECT SLO_LEAD_DT FROM TRACK_CONTACT_OUT WHERE SLO_KEY = @p0", visit)).ToShortDateString() + " Visited " + id + " " + Admin(), mail.Body.Trim());

            // The short two-second wait is enough here because no mail is expected; a key that
            // matches no visit must produce no mail at all.
            Assert.Null(Mailed(address, () => new AuditRemind().SendVisitedAuditReminder(new AUDIT { AU_REL_KEY = visit + "X" }, Auditor(auditor), 1), 2000));
        }

    }
}
