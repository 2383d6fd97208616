using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Tests.SendMail;
using Xunit;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.Tests.FlowAudit
{
    /// <summary>
    /// AuditRemind (001): the approval reminders of an order, a quotation and a visit, each built from its
    /// SET_REMID_MSG template and the rows it names, sent through the enabled Mail_Setting row's server.
    /// </summary>
    [Collection("site")]
    public class AuditRemindTests
    {
        public AuditRemindTests(SiteFixture site) { }

        private static readonly SqlHelper Db = SqlHelper.GetInstance();

        private static void Exec(string sql, params object[] values)
        {
            object[] pms = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
                pms[i] = Param("@p" + i, values[i]);
            Db.ExecuteNonqueryWithParam(CommandType.Text, sql, pms);
        }

        private static readonly DateTime OrderDate = new DateTime(2026, 3, 14);

        /// <summary>An employee (with a login, as EmployeeBL reads them) and an order of the same key.</summary>
        private static void AddEmployeeAndOrder(string key, string email, string mobile)
        {
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_EMAIL, EMP_MOBILE_PHONE_NO, EMP_DEL_FG) VALUES (@p0, @p1, @p2, @p3, 0)",
                 key, "Emp " + key, email, mobile);
            Exec("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY) VALUES (@p0, '', @p0)", key);
            Exec("INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_CUST_NAME, SO_SALES_NAME) VALUES (@p0, @p1, @p2, @p3)",
                 key, OrderDate, "Cust " + key, "Sales " + key);
        }

        /// <summary>A reminder's template (SET_REMID_MSG) with its mail and SMS switches.</summary>
        private static void SetTemplate(ConstantEnum.MailTemplateLanguage template, int mail, int sms, string subject, string body, string smsText)
        {
            Exec("DELETE FROM SET_REMID_MSG WHERE SS_Class_ID = @p0", (int)template);
            Exec("INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) " +
                 "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", (int)template, template.ToString(), mail, sms, subject, body, smsText);
        }

        /// <summary>Runs a reminder with a local mail server as the enabled Mail_Setting row; gives the mail it took, or null.</summary>
        private static SendMailHost.Mail Mailed(Action remind, int waitMs)
        {
            using (MailSink sink = new MailSink())
            {
                Exec("UPDATE Mail_Setting SET ENABLE = 0");
                Exec("DELETE FROM Mail_Setting WHERE MAILINFO_KEY = 'AUDIT_TEST'");
                Exec("INSERT INTO Mail_Setting (MAILINFO_KEY, MAILINFO_NAME, DISPLAYNAME, HOST, PORT, LOGIN, PASSOWORD, ENABLE, REPLYADDRESS) " +
                     "VALUES ('AUDIT_TEST', 'test', 'CRM', '127.0.0.1', @p0, 'crm', 'crm', 1, 'crm@localhost')", sink.Port);
                try
                {
                    remind();
                    string text;
                    return sink.Messages.TryTake(out text, waitMs) ? SendMailHost.Mail.Parse(text) : null;
                }
                finally
                {
                    Exec("DELETE FROM Mail_Setting WHERE MAILINFO_KEY = 'AUDIT_TEST'");
                }
            }
        }

        private static List<MultiSelect> Auditor(string empNo)
        {
            return new List<MultiSelect> { new MultiSelect { MS_SELECT_KEY = empNo } };
        }

        private static void Remind(string key)
        {
            new AuditRemind().SendOrderAuditReminder(new AUDIT { AU_REL_KEY = key }, Auditor(key), 1);
        }

        private static string NewKey() { return "T" + Guid.NewGuid().ToString("N").Substring(0, 12); }

        [Fact]
        public void OrderReminderIsBuiltFromItsTemplateAndTheOrderAndReachesTheMailServer()
        {
            string key = NewKey();
            string address = "aud-" + key.ToLowerInvariant() + "@localhost";
            AddEmployeeAndOrder(key, address, "");
            SetTemplate(ConstantEnum.MailTemplateLanguage.OrderCreatorConfigure, 1, 0, "Order to audit " + key,
                "[Employee Name]: [Order Number] of [Order Date], [Customer Name], [Salesman], [Company Name]", "");

            SendMailHost.Mail mail = Mailed(() => Remind(key), 30000);

            Assert.NotNull(mail);
            Assert.Contains(address, mail.Recipients);
            // the subject template is sent as it stands; the body's tags are filled in
            Assert.Equal("Order to audit " + key, mail.Subject);
            Assert.Equal("Emp " + key + ": " + key + " of " + OrderDate.ToShortDateString() + ", Cust " + key + ", Sales " + key + ", " + Company(),
                         mail.Body.Trim());
        }

        private static string Company() { return new CompanyInfoBL().GetModel().CP_NAME; }

        [Fact]
        public void WithMailSwitchedOffTheOrderReminderGoesToTheMobileThroughTheSmsGatewayAndIsRecorded()
        {
            using (new SendMailHost()) { } // the SMS gateway stand-in (073_SendMailCrm/service.sh servers)
            string key = NewKey();
            string mobile = SendMailHost.NewMobile();
            AddEmployeeAndOrder(key, "aud-" + key.ToLowerInvariant() + "@localhost", mobile);
            SetTemplate(ConstantEnum.MailTemplateLanguage.OrderCreatorConfigure, 0, 1, "", "", "[Order Number] [Customer Name] [Salesman]");
            Exec("UPDATE SMS_SETTING SET SMS_ENABLE = 0");
            Exec("DELETE FROM SMS_SETTING WHERE SMS_LOGINID = 'audit-test'");
            Exec("INSERT INTO SMS_SETTING (SMS_LOGINID, SMS_LOGINPWD, SMS_TYPE, SMS_ENABLE) VALUES ('audit-test', 'secret', 0, 1)");
            try
            {
                Remind(key);
            }
            finally
            {
                Exec("DELETE FROM SMS_SETTING WHERE SMS_LOGINID = 'audit-test'");
            }

            DataTable sent = null;
            Db.LoadData(CommandType.Text, "SELECT SMS_CONTENT, SMS_STATUS_CD FROM SMS_RECORD WHERE SMS_TO = @p0", ref sent, Param("@p0", mobile));
            DataRow row = Assert.Single(sent.Rows.Cast<DataRow>());
            Assert.Equal(key + " Cust " + key + " Sales " + key, row["SMS_CONTENT"]);
            Assert.Equal(1, Convert.ToInt32(row["SMS_STATUS_CD"])); // the gateway answered 000
        }

        [Fact]
        public void QuotationReminderMailsTheAuditorTheQuotationItsCustomerAndTheSalesmanOfItsOpportunity()
        {
            string id = NewKey();
            string address = "auditor-" + id.ToLowerInvariant() + "@localhost";
            SetTemplate(ConstantEnum.MailTemplateLanguage.QuotationCreatorConfigure, 1, 0, "Quotation to audit",
                "[Employee Name]: [Quotation Number] of [Quotation Date], [Customer Name], [Salesman], [Company Name]", "");
            Exec("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES (@p0, @p1)", id, "Quoted Customer");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME) VALUES (@p0, @p1)", id, "Sales Person");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_EMAIL) VALUES (@p0, @p1, @p2)", id + "A", "Auditor", address);
            Exec("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY) VALUES (@p0, '', @p0)", id + "A");
            Exec("INSERT INTO SALES_REFERRL (SRF_KEY, SRF_SUBJECT, SRF_CUST_KEY, SRF_EMP_NO) VALUES (@p0, @p1, @p0, @p0)", id, "chance");
            Exec("INSERT INTO SALES_QUOTATION (QUOT_NO, QUOT_DATE, QUOT_CUST_KEY, QUOT_REF_KEY) VALUES (@p0, @p1, @p0, @p0)", id, OrderDate);

            SendMailHost.Mail mail = Mailed(() => new AuditRemind().SendQuotationAuditReminder(new AUDIT { AU_REL_KEY = id }, Auditor(id + "A"), 1), 30000);

            Assert.NotNull(mail);
            Assert.Contains(address, mail.Recipients);
            Assert.Equal("Auditor: " + id + " of " + OrderDate.ToShortDateString() + ", Quoted Customer, Sales Person, " + Company(), mail.Body.Trim());
        }

        [Fact]
        public void VisitReminderNamesTheVisitItsCustomerAndVisitor_AndAnUnknownVisitSendsNone()
        {
            string id = NewKey();
            string address = "visit-" + id.ToLowerInvariant() + "@localhost";
            SetTemplate(ConstantEnum.MailTemplateLanguage.VisitCreatorConfigure, 1, 0, "Visit to audit", "[Out Number] [Out Date] [Customer Name] [Salesman]", "");
            Exec("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES (@p0, @p1)", id, "Visited Customer");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_EMAIL) VALUES (@p0, @p1, @p2)", id, "Visitor", address);
            Exec("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY) VALUES (@p0, '', @p0)", id);
            Exec("INSERT INTO TRACK_CONTACT_OUT (SLO_KEY, SLO_CUST_KEY, SLO_EMP_NO, SLO_LEAD_DT) VALUES (@p0, @p0, @p0, @p1)", id, OrderDate);

            SendMailHost.Mail mail = Mailed(() => new AuditRemind().SendVisitedAuditReminder(new AUDIT { AU_REL_KEY = id }, Auditor(id), 1), 30000);
            Assert.NotNull(mail);
            Assert.Equal(id + " " + OrderDate.ToShortDateString() + " Visited Customer Visitor", mail.Body.Trim());

            Assert.Null(Mailed(() => new AuditRemind().SendVisitedAuditReminder(new AUDIT { AU_REL_KEY = id + "X" }, Auditor(id), 1), 2000));
        }

        /// <summary>A local SMTP server on a free port that keeps the DATA of each message it takes.</summary>
        private sealed class MailSink : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly BlockingCollection<string> Messages = new BlockingCollection<string>();

            public MailSink()
            {
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                            writer.WriteLine("220 localhost");
                            StringBuilder data = null;
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (data != null)
                                {
                                    if (line == ".")
                                    {
                                        Messages.Add(data.ToString());
                                        data = null;
                                        writer.WriteLine("250 OK");
                                    }
                                    else
                                        data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append('\n');
                                }
                                else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                                {
                                    data = new StringBuilder();
                                    writer.WriteLine("354 go on");
                                }
                                else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                                {
                                    writer.WriteLine("221 bye");
                                    break;
                                }
                                else
                                    writer.WriteLine("250 OK");
                            }
                        }
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
                catch (IOException) { }
            }

            public void Dispose() { listener.Stop(); }
        }
    }
}
