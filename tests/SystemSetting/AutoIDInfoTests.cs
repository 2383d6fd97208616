/*
 * Edits the SYS_AUTOID auto-number classes on AutoIDInfo.aspx in one grid post. The post sets the
 * prefix, start and digits for class H and for the first date-prefixed class. Row reads a class
 * back as "prefix|start|digits", and RowName finds the grid row controls to post for a class.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>AutoIDInfo: the prefix, start value and digits of each auto-number class (SYS_AUTOID).
    /// A date-prefixed class (SAI_TYPE 1) keeps its prefix whatever is typed.</summary>
    [Collection("site")]
    public class AutoIDInfoTests
    {
        private readonly SiteFixture site;

        public AutoIDInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Row(string cls)
        {
            // A null prefix reads as empty. For example, a class with prefix FX, start 7 and 5
            // digits gives FX|7|5.
            return System.Convert.ToString(SqlHelper.GetInstance().ExecuteScalar(
                "SELECT COALESCE(SAI_PRE, '') + '|' + CAST(SAI_SINCE AS nvarchar(10)) + '|' + CAST(SAI_LONG AS nvarchar(10)) FROM SYS_AUTOID WHERE SAI_CLASS = N'" + cls + "'"));
        }

        /// <summary>The grid row's control prefix (gvAutoID$ctlNN) of an auto-number class.</summary>
        private static string RowName(string html, string cls)
        {
            // Finds the cell holding the class and takes the first txtPreFix name after it, which
            // belongs to that class's row. If the class is not on the page, IndexOf gives -1 and
            // Substring throws.
            int at = html.IndexOf("<td>" + cls + "</td>");
            return Regex.Match(html.Substring(at), "name=\"(gvAutoID\\$ctl\\d+)\\$txtPreFix\"").Groups[1].Value;
        }

        [Fact]
        public void PrefixStartAndDigitsAreSavedButADateClassKeepsItsPrefix()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/AutoIDInfo.aspx");
                string html = client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                // The smallest date-prefixed class is picked, and its stored prefix is kept to
                // compare against after the save.
                string dateClass = System.Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT MIN(SAI_CLASS) FROM SYS_AUTOID WHERE SAI_TYPE = 1"));
                string prefix = System.Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT COALESCE(SAI_PRE, '') FROM SYS_AUTOID WHERE SAI_CLASS = N'" + dateClass + "'"));
                string f = RowName(html, "H"), one = RowName(html, dateClass);
                html = client.Post(new Dictionary<string, string> {
                    { f + "$txtPreFix", "FX" }, { f + "$txtBegin", "7" }, { f + "$txtGlideNum", "5" },
                    { one + "$txtPreFix", "ZZ" }, { one + "$txtBegin", "3" }, { one + "$txtGlideNum", "4" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", html);
                Assert.Equal("FX|7|5", Row("H"));
                // The start and digits typed for the date class are saved, but its prefix stays
                // what it was, whatever was typed.
                Assert.Equal(prefix + "|3|4", Row(dateClass));
                Assert.Contains("value=\"FX\"", client.Get("SystemSetting/AutoIDInfo.aspx"));
            }
        }
    }
}
