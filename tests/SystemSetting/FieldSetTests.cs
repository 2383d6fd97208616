/*
 * Moves fields of program 10010 between the shown grid (gvShow) and the hidden one (gvDontShow) on
 * the FieldSet page, and checks FS_SHOWN after each move. Box finds a field's checkbox by the
 * label in its row. The test hides the customer number and the fax, then tries to hide the locked
 * customer name, then shows the fax again. The finally block resets both changed fields to shown.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>FieldSet: the fields of the customer form (program 10010) moved between shown and not shown (FIELD_SET).</summary>
    [Collection("site")]
    public class FieldSetTests
    {
        private readonly SiteFixture site;

        public FieldSetTests(SiteFixture site)
        {
            this.site = site;
        }

        private static int Shown(string field)
        {
            // In these checks, FS_SHOWN reads 0 for hidden and 1 for shown, and 2 for the locked
            // customer name.
            return Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar("SELECT FS_SHOWN FROM FIELD_SET WHERE FS_PROG_ID = 10010 AND FS_FIELD = N'" + field + "'"));
        }

        private static string Box(string html, string grid, string name)
        {
            // Returns the row prefix, such as gvShow$ctl05, plus "$chkSelect". If no row has the
            // label, only "$chkSelect" is left and the post ticks nothing.
            return Regex.Match(html, "name=\"(" + grid + "\\$ctl\\d+)\\$chkSelect\"[^>]*/>(?:(?!</tr>).)*>" + name + "<", RegexOptions.Singleline).Groups[1].Value + "$chkSelect";
        }

        [Fact]
        public void FieldsAreHiddenAndShownAgain_ALockedOneStays()
        {
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SystemSetting/FieldSet.aspx");
                    // Both boxes are found in the same page before posting, and btnLeft moves the
                    // ticked rows into the hidden grid.
                    client.Post(new Dictionary<string, string> { { Box(client.Html, "gvShow", "客户编号"), "on" }, { Box(client.Html, "gvShow", "传真"), "on" }, { "btnLeft", "" } });
                    Assert.Equal(0, Shown("trCustNo"));
                    Assert.Equal(0, Shown("trFax"));
                    // After the move, the fax sits in the hidden grid's second data row, ctl03.
                    Assert.Contains("id=\"gvDontShow_ctl03_lblName\">传真<", client.Html);

                    // The customer name is always shown: its box is locked and posting it changes nothing.
                    Assert.Contains("disabled=\"disabled\"", Regex.Match(client.Html, "<input[^>]*gvShow\\$ctl02\\$chkSelect[^>]*>").Value);
                    // The disabled box is posted anyway, and FS_SHOWN must still read 2
                    // afterwards.
                    client.Post(new Dictionary<string, string> { { "gvShow$ctl02$chkSelect", "on" }, { "btnLeft", "" } });
                    Assert.Equal(2, Shown("trCustName"));

                    // btnRight moves ticked rows from the hidden grid back to the shown one.
                    client.Post(new Dictionary<string, string> { { Box(client.Html, "gvDontShow", "传真"), "on" }, { "btnRight", "" } });
                    Assert.Equal(1, Shown("trFax"));
                    Assert.Contains(">传真<", Regex.Match(client.Html, "<table[^>]*id=\"gvShow\".*?</table>", RegexOptions.Singleline).Value);
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("UPDATE FIELD_SET SET FS_SHOWN = 1 WHERE FS_PROG_ID = 10010 AND FS_FIELD IN (N'trCustNo', N'trFax')");
            }
        }
    }
}
