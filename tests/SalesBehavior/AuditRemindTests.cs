using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.FlowAudit;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Tests.SendMail;
using Xunit;

namespace Lorrolio.CRMS.Tests.SalesBehavior
{
    /// <summary>
    /// AuditRemind's quotation reminder, and what its visit reminder reads through the business class
    /// as it calls it, over the schema of db/.
    /// </summary>
    [Collection("site")]
    public class AuditRemindTests
    {
        private static readonly SqlHelper database = SqlHelper.GetInstance();

        public AuditRemindTests(SiteFixture site) { }

        private static object[] Params(object[] values)
        {
            object[] pms = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
                pms[i] = SqlHelperExtensions.Param("@p" + i, values[i]);
            return pms;
        }

        private static void Exec(string sql, params object[] values)
        {
            database.ExecuteNonqueryWithParam(sql, Params(values));
        }

        private static DataTable Load(string sql, params object[] values)
        {
            DataTable dt = null;
            database.LoadData(CommandType.Text, sql, ref dt, Params(values));
            return dt;
        }

        /// <summary>A mail server on a free local port that takes one message and keeps its text.</summary>
        private sealed class SmtpCapture : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Task<string> received;

            public SmtpCapture()
            {
                listener.Start();
                received = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        StringBuilder data = new StringBuilder();
                        writer.WriteLine("220 localhost");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                            {
                                writer.WriteLine("354 go on");
                                while ((line = reader.ReadLine()) != null && line != ".")
                                    data.Append(line).Append('\n');
                                writer.WriteLine("250 taken");
                            }
                            else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            else
                                writer.WriteLine("250 ok");
                        }
                        return data.ToString();
                    }
                });
            }

            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public string WaitForMessage(TimeSpan timeout)
            {
                Assert.True(received.Wait(timeout), "no mail came");
                return received.Result;
            }

            public void Dispose() { listener.Stop(); }
        }

        [Fact]
        public void QuotationReminderMailsTheAuditorTheQuotationItsCustomerAndTheSalesmanOfItsOpportunity()
        {
            string id = "T" + DateTime.Now.Ticks.ToString().Substring(8);
            string address = "auditor-" + id.ToLowerInvariant() + "@localhost";
            int classId = (int)ConstantEnum.MailTemplateLanguage.QuotationCreatorConfigure;
            DataTable template = Load("SELECT * FROM SET_REMID_MSG WHERE SS_Class_ID = @p0", classId);
            DataTable enabled = Load("SELECT MAILINFO_KEY FROM Mail_Setting WHERE ENABLE = 1");
            using (SmtpCapture smtp = new SmtpCapture())
            {
                Exec("DELETE FROM SET_REMID_MSG WHERE SS_Class_ID = @p0", classId);
                Exec("INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet) VALUES (@p0, 1, 0, @p1, @p2)",
                     classId, "Quotation to audit", "[Employee Name]: [Quotation Number] of [Quotation Date], [Customer Name], [Salesman], [Company Name]");
                Exec("UPDATE Mail_Setting SET ENABLE = 0");
                Exec("INSERT INTO Mail_Setting (MAILINFO_KEY, DISPLAYNAME, HOST, PORT, LOGIN, PASSOWORD, ENABLE, REPLYADDRESS) VALUES (@p0, 'CRM', '127.0.0.1', @p1, 'crm', 'crm', 1, 'crm@localhost')", id, smtp.Port);
                Exec("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES (@p0, @p1)", id, "Quoted Customer");
                Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME) VALUES (@p0, @p1)", id, "Sales Person");
                Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_EMAIL) VALUES (@p0, @p1, @p2)", id + "A", "Auditor", address);
                Exec("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY) VALUES (@p0, '', @p0)", id + "A");
                Exec("INSERT INTO SALES_REFERRL (SRF_KEY, SRF_SUBJECT, SRF_CUST_KEY, SRF_EMP_NO) VALUES (@p0, @p1, @p0, @p0)", id, "chance");
                Exec("INSERT INTO SALES_QUOTATION (QUOT_NO, QUOT_DATE, QUOT_CUST_KEY, QUOT_REF_KEY) VALUES (@p0, @p1, @p0, @p0)", id, new DateTime(2026, 3, 4));
                try
                {
                    AUDIT audit = new AUDIT();
                    audit.AU_REL_KEY = id;
                    MultiSelect auditor = new MultiSelect();
                    auditor.MS_SELECT_KEY = id + "A";
                    new AuditRemind().SendQuotationAuditReminder(audit, new List<MultiSelect> { auditor }, 1);

                    SendMailHost.Mail mail = SendMailHost.Mail.Parse(smtp.WaitForMessage(TimeSpan.FromSeconds(20)));
                    Assert.Contains(address, mail.Recipients);
                    Assert.Equal("Quotation to audit", mail.Subject);
                    Assert.Equal("Auditor: " + id + " of " + new DateTime(2026, 3, 4).ToShortDateString() + ", Quoted Customer, Sales Person, " + new CompanyInfoBL().GetModel().CP_NAME, mail.Body.Trim());
                }
                finally
                {
                    Exec("DELETE FROM SALES_QUOTATION WHERE QUOT_NO = @p0", id);
                    Exec("DELETE FROM SALES_REFERRL WHERE SRF_KEY = @p0", id);
                    Exec("DELETE FROM USERS WHERE USER_ID = @p0", id + "A");
                    Exec("DELETE FROM EMPLOYEE WHERE EMP_EMP_NO IN (@p0, @p1)", id, id + "A");
                    Exec("DELETE FROM CUST WHERE CUST_KEY = @p0", id);
                    Exec("DELETE FROM Mail_Setting WHERE MAILINFO_KEY = @p0", id);
                    foreach (DataRow row in enabled.Rows)
                        Exec("UPDATE Mail_Setting SET ENABLE = 1 WHERE MAILINFO_KEY = @p0", row["MAILINFO_KEY"]);
                    Exec("DELETE FROM SET_REMID_MSG WHERE SS_Class_ID = @p0", classId);
                    foreach (DataRow row in template.Rows)
                        Exec("INSERT INTO SET_REMID_MSG (" + string.Join(", ", template.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) + ") VALUES (" +
                             string.Join(", ", template.Columns.Cast<DataColumn>().Select(c => "@p" + c.Ordinal)) + ")", row.ItemArray);
                }
            }
        }

        [Fact]
        public void VisitReminderGetsOneRowWithCustomerAndVisitorOrNoneForAnUnknownKey()
        {
            string id = "V" + DateTime.Now.Ticks.ToString().Substring(8);
            Exec("INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES (@p0, @p1)", id, "Visited Customer");
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME) VALUES (@p0, @p1)", id, "Visitor");
            Exec("INSERT INTO TRACK_CONTACT_OUT (SLO_KEY, SLO_CUST_KEY, SLO_EMP_NO, SLO_LEAD_DT) VALUES (@p0, @p0, @p0, @p1)", id, new DateTime(2026, 5, 6, 9, 30, 0));
            try
            {
                TrackContactOutBL bll = new TrackContactOutBL();
                DataTable dt = new DataTable();
                bll.DtInitValue(id, ref dt);
                DataRow row = Assert.Single(dt.Rows.Cast<DataRow>());
                Assert.Equal(id, row["SLO_KEY"] + "");
                Assert.Equal("Visited Customer", row["CUS_NM_LINE"] + "");
                Assert.Equal("Visitor", row["SLO_EMP_NAME"] + "");
                Assert.Equal(new DateTime(2026, 5, 6, 9, 30, 0), Method.FixToDateTime(row["SLO_LEAD_DT"]));

                bll.DtInitValue(id + "X", ref dt);
                Assert.Equal(0, dt.Rows.Count);
            }
            finally
            {
                Exec("DELETE FROM TRACK_CONTACT_OUT WHERE SLO_KEY = @p0", id);
                Exec("DELETE FROM EMPLOYEE WHERE EMP_EMP_NO = @p0", id);
                Exec("DELETE FROM CUST WHERE CUST_KEY = @p0", id);
            }
        }
    }
}
