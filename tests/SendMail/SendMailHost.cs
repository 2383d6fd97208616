/*
 * Hosts SendMail_Crm's RemaidMail object inside the test process. The constructor runs service.sh
 * to bring up the mail server and SMS gateway. It then loads the built SendMail_Crm.exe, creates
 * RemaidMail and disables its three private timers, so Call alone runs its private timer methods.
 * Static helpers set the mail and SMS accounts through the site's settings pages and read or write
 * the CRMS database directly. They also read what the mail server stored as Maildir files and what
 * the gateway recorded. Mail parses one stored message into recipients, decoded subject and
 * decoded body.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Lorrolio.CRMS.Tests.SendMail
{
    /// <summary>
    /// SendMail_Crm's service object (RemaidMail), with its timers stopped so that only the test runs
    /// its timer methods; the tests' App.config holds the settings of SendMail_Crm.exe.config. Also starts the mail server and SMS gateway (SendMail_Crm/service.sh servers).
    /// </summary>
    public sealed class SendMailHost
    {
        public static readonly string Root = SiteFixture.Root;
        public static readonly string BinDir = Path.Combine(Root, "SendMail_Crm", "bin", "Debug", "net48");
        /// <summary>
        /// The same connection string is used by Run and passed to RemaidMail's timer methods, so
        /// the service reads the rows the tests write.
        /// </summary>
        public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=CRMS;User ID=crms;Password=crms;";

        private readonly Type type;
        private readonly object service;

        public SendMailHost()
        {
            RunServers();
            string exe = Path.Combine(BinDir, "SendMail_Crm.exe");
            if (!File.Exists(exe))
                throw new InvalidOperationException("SendMail_Crm is not built: " + exe);
            // The second argument true makes GetType throw when RemaidMail is missing, instead of
            // returning null.
            type = Assembly.LoadFrom(exe).GetType("SendMail_Crm.RemaidMail", true);
            service = Activator.CreateInstance(type);
            // These private Timer fields are turned off so that no elapsed event sends mail on its
            // own while a test counts messages.
            foreach (string timer in new[] { "EmailSendSwitch", "ServicePWDChange", "SpecialEmailSendTimer" })
                ((System.Timers.Timer)type.GetField(timer, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service)).Enabled = false;
        }

        /// <summary>Runs one of RemaidMail's own (private) methods.</summary>
        public void Call(string method, params object[] args)
        {
            try
            {
                // Looks up a private instance method by name and invokes it on the one service
                // object.
                type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, args);
            }
            catch (TargetInvocationException e)
            {
                // Unwraps the reflection wrapper, so the failure reports the method's name and the
                // real inner exception.
                throw new InvalidOperationException(method + ": " + e.InnerException);
            }
        }

        /// <summary>The file SendMail writes its failures to (log.txt in Application.StartupPath).</summary>
        public string LogFile
        {
            get
            {
                // Reaches Windows Forms' Application by its assembly-qualified name, so this
                // project needs no reference to that assembly; true makes a missing type throw.
                Type application = Type.GetType("System.Windows.Forms.Application, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", true);
                return (string)application.GetProperty("StartupPath").GetValue(null, null) + "\\log.txt";
            }
        }

        /// <summary>Starts the mail server and the SMS gateway stand-in where they do not run yet (SendMail_Crm/service.sh servers).</summary>
        public static void RunServers()
        {
            // Runs service.sh through bash with the servers argument; the script's path is quoted
            // so a root containing spaces still works.
            ProcessStartInfo start = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "SendMail_Crm", "service.sh") + "\" servers")
            {
                UseShellExecute = false,
                WorkingDirectory = Root,
            };
            using (Process p = Process.Start(start))
            {
                // Waits for the script to finish, so the servers are up before any test posts to
                // them; a non-zero exit code aborts.
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException("service.sh servers failed with exit code " + p.ExitCode);
            }
        }

        // ---- the database ----

        public static int Exec(string sql, params object[] values)
        {
            return Run(sql, values, command => command.ExecuteNonQuery());
        }

        public static object Scalar(string sql, params object[] values)
        {
            return Run(sql, values, command => command.ExecuteScalar());
        }

        private static T Run<T>(string sql, object[] values, Func<SqlCommand, T> run)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                // Values bind by position as @p0, @p1 and so on; a null value is sent as
                // DBNull.Value.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                // Each call opens and disposes its own connection, so no state is shared between
                // statements.
                connection.Open();
                return run(command);
            }
        }

        /// <summary>The company mail server, entered on its settings screen (EmailServerInfo) as 127.0.0.1:port.</summary>
        public static void UseMailServer(int port)
        {
            Save("EmailServerInfo.aspx", new Dictionary<string, string> { { "txtDisplayName", "CRM" }, { "txtServer", "127.0.0.1" }, { "txtPort", port.ToString() },
                { "txtEmail", "crm@localhost" }, { "txtLoginID", "crm" }, { "txtPassword", "crm" }, { "pwdState", "1" } });
        }

        /// <summary>The SMS gateway account, entered on its settings screen (SMSServerInfo).</summary>
        public static void UseSmsAccount()
        {
            Save("SMSServerInfo.aspx", new Dictionary<string, string> { { "txtLoginID", "crm-test" }, { "txtPassword", "secret" }, { "pwdState", "1" }, { "ddlSmsType", "0" } });
        }

        private static void Save(string page, Dictionary<string, string> fields)
        {
            // The site address comes from SITE_PORT, or port 8080 when that variable is unset.
            using (WebFormsClient client = WebFormsClient.LoggedIn("http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SITE_PORT") ?? "8080") + "/"))
                if (!SystemSetting.AdvancedSearchSettingTests.Save(client, page, fields).Contains("保存成功！"))
                    throw new InvalidOperationException(page + " did not save");
        }

        /// <summary>
        /// "D10" pads the hash to at least ten digits and a negative sign is dropped. A hash of 123
        /// gives "0000000123", then "00000001", and so "13900000001", always 11 digits.
        /// </summary>
        public static string NewMobile() { return "139" + Guid.NewGuid().GetHashCode().ToString("D10").Replace("-", "").Substring(0, 8); }

        /// <summary>A reminder template (SET_REMID_MSG) with its mail and SMS switches.</summary>
        public static void SetTemplate(int classId, int mail, int sms, string subject, string body, string smsText)
        {
            // Updates the template row for classId and inserts it only when no row was updated, so
            // repeated calls keep one row per class.
            if (Exec("UPDATE SET_REMID_MSG SET SS_Mail_FG = @p1, SS_SMS_FG = @p2, SS_Mail_SubjectTemplet = @p3, SS_Mail_BodyTemplet = @p4, SS_SMS_Templet = @p5 WHERE SS_Class_ID = @p0",
                     classId, mail, sms, subject, body, smsText) == 0)
                Exec("INSERT INTO SET_REMID_MSG (SS_Class_ID, SS_Class_Name, SS_Mail_FG, SS_SMS_FG, SS_Mail_SubjectTemplet, SS_Mail_BodyTemplet, SS_SMS_Templet) VALUES (@p0, 'test', @p1, @p2, @p3, @p4, @p5)",
                     classId, mail, sms, subject, body, smsText);
        }

        /// <summary>
        /// "T" plus 12 hex digits gives a 13-character key, distinct per run.
        /// </summary>
        public static string NewKey() { return "T" + Guid.NewGuid().ToString("N").Substring(0, 12); }

        // ---- what the mail server and the SMS gateway got ----

        /// <summary>The messages the mail server (aiosmtpd, Maildir in .run/mail) took for this recipient, oldest first.</summary>
        public static List<Mail> MailsTo(string address)
        {
            // The Maildir's new folder holds messages not yet read; while it does not exist, no
            // mail has arrived and the list is empty.
            string dir = Path.Combine(Root, ".run", "mail", "new");
            if (!Directory.Exists(dir)) return new List<Mail>();
            // Ordering by write time, then by file name, keeps the order stable when two files
            // share a timestamp. Recipients are matched case-insensitively as a substring.
            return Directory.GetFiles(dir).Select(f => new FileInfo(f)).OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.Name)
                .Select(f => Mail.Parse(File.ReadAllText(f.FullName)))
                .Where(m => m.Recipients.IndexOf(address, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        /// <summary>The SMS the gateway recorded (one JSON line each).</summary>
        public static string SmsRecorded()
        {
            // UTF-8 decoding keeps the CJK text of recorded messages intact.
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                return client.DownloadString("http://127.0.0.1:8025/messages");
        }

        public class Mail
        {
            public string Recipients, Subject, Body;

            public static Mail Parse(string text)
            {
                // The head ends at the first "\n\n" and the body is everything after it.
                int split = text.IndexOf("\n\n", StringComparison.Ordinal);
                // Carriage returns are dropped and folded header lines are joined, so each header
                // can be read from a single line.
                string head = Regex.Replace(text.Substring(0, split).Replace("\r", ""), @"\n[ \t]+", " ");
                string body = text.Substring(split + 2);
                Func<string, string> header = name =>
                {
                    // Header names match case-insensitively at the start of any line; a missing
                    // header yields an empty string.
                    Match m = Regex.Match(head, "^" + name + @":\s*(.*)$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    return m.Success ? m.Groups[1].Value.Trim() : "";
                };
                string encoding = header("Content-Transfer-Encoding").ToLowerInvariant();
                // Base64 bodies are decoded as UTF-8 after all whitespace, including line breaks,
                // is removed.
                if (encoding == "base64")
                    body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", "")));
                else if (encoding == "quoted-printable")
                    body = QuotedPrintable(body);
                // Joining the envelope's X-RcptTo and the To header lets MailsTo find a recipient
                // named in either one.
                return new Mail { Recipients = header("X-RcptTo") + " " + header("To"), Subject = Words(header("Subject")), Body = body };
            }

            private static string Words(string value)
            {
                // Decodes RFC 2047 encoded words in the charset each one names. The trailing \s*
                // swallows the space between adjacent words so their text joins up.
                // "=?UTF-8?Q?a_b?=" gives "a b".
                return Regex.Replace(value, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=\s*", m =>
                {
                    Encoding enc = Encoding.GetEncoding(m.Groups[1].Value);
                    return m.Groups[2].Value.ToUpperInvariant() == "B"
                        ? enc.GetString(Convert.FromBase64String(m.Groups[3].Value))
                        : QuotedPrintable(m.Groups[3].Value.Replace('_', ' '));
                });
            }

            private static string QuotedPrintable(string value)
            {
                // Soft line breaks, an '=' at the end of a line, join the lines before decoding.
                value = Regex.Replace(value, @"=\r?\n", "");
                List<byte> bytes = new List<byte>();
                for (int i = 0; i < value.Length; i++)
                {
                    // "=XX" with two hex digits becomes one byte, and any other character is added
                    // as its UTF-8 bytes. "caf=C3=A9" gives the bytes 63 61 66 C3 A9, which decode
                    // to "café".
                    if (value[i] == '=' && i + 2 < value.Length && Uri.IsHexDigit(value[i + 1]) && Uri.IsHexDigit(value[i + 2]))
                    {
                        bytes.Add(Convert.ToByte(value.Substring(i + 1, 2), 16));
                        i += 2;
                    }
                    else
                        bytes.AddRange(Encoding.UTF8.GetBytes(value[i].ToString()));
                }
                return Encoding.UTF8.GetString(bytes.ToArray());
            }
        }
    }
}
