/*
 * Checks the call-recording list and detail pages over HTTP. Recordings are inserted straight into
 * the RECORDING table for a customer created through the site, then searched by customer name and
 * by phone, opened and deleted by ticking a grid row. A second test posts a file path outside the
 * recordings folder with a delete and expects the row gone but the file kept. Grid narrows each
 * response to the results table, so text elsewhere on the page cannot satisfy the assertions.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// The call recordings (RecordList, RecordShow): searched by phone and customer, shown, deleted, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CallRecordTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CallRecordTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A recording as the telephone link leaves it (OutlookService.SendRecording, no screen).</summary>
        private static void NewRecording(string custKey, string phone, string file)
        {
            // Parameters carry the customer, phone and path; the employee is admin, the call time
            // is the database's clock and the type is 1.
            db.ExecuteNonqueryWithParam("INSERT INTO RECORDING (RE_CUST_KEY, RE_EMP_NO, RE_PHONE, RE_CALL_TIME, RE_TYPE, RE_FILE_PATH) VALUES (@k, 'admin', @p, GETDATE(), 1, @f)",
                new SqlParameter("@k", custKey), new SqlParameter("@p", phone), new SqlParameter("@f", file));
        }

        private static string Grid(string html)
        {
            // The lazy match with Singleline stops at the first </table> after the grid's opening
            // tag; with no grid the result is empty, so every Contains on it fails.
            return Regex.Match(html, "<table[^>]*id=\"gvRecordList\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Recordings_AreSearchedShownAndDeleted()
        {
            string name = "录" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The base is 11 digits, and the two recordings add 1 or 2 to it, so neither number
            // contains the other.
            string phone = "0755" + new Random().Next(1000000, 9999999);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-41");
                NewRecording(key, phone + "1", "/rec/" + name + "1.wav");
                NewRecording(key, phone + "2", "/rec/" + name + "2.wav");

                client.Get("CustomerResource/RecordList.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustName", name }, { "btSearch", "查询" } });
                string grid = Grid(client.Html);
                Assert.Contains(phone + "1", grid);
                Assert.Contains(phone + "2", grid);
                Assert.Contains(name, grid);

                // Clearing the name leaves the phone as the only filter, so the row for the number
                // ending in 1 must drop out.
                client.Post(new Dictionary<string, string> { { "txtCustName", "" }, { "txtPhone", phone + "2" }, { "btSearch", "查询" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(phone + "1", grid);
                string reKey = Regex.Match(grid, "RecordShow.aspx\\?re_Key=(\\d+)").Groups[1].Value;
                string box = Regex.Match(grid, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;

                client.Get("CustomerResource/RecordShow.aspx?re_Key=" + reKey);
                Assert.Contains("/rec/" + name + "2.wav", client.Html);

                client.Get("CustomerResource/RecordList.aspx");
                client.Post(new Dictionary<string, string> { { "txtCustName", name }, { "btSearch", "查询" } });
                // The tempered (?!</tr>) token keeps the match from starting in an earlier row, so
                // the captured row is the one holding the number ending in 2, and its checkbox
                // belongs to that row.
                box = Regex.Match(Grid(client.Html), "<tr(?:(?!</tr>).)*" + phone + "2.*?</tr>", RegexOptions.Singleline).Value;
                box = Regex.Match(box, "name=\"([^\"]*chkSelect)\"").Groups[1].Value;
                // Only that row's box is posted, so the other recording must survive the delete.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDeleteLog", "删除" } });
                grid = Grid(client.Html);
                Assert.Contains(phone + "1", grid);
                Assert.DoesNotContain(phone + "2", grid);
            }
        }

        [Fact]
        public void APostedFilePathOutsideTheRecordingsFolder_IsNotDeleted()
        {
            string name = "录" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The file sits in UploadFiles, one level above the Recording folder that holds the
            // recording's own path.
            string outside = Path.Combine(SiteFixture.Root, "web", "UploadFiles", name + ".wav");
            File.WriteAllText(outside, "kept");
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    string key = CreateCustomerTests.NewCustomer(client, name, "0755-42");
                    NewRecording(key, "07557654321", Path.Combine(SiteFixture.Root, "web", "UploadFiles", "Recording", name + ".wav"));
                    client.Get("CustomerResource/RecordList.aspx");
                    client.Post(new Dictionary<string, string> { { "txtCustName", name }, { "btSearch", "查询" } });
                    string grid = Grid(client.Html);
                    // The row's RE_FILE_PATH field is overwritten with the outside file's path
                    // before the delete is posted.
                    client.Post(new Dictionary<string, string> { { Regex.Match(grid, "name=\"([^\"]*chkSelect)\"").Groups[1].Value, "on" },
                        { Regex.Match(grid, "name=\"([^\"]*RE_FILE_PATH)\"").Groups[1].Value, outside }, { "btnDeleteLog", "删除" } });
                    Assert.DoesNotContain(name, Grid(client.Html));
                    // The row goes, but the file named in the posted path stays.
                    Assert.True(File.Exists(outside));
                }
            }
            finally
            {
                // Removes the test file whatever the assertions did.
                File.Delete(outside);
            }
        }
    }
}
