/*
 * Seeds four recordings straight into RECORDING for a customer made on the card, with call times a
 * minute apart so their order is known. It then checks the card's short grid, the full list,
 * taking one recording off the customer and moving another to a second customer. A second test
 * posts a save with no customer and checks that the row keeps its data. Phone numbers carry a
 * timestamp so that rows from other runs are not matched.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerResource
{
    /// <summary>
    /// A customer's call recordings on his card (RecordGrid, the latest three), all of them (MoreCustRecordList, one
    /// taken off the customer) and one recording changed to another customer (RecordInfo), over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomerRecordingsTests
    {
        /// <summary>
        /// Shared helper used to seed rows and to read back database state that the pages do not
        /// show.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomerRecordingsTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A recording as the telephone link leaves it (no screen enters one); returns its key.</summary>
        private static int NewRecording(string custKey, string phone, int minutesAgo)
        {
            // The call time is GETDATE() minus minutesAgo. The loop passes 9, 8, 7 and 6, so
            // phone+"1" is the oldest recording and phone+"4" the newest.
            db.ExecuteNonqueryWithParam("INSERT INTO RECORDING (RE_CUST_KEY, RE_EMP_NO, RE_PHONE, RE_CALL_TIME, RE_TYPE, RE_FILE_PATH) VALUES (@k, '1', @p, DATEADD(minute, -@m, GETDATE()), 1, '')",
                new SqlParameter("@k", custKey), new SqlParameter("@p", phone), new SqlParameter("@m", minutesAgo));
            // The new key is read back as the highest RE_KEY with this phone, so the caller must
            // pass a phone that no other row uses.
            return Convert.ToInt32(db.ExecuteScalar("SELECT MAX(RE_KEY) FROM RECORDING WHERE RE_PHONE = '" + phone + "'"));
        }

        /// <summary>
        /// The lazy .*? stops at the first &lt;/table&gt; after gvRecordList, so only that grid is
        /// returned, or "" if it is absent.
        /// </summary>
        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvRecordList\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Recordings_AreListedUnlinkedAndMoved()
        {
            string name = "录" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Time to the millisecond, e.g. "83140327456"; with i appended, each recording gets a
            // phone of its own.
            string phone = "83" + DateTime.Now.ToString("HHmmssfff");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                // The customers' own phones are fixed because recordings are linked by custKey,
                // not by number.
                string key = CustomerCardTests.NewCustomer(client, name + "甲", "甲", "83000001");
                string other = CustomerCardTests.NewCustomer(client, name + "乙", "乙", "83000002");
                // Four recordings, one more than the card grid shows, so one of them must be left
                // out.
                for (int i = 1; i <= 4; i++)
                {
                    NewRecording(key, phone + i, 10 - i);
                }

                client.Get("CustomerResource/RecordGrid.aspx?custkey=" + key);
                string grid = Grid(client.Html);
                // With call times 9 to 6 minutes ago, the 9-minute one (phone+"1") is the one the
                // card drops.
                Assert.DoesNotContain(phone + "1", grid);
                Assert.Contains(phone + "4", grid);
                // Every seeded row has RE_TYPE 1, so this text can only come from those rows.
                Assert.Contains("来电", grid);

                client.Get("CustomerResource/MoreCustRecordList.aspx?custkey=" + key);
                grid = Grid(client.Html);
                Assert.Contains(phone + "1", grid);
                // The tempered (?:(?!</tr>).)* stops the match from crossing a row end, so it
                // returns the <tr> that holds this phone rather than the grid's first row.
                string row = Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + phone + "1.*?</tr>", RegexOptions.Singleline).Value;
                // The checkbox name is generated per row, so it is read from that row. Posting it
                // as "on" with 删除 ticks only this recording.
                client.Post(new Dictionary<string, string> { { Regex.Match(row, "name=\"([^\"]*chkSelect)\"").Groups[1].Value, "on" }, { "btnDelete", "删除" } });
                Assert.DoesNotContain(phone + "1", Grid(client.Html));
                Assert.Contains(phone + "2", Grid(client.Html));
                // Deleting here clears RE_CUST_KEY and keeps the row, so the recording is still
                // found by its phone.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM RECORDING WHERE RE_CUST_KEY IS NULL AND RE_PHONE = '" + phone + "1'")));

                // phone+"2" is unique, so the scalar is exactly that recording's key.
                int re = Convert.ToInt32(db.ExecuteScalar("SELECT RE_KEY FROM RECORDING WHERE RE_PHONE = '" + phone + "2'"));
                client.Get("CustomerResource/RecordInfo.aspx?re_Key=" + re + "&op=2");
                // Both the visible name and the hidden RE_CUST_KEY are posted, and the database
                // check reads RE_CUST_KEY because that is what is stored.
                client.Post(new Dictionary<string, string> { { "txtCustName", name + "乙" }, { "RE_CUST_KEY", other }, { "txtCallTime", "2026-12-01 10:00:00" }, { "btnSave1", "保存" } });
                Assert.Contains("保存成功", client.Html);
                Assert.Equal(other, Convert.ToString(db.ExecuteScalar("SELECT RE_CUST_KEY FROM RECORDING WHERE RE_KEY = " + re)));
            }
        }

        [Fact]
        public void Recording_WithoutCustomer_IsNotSaved()
        {
            string phone = "84" + DateTime.Now.ToString("HHmmssfff");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CustomerCardTests.NewCustomer(client, "录" + Guid.NewGuid().ToString("N").Substring(0, 8), "丙", "84000001");
                int re = NewRecording(key, phone, 1);
                client.Get("CustomerResource/RecordInfo.aspx?re_Key=" + re + "&op=2");
                // The customer name and key are posted empty, so the save must be refused and the
                // Required2 marker shown.
                client.Post(new Dictionary<string, string> { { "txtCustName", "" }, { "RE_CUST_KEY", "" }, { "txtCallNo", "0" }, { "btnSave1", "保存" } });
                Assert.Matches("<span id=\"Required2\"[^>]*>\\*</span>", client.Html);
                // Reading the row back by key shows it still holds its seeded phone.
                Assert.Equal(phone, Convert.ToString(db.ExecuteScalar("SELECT RE_PHONE FROM RECORDING WHERE RE_KEY = " + re)));
            }
        }
    }
}
