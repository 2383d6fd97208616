using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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
    /// AuditRemind (001): the approval reminder of an order, built from its SET_REMID_MSG template and
    /// the order's and employee's rows, sent through the enabled Mail_Setting row's server.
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

        [Fact]
        public void OrderReminderIsBuiltFromItsTemplateAndTheOrderAndReachesTheMailServer()
        {
            string key = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string address = "aud-" + key.ToLowerInvariant() + "@localhost";
            DateTime orderDate = new DateTime(2026, 3, 14);
            Exec("INSERT INTO EMPLOYEE (EMP_EMP_NO, EMP_NAME, EMP_EMAIL, EMP_DEL_FG) VALUES (@p0, @p1, @p2, 0)", key, "Emp " + key, address);
            Exec("INSERT INTO USERS (USER_ID, USER_PASSWORD, USER_EMP_KEY) VALUES (@p0, '', @p0)", key);
            Exec("INSERT INTO SALES_ORDER (SO_ORDER_NO, SO_ORDER_DT, SO_CUST_NAME, SO_SALES_NAME) VALUES (@p0, @p1, @p2, @p3)",
                 key, orderDate, "Cust " + key, "Sales " + key);
            int classId = (int)ConstantEnum.MailTemplateLanguage.OrderCreatorConfigure;
            Exec("DELETE FROM SET_REMID_MSG WHERE SS_Class_ID = @p0", classId);
            Exec("INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) " +
                 "VALUES (@p0, 'OrderCreatorConfigure', 1, 0, @p1, '[Employee Name]: [Order Number] of [Order Date], [Customer Name], [Salesman], [Company Name]', '')",
                 classId, "Order to audit " + key);
            object company = Db.ExecuteScalar("SELECT TOP 1 CP_NAME FROM COMPANY_INFO");

            using (MailSink sink = new MailSink())
            {
                Exec("UPDATE Mail_Setting SET ENABLE = 0");
                Exec("DELETE FROM Mail_Setting WHERE MAILINFO_KEY = 'AUDIT_TEST'");
                Exec("INSERT INTO Mail_Setting (MAILINFO_KEY, MAILINFO_NAME, DISPLAYNAME, HOST, PORT, LOGIN, PASSOWORD, ENABLE, REPLYADDRESS) " +
                     "VALUES ('AUDIT_TEST', 'test', 'CRM', '127.0.0.1', @p0, 'crm', 'crm', 1, 'crm@localhost')", sink.Port);
                try
                {
                    new AuditRemind().SendOrderAuditReminder(new AUDIT { AU_REL_KEY = key },
                        new List<MultiSelect> { new MultiSelect { MS_SELECT_KEY = key } }, 1);

                    string text;
                    Assert.True(sink.Messages.TryTake(out text, 30000), "no mail reached the mail server");
                    SendMailHost.Mail mail = SendMailHost.Mail.Parse(text);
                    Assert.Contains(address, mail.Recipients);
                    Assert.Equal("Order to audit " + key, mail.Subject);
                    Assert.Equal("Emp " + key + ": " + key + " of " + orderDate.ToShortDateString() + ", Cust " + key + ", Sales " + key + ", " + company,
                                 mail.Body.Trim());
                }
                finally
                {
                    Exec("DELETE FROM Mail_Setting WHERE MAILINFO_KEY = 'AUDIT_TEST'");
                }
            }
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
