/*
 * Takes one USB key record through binding, listing, disabling, a password change and unbinding.
 * It requests the key pages in the order the key-reading script would, with the key id in the
 * query string. The pages pass state between requests through the client's session: the scanned
 * id, the passwords and the chosen employee are read by later pages, so the GETs and posts must
 * run in this order. Each step is checked against the returned HTML or the USER_LOCK row.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.Protection
{
    /// <summary>
    /// A USB key bound to an employee, listed, disabled and enabled, its passwords changed, and unbound. The key
    /// is read by the page script, which is not rebuilt: the tests open the pages with the id a key gives.
    /// </summary>
    [Collection("site")]
    public class KeyTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public KeyTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Only the read-high value varies; the other three are fixed eight-digit hex strings, so
        /// each validation message comes from readHigh alone. btnConfirm is posted empty to run the
        /// confirm handler.
        /// </summary>
        private static Dictionary<string, string> Passwords(string readHigh)
        {
            return new Dictionary<string, string> { { "txtKeyReadPwdHeight", readHigh }, { "txtKeyReadPwdLow", "AAAA0002" }, { "txtKeyWritePwdHeight", "BBBB0001" }, { "txtKeyWritePwdLow", "BBBB0002" }, { "btnConfirm", "" } };
        }

        /// <summary>
        /// Cuts out the gvKeyList table so the list assertions cannot match text elsewhere on the
        /// page.
        /// </summary>
        private static string Grid(string html)
        {
            return Regex.Match(html, "<table[^>]*id=\"gvKeyList\".*?</table>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void AKeyIsBoundListedDisabledChangedAndUnbound()
        {
            // Eight random hex digits, upper-cased, make the high half unique per run. USER_LOCK
            // rows are looked up by this half.
            string high = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // The full id is 16 characters; for example, a high half of 1A2B3C4D gives
            // 1A2B3C4D0000ABCD.
            string key = high + "0000ABCD";
            string name = "锁" + Guid.NewGuid().ToString("N").Substring(0, 8);
            EmployeeListTests.NewEmployee(name);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string query = EmployeeListTests.NameQuery(client, name);

                // A new key: the bound-key check sends it on to the passwords, then to binding.
                client.Get("Protection/EditedKeyScan.aspx?from=KeyList");
                // The id is sent lower-case here and upper-case later. The lookups by the
                // upper-case high half below find the row either way.
                client.Get("Protection/EditedKeyHasBound.aspx?editkeyid=" + key.ToLower());
                // A key not yet bound is redirected to the password entry page.
                Assert.EndsWith("/Protection/EditedKeyRWPass.aspx", client.Location.AbsolutePath);
                // Seven characters fail the length check, and the G below fails the hex check.
                // AAAA0001 passes and leads on to the first-use page.
                client.Post(Passwords("AAAA001"));
                Assert.Contains("id=\"lbMsg\">密钥必须为8位！<", client.Html);
                client.Post(Passwords("AAAA000G"));
                Assert.Contains("id=\"lbMsg\">密钥必须为8位16进制数！<", client.Html);
                client.Post(Passwords("AAAA0001"));
                Assert.EndsWith("/Protection/EditedKeyFirstUse.aspx", client.Location.AbsolutePath);

                // The employee is chosen in the selection dialog, then taken over and the key bound.
                client.Get("SystemSetting/SelectEmployee.aspx?SearchType=single");
                // Posting drpAllSearch as the event target runs the dialog's search with the query
                // NameQuery returned for this employee.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                // The employee's link is found by his displayed name. Posting its postback target
                // selects him.
                string link = Regex.Match(client.Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;[^&]*&#39;\\)\">" + name + "<").Groups[1].Value;
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", link } });
                client.Get("Protection/EditedKeyFirstUse.aspx");
                // Back on the first-use page, btnSearchEmp brings the chosen employee into the
                // read-only name box.
                client.Post(new Dictionary<string, string> { { "btnSearchEmp", "" } });
                Assert.Contains("value=\"" + name + "\" readonly=\"ReadOnly\" name=\"txtEmpolyeeName\"", client.Html);
                client.Post(new Dictionary<string, string> { { "btnConfirm", "" } });
                Assert.Contains("id=\"lbMsg\">加密锁绑定成功！<", client.Html);
                Assert.Equal("AAAA0001", db.ExecuteScalar("SELECT UL_READ_PWD_HEIGHT FROM USER_LOCK WHERE UL_ID_HEIGHT = N'" + high + "'"));

                // The list shows it; disabled and enabled again.
                client.Get("Protection/KeyList.aspx");
                string grid = Grid(client.Html);
                Assert.Contains(key, grid);
                Assert.Contains("<td>" + name + "</td>", grid);
                // The checkbox chosen is the one whose cell comes just before the cell holding
                // this key.
                string box = Regex.Match(grid, "name=\"([^\"]*cbKeySelected)\"[^<]*</td><td>" + key).Groups[1].Value;
                // Disabling clears UL_ACTIVE_FG, and enabling the same box sets it again.
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnDisable", "" } });
                Assert.False(Convert.ToBoolean(db.ExecuteScalar("SELECT UL_ACTIVE_FG FROM USER_LOCK WHERE UL_ID_HEIGHT = N'" + high + "'")));
                client.Post(new Dictionary<string, string> { { box, "on" }, { "btnEnable", "" } });
                Assert.True(Convert.ToBoolean(db.ExecuteScalar("SELECT UL_ACTIVE_FG FROM USER_LOCK WHERE UL_ID_HEIGHT = N'" + high + "'")));

                // Scanned anew from the list, a bound key stays on the bound-key page.
                client.Get("Protection/EditedKeyScan.aspx?from=KeyList");
                // Scanned again from the list, a key already in USER_LOCK is not redirected. The
                // page script receives its stored read-high password.
                client.Get("Protection/EditedKeyHasBound.aspx?editkeyid=" + key);
                Assert.EndsWith("/Protection/EditedKeyHasBound.aspx", client.Location.AbsolutePath);
                Assert.Contains("var editedKeyReadPwdHeight='AAAA0001';", client.Html);

                // A bound key goes to the used-key page; its passwords are changed, then it is unbound.
                client.Get("Protection/EditedKeyRWPass.aspx?editkeyid=" + key);
                Assert.EndsWith("/Protection/EditedKeyNotFirstUse.aspx", client.Location.AbsolutePath);
                client.Get("Protection/EditedKeyRWPassSet.aspx");
                // The set page is prefilled with the stored passwords, for example write-low
                // BBBB0002.
                Assert.Contains("value=\"BBBB0002\" maxlength=\"8\" name=\"txtKeyWritePwdLow\"", client.Html);
                // Only read-high changes, from AAAA0001 to CCCC0001, and the row must then hold
                // the new value.
                client.Post(new Dictionary<string, string> { { "txtKeyReadPwdHeight", "CCCC0001" }, { "txtKeyReadPwdLow", "AAAA0002" }, { "txtKeyWritePwdHeight", "BBBB0001" }, { "txtKeyWritePwdLow", "BBBB0002" }, { "btnConfirm", "" } });
                Assert.Contains("id=\"lbMsg\">加密锁密钥修改成功！<", client.Html);
                Assert.Equal("CCCC0001", db.ExecuteScalar("SELECT UL_READ_PWD_HEIGHT FROM USER_LOCK WHERE UL_ID_HEIGHT = N'" + high + "'"));

                client.Get("Protection/EditedKeyNotFirstUse.aspx");
                client.Post(new Dictionary<string, string> { { "btnUnBind", "" } });
                Assert.Contains("id=\"lbMsg\">加密锁解除绑定成功！<", client.Html);
                // Unbinding deletes the USER_LOCK row rather than just disabling it.
                Assert.Equal(0, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM USER_LOCK WHERE UL_ID_HEIGHT = N'" + high + "'")));
            }
        }
    }
}
