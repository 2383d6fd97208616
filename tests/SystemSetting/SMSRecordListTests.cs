/*
 * Checks the SMS record list in both of its modes. One record is inserted directly with creator
 * "2" and status 0, and another is produced by sending through the SMS screen as admin. The full
 * list (pb) must show both, with the creator cell blank for the inserted one. A status filter of 0
 * keeps only the inserted record, and the own-records list (ps) keeps only the sent one. Both
 * numbers share the 139000623 prefix, which the finally block uses to delete them.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>SystemSetting/SMSRecordList: the SMS records (SMS_RECORD, written by the SMS sending screens and service; admin is employee 1) searched,
    /// all of them (pb) or the user's own (ps).</summary>
    [Collection("site")]
    public class SMSRecordListTests
    {
        private readonly SiteFixture site;

        public SMSRecordListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Inserts one record with the current time as both creation and send time; creator is a
        /// string and status is the code that ddlStatus filters on.
        /// </summary>
        private static void Sms(string to, string creator, int status)
        {
            SqlHelper.GetInstance().ExecuteNonqueryWithParam("INSERT INTO SMS_RECORD (SMS_TO, SMS_CONTENT, SMS_CREATE_DATE, SMS_SEND_DT, SMS_CREATOR, SMS_STATUS_CD) VALUES (@p0, N'Hello', @p1, @p1, @p2, @p3)",
                SqlHelperExtensions.Param("@p0", to), SqlHelperExtensions.Param("@p1", DateTime.Now), SqlHelperExtensions.Param("@p2", creator), SqlHelperExtensions.Param("@p3", status));
        }

        [Fact]
        public void RecordsAreListedAndSearched()
        {
            // The SendMail host servers are started and the SMS account selected before any
            // sending; the send assertion below depends on them.
            SendMail.SendMailHost.RunServers();
            SendMail.SendMailHost.UseSmsAccount();
            Sms("13900062302", "2", 0);   // a failed record of a creator who is no employee, which no screen leaves
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    Assert.Equal("发送成功！", CustomerResource.SmsRecordTests.Send(client, "13900062301", "", "Hello"));   // sent on SendSMS
                    client.Get("SystemSetting/SMSRecordList.aspx?modelType=pb");
                    Assert.Contains("短信内容", client.Html);
                    Assert.Contains("<td>13900062301</td><td>admin</td>", client.Html);
                    // The &nbsp; cell is the empty creator name, because creator "2" matches no
                    // employee.
                    Assert.Contains("<td>13900062302</td><td>&nbsp;</td>", client.Html);
                    Assert.Contains("linkPath=SystemSetting/MessageRecordInfo.aspx&amp;op=view", client.Html);

                    // Filtering on status 0 drops the record sent through the screen, so that
                    // record's status is not 0.
                    client.Post(new Dictionary<string, string> { { "ddlStatus", "0" }, { "btSearch", "" } });
                    Assert.Contains("13900062302", client.Html);
                    Assert.DoesNotContain("13900062301", client.Html);

                    // The user's own records only.
                    client.Get("SystemSetting/SMSRecordList.aspx?modelType=ps");
                    Assert.Contains("13900062301", client.Html);
                    // The inserted record's creator "2" is not the logged-in admin, so it is
                    // absent from the ps list.
                    Assert.DoesNotContain("13900062302", client.Html);
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM SMS_RECORD WHERE SMS_TO LIKE N'139000623%'");
            }
        }
    }
}
