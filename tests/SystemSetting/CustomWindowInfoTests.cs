/*
 * Creates a throwaway program 'TST_CW' directly in the database with three list fields, then
 * drives CustomWindowInfo through postbacks. It selects the program, moves the hidden field into
 * the shown grid, moves it up, moves another field back out, and tries to drop the required field.
 * After each step Names reads both grids' labels to check their contents and order. Finally it
 * asks SetWindowDA for another user's list, to show the choices stay with the first user, and
 * deletes the rows again.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.SystemSetting;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>CustomWindowInfo: a user picks and orders the fields a program's list shows (USER_SETWINDOW);
    /// other users keep the program's shown fields (SETWINDOW.SW_SHOW_FG).</summary>
    [Collection("site")]
    public class CustomWindowInfoTests
    {
        private readonly SiteFixture site;

        public CustomWindowInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The names in a grid's lblName labels.</summary>
        private static string[] Names(string html, string grid)
        {
            // Row label ids look like gvCode_ctl02_lblName. The labels' texts are returned in page
            // order, or as an empty array if the grid has no rows.
            return Regex.Matches(html, "id=\"" + grid + "_ctl\\d+_lblName\"[^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void AUserPicksOrdersAndDropsTheFieldsOfAList()
        {
            // A program's list and its fields (no screen enters them): the name must show (SW_DEFAULT 2), the address is hidden.
            SqlHelper db = SqlHelper.GetInstance();
            // The program's rows are cleared from all three tables before inserting, so every run
            // starts from the same three fields even after an earlier run failed.
            db.ExecuteNonquery("DELETE FROM USER_SETWINDOW WHERE USW_PROG = 'TST_CW'");
            db.ExecuteNonquery("DELETE FROM SETWINDOW WHERE SW_PROG = 'TST_CW'");
            db.ExecuteNonquery("DELETE FROM USER_CONTL_DEFINE WHERE UC_PROG = 'TST_CW'");
            db.ExecuteNonquery("INSERT INTO USER_CONTL_DEFINE (UC_PROG, UC_PROG_NM, UC_PROG_CLASS, UC_PROG_CLASSNM, UC_PROG_FG) VALUES ('TST_CW', N'测试列表', 9, '9', 0)");
            // SW_SEQ gives the starting order 1, 2, 3. SW_SHOW_FG 1 puts a field in the shown grid
            // and 0 puts it in gvDontShow.
            db.ExecuteNonquery("INSERT INTO SETWINDOW (SW_PROG, SW_ID, SW_SEQ, SW_FIELD, SW_NAME, SW_SHOW_FG, SW_DEFAULT) VALUES ('TST_CW', 1, 1, 'A', N'名称', 1, '2')");
            db.ExecuteNonquery("INSERT INTO SETWINDOW (SW_PROG, SW_ID, SW_SEQ, SW_FIELD, SW_NAME, SW_SHOW_FG, SW_DEFAULT) VALUES ('TST_CW', 2, 2, 'B', N'电话', 1, '')");
            db.ExecuteNonquery("INSERT INTO SETWINDOW (SW_PROG, SW_ID, SW_SEQ, SW_FIELD, SW_NAME, SW_SHOW_FG, SW_DEFAULT) VALUES ('TST_CW', 3, 3, 'C', N'地址', 0, '')");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("SystemSetting/CustomWindowInfo.aspx");
                // The program's link is found by its visible text inside the rendered __doPostBack
                // call, whose quotes appear as &#39;. The captured target, such as
                // gvTypeList$ctl05$lbtnProg, is then posted as __EVENTTARGET.
                string prog = Regex.Match(html, "__doPostBack\\(&#39;(gvTypeList\\$ctl\\d+\\$lbtnProg)&#39;,&#39;&#39;\\)\"[^>]*>测试列表<").Groups[1].Value;
                html = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", prog } });
                Assert.Equal(new[] { "名称", "电话" }, Names(html, "gvCode"));
                Assert.Equal(new[] { "地址" }, Names(html, "gvDontShow"));

                // In GridView naming ctl01 is the header, so ctl02 is the first data row, here the
                // only hidden field; btnRight appends the ticked rows to the shown list.
                html = client.Post(new Dictionary<string, string> { { "gvDontShow$ctl02$chbItem", "on" }, { "btnRight", ">>" } });
                Assert.Equal(new[] { "名称", "电话", "地址" }, Names(html, "gvCode"));
                // ctl04 is now the third shown row (地址); an image button posts its click
                // coordinates as .x and .y, and up moves the row above 电话.
                html = client.Post(new Dictionary<string, string> { { "gvCode$ctl04$chbItem", "on" }, { "ibtnUp.x", "1" }, { "ibtnUp.y", "1" } });
                Assert.Equal(new[] { "名称", "地址", "电话" }, Names(html, "gvCode"));
                // After the move, ctl04 holds 电话, which goes back to the hidden grid.
                html = client.Post(new Dictionary<string, string> { { "gvCode$ctl04$chbItem", "on" }, { "btnLeft", "<<" } });
                Assert.Equal(new[] { "名称", "地址" }, Names(html, "gvCode"));
                Assert.Equal(new[] { "电话" }, Names(html, "gvDontShow"));

                // A field the list must show is not dropped.
                html = client.Post(new Dictionary<string, string> { { "gvCode$ctl02$chbItem", "on" }, { "btnLeft", "<<" } });
                // The first row is the field seeded with SW_DEFAULT '2'; the page alerts instead
                // of moving it, and the shown grid is unchanged.
                Assert.Contains("alert('“名称”是必须显示的字段，不能去掉！')", html);
                Assert.Equal(new[] { "名称", "地址" }, Names(html, "gvCode"));
            }
            // Another user still gets the program's shown fields.
            DataTable other = new SetWindowDA().GetUserSetWindowList("TST_CW", "other");
            // "other" has no USER_SETWINDOW rows, so it gets the fields with SW_SHOW_FG 1 in
            // SW_SEQ order, not the 名称, 地址 list saved above.
            Assert.Equal(new[] { "名称", "电话" }, other.Rows.Cast<DataRow>().Select(r => r["SW_NAME"].ToString()).ToArray());
            // The program goes again: the rights screen lists the programs of its class by number.
            db.ExecuteNonquery("DELETE FROM USER_SETWINDOW WHERE USW_PROG = 'TST_CW'; DELETE FROM SETWINDOW WHERE SW_PROG = 'TST_CW'; DELETE FROM USER_CONTL_DEFINE WHERE UC_PROG = 'TST_CW'");
        }
    }
}
