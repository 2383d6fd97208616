/*
 * Snapshots every SETREMID row, then edits the reminder grid on AwareInfo through a logged-in
 * client. It checks the stored flag, days and periodic values by reading the table directly. The
 * birthday and service-process rows are found by their caption cells in the edit postback. The
 * finally block writes the snapshot back row by row, so later tests see the original settings even
 * when an assertion fails.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>AwareInfo: each reminder type's switch, days ahead and periodic flag (SETREMID); a blank
    /// number of days is saved as 0.</summary>
    [Collection("site")]
    public class AwareInfoTests
    {
        private readonly SiteFixture site;

        public AwareInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Joins the type's flag, days and periodic columns with '|', e.g. "0|3|1"; ExecuteScalar
        /// returns the first column of the first row for that type.
        /// </summary>
        private static string Row(int type)
        {
            return SqlHelper.GetInstance().ExecuteScalar("SELECT CAST(SR_FG AS nvarchar(5)) + '|' + CAST(SR_BEF_DAY AS nvarchar(5)) + '|' + CAST(SR_PERIODCALLY AS nvarchar(5)) FROM SETREMID WHERE SR_TYPE = " + type).ToString();
        }

        [Fact]
        public void DaysAheadAndThePeriodicFlagAreSaved()
        {
            System.Data.DataTable before = null;
            SqlHelper.GetInstance().LoadData("SELECT SR_ID, SR_FG, SR_BEF_DAY, SR_PERIODCALLY FROM SETREMID", ref before);
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SystemSetting/AwareInfo.aspx");
                    string html = client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                    // The captured id uses _ between grid and row; replacing it with $ gives the
                    // control name prefix, e.g. gvAwoke_ctl02 becomes gvAwoke$ctl02.
                    string birthday = Regex.Match(html, "<td>客户生日</td><td><input id=\"(gvAwoke_ctl\\d+)_").Groups[1].Value.Replace('_', '$');
                    string process = Regex.Match(html, "<td>服务流程</td><td><input id=\"(gvAwoke_ctl\\d+)_").Groups[1].Value.Replace('_', '$');
                    // The test client posts a ticked box's empty value, i.e. unticked: every other type's switch is ticked.
                    Dictionary<string, string> form = new Dictionary<string, string>();
                    foreach (Match m in Regex.Matches(html, "name=\"(gvAwoke\\$ctl\\d+\\$chbIsAwoke)\"")) form[m.Groups[1].Value] = "on";
                    // An empty value counts as a cleared box, so the birthday switch ends up off,
                    // which Row(0) checks as its leading 0.
                    form[birthday + "$chbIsAwoke"] = "";
                    form[birthday + "$txtDays"] = "3";
                    form[birthday + "$chbIsCycle"] = "on";
                    // The service-process days box is posted blank, and the test expects it stored
                    // as 0, read as the middle field of Row(1).
                    form[process + "$txtDays"] = "";
                    form["btnSave"] = "保存";
                    html = client.Post(form);
                    Assert.Contains("保存成功！", html);
                    Assert.Equal("0|3|1", Row(0));
                    Assert.Equal("1|0|0", Row(1));
                    // After a fresh GET the birthday days box still shows 3 but is disabled,
                    // because its switch was turned off.
                    Assert.Contains("value=\"3\" name=\"" + birthday + "$txtDays\" disabled=\"disabled\"", client.Get("SystemSetting/AwareInfo.aspx"));
                }
            }
            finally
            {
                // The columns follow the SELECT order, so r[0] is SR_ID and r[1] to r[3] are the
                // three values written back.
                foreach (System.Data.DataRow r in before.Rows)
                    SqlHelper.GetInstance().ExecuteNonquery(string.Format("UPDATE SETREMID SET SR_FG = {0}, SR_BEF_DAY = {1}, SR_PERIODCALLY = {2} WHERE SR_ID = {3}", r[1], r[2], r[3], r[0]));
            }
        }
    }
}
