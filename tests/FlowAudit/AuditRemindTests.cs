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
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;
using static Lorrolio.CRMS.Tests.SendMail.SendMailHost;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// AuditRemind (001): the approval reminders of an order, a quotation and a visit, each built from its
    /// SET_REMID_MSG template and the rows it names, sent through the enabled Mail_Setting row's server.
    /// </summary>
    [Collection("site")]
    public class AuditRemindTests
    {
        private readonly SiteFixture site;

        public AuditRemindTests(SiteFixture site) { this.site = site; }

        private static readonly SqlHelper Db = SqlHelper.GetInstance();

        private static readonly DateTime OrderDate = new DateTime(2026, 3, 14);

        /// <summary>An employee "Emp {key}" with his login entered on EmployeeInfo (as EmployeeBL reads them) and an order of the
        /// customer "Cust {key}" entered on NewOrder; the employee's number and the order's.</summary>
        private string[] AddEmployeeAndOrder(string key, string email, string mobile)
        {
            using (WebFormsClient admin = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                admin.Get("SystemSetting/EmployeeInfo.aspx?op=1");
                admin.Post(new Dictionary<string, string> { { "txtEmpName", "Emp " + key }, { "txtTel", "021-5555" }, { "txtEmail", email }, { "txtMobile", mobile }, { "txtLoginName", key },
                    { "txtPassword", "pw1" }, { "txtConfirmPassword", "pw1" }, { "ddlDept$hfdeptid", "1" }, { "ddlDept$divshow", "总公司" }, { "ddlGroup", "1" }, { "btnSave", "保存" } });
                Assert.Contains("CloseWindow()", admin.Html);
                NewOrderTests.SaveOrder(admin, NewOrderTests.OwnedCustomer(admin, "Cust " + key), key, new[] { "P" + key, "甲" + key, "1", "1", "1" });
                return new[] { Convert.ToString(Scalar("SELECT EMP_EMP_NO FROM EMPLOYEE WHERE EMP_NAME = @p0", "Emp " + key)), NewOrderTests.Value(admin.Html, "txtOrderNO") };
            }
        }

        /// <summary>A column of the order's row.</summary>
        private static object Of(string order, string column)
        {
            return Scalar("SELECT " + column + " FROM SALES_ORDER WHERE SO_ORDER_NO = @p0", order);
        }

        /// <summary>Runs a reminder with the mail server (127.0.0.1:2525) as the enabled Mail_Setting row; gives the first
        /// new mail it took for the address within the wait, or null.</summary>
        private static Mail Mailed(string address, Action remind, int waitMs)
        {
            RunServers();
            UseMailServer(2525);
            int before = MailsTo(address).Count;
            remind();
            DateTime until = DateTime.Now.AddMilliseconds(waitMs);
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
            return new List<MultiSelect> { new MultiSelect { MS_SELECT_KEY = empNo } };
        }

        private static void Remind(string[] empAndOrder)
        {
            new AuditRemind().SendOrderAuditReminder(new AUDIT { AU_REL_KEY = empAndOrder[1] }, Auditor(empAndOrder[0]), 1);
        }

        [Fact]
        public void OrderReminderIsBuiltFromItsTemplateAndTheOrderAndReachesTheMailServer()
        {
            string key = NewKey();
            string address = "aud-" + key.ToLowerInvariant() + "@localhost";
            string[] empAndOrder = AddEmployeeAndOrder(key, address, "");
            SetTemplate((int)ConstantEnum.MailTemplateLanguage.OrderCreatorConfigure, 1, 0, "Order to audit " + key,
                "[Employee Name]: [Order Number] of [Order Date], [Customer Name], [Salesman], [Company Name]", "");

            Mail mail = Mailed(address, () => Remind(empAndOrder), 30000);

            Assert.NotNull(mail);
            Assert.Contains(address, mail.Recipients);
            // the subject template is sent as it stands; the body's tags are filled in
            Assert.Equal("Order to audit " + key, mail.Subject);
            Assert.Equal("Emp " + key + ": " + empAndOrder[1] + " of " + Convert.ToDateTime(Of(empAndOrder[1], "SO_ORDER_DT")).ToShortDateString() + ", Cust " + key + ", " + Of(empAndOrder[1], "SO_SALES_NAME") + ", " + Company(), mail.Body.Trim());
        }

        private static string Company() { return new CompanyInfoBL().GetModel().CP_NAME; }

        [Fact]
        public void WithMailSwitchedOffTheOrderReminderGoesToTheMobileThroughTheSmsGatewayAndIsRecorded()
        {
            RunServers(); // the SMS gateway stand-in
            string key = NewKey();
            string mobile = NewMobile();
            string[] empAndOrder = AddEmployeeAndOrder(key, "aud-" + key.ToLowerInvariant() + "@localhost", mobile);
            SetTemplate((int)ConstantEnum.MailTemplateLanguage.OrderCreatorConfigure, 0, 1, "", "", "[Order Number] [Customer Name] [Salesman]");
            UseSmsAccount();
            Remind(empAndOrder);

            DataTable sent = null;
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
            Exec("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES (@p0, @p1)", id, "Quoted Customer");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME) VALUES (@p0, @p1)", id, "Sales Person");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_EMAIL) VALUES (@p0, @p1, @p2)", id + "A", "Auditor", address);
            Exec("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY) VALUES (@p0, '', @p0)", id + "A");
            Exec("INSERT INTO SALES_REFERRL (SRF_KEY, SRF_SUBJECT, SRF_CUST_KEY, SRF_EMP_NO) VALUES (@p0, @p1, @p0, @p0)", id, "chance");
            Exec("INSERT INTO SALES_QUOTATION (QUOT_NO, QUOT_DATE, QUOT_CUST_KEY, QUOT_REF_KEY) VALUES (@p0, @p1, @p0, @p0)", id, OrderDate);

            Mail mail = Mailed(address, () => new AuditRemind().SendQuotationAuditReminder(new AUDIT { AU_REL_KEY = id }, Auditor(id + "A"), 1), 30000);

            Assert.NotNull(mail);
            Assert.Contains(address, mail.Recipients);
            Assert.Equal("Auditor: " + id + " of " + OrderDate.ToShortDateString() + ", Quoted Customer, Sales Person, " + Company(), mail.Body.Trim());
        }

        [Fact]
        public void VisitReminderNamesTheVisitItsCustomerAndVisitor_AndAnUnknownVisitSendsNone()
        {
            string id = NewKey();
            string address = "visit-" + id.ToLowerInvariant() + "@localhost";
            SetTemplate((int)ConstantEnum.MailTemplateLanguage.VisitCreatorConfigure, 1, 0, "Visit to audit", "[Out Number] [Out Date] [Customer Name] [Salesman]", "");
            Exec("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES (@p0, @p1)", id, "Visited Customer");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_EMAIL) VALUES (@p0, @p1, @p2)", id, "Visitor", address);
            Exec("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY) VALUES (@p0, '', @p0)", id);
            Exec("INSERT INTO TRACK_CONTACT_OUT (SLO_KEY, SLO_CUST_KEY, SLO_EMP_NO, SLO_LEAD_DT) VALUES (@p0, @p0, @p0, @p1)", id, OrderDate);

            Mail mail = Mailed(address, () => new AuditRemind().SendVisitedAuditReminder(new AUDIT { AU_REL_KEY = id }, Auditor(id), 1), 30000);
            Assert.NotNull(mail);
            Assert.Equal(id + " " + OrderDate.ToShortDateString() + " Visited Customer Visitor", mail.Body.Trim());

            Assert.Null(Mailed(address, () => new AuditRemind().SendVisitedAuditReminder(new AUDIT { AU_REL_KEY = id + "X" }, Auditor(id), 1), 2000));
        }

    }
}
