/*
 * Drives the dictionary code screen, the sdCustResource control on SystemDescrption. A type is
 * chosen by its postback in gvTypeList, and gdvCode rows are then addressed by their ASP.NET
 * naming-container ids. The first test builds its own type TST_SD_CD with one code so that row ids
 * are known in advance. The other two tests use whichever type is listed first. Codes and Alert
 * scrape the grid and the script alert, and Add chains the two postbacks that create a row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>SystemDictionary on its page (SystemDescrption): the codes of a dictionary type are
    /// added, edited, moved and deleted (CODE_DESCR, ordered by CDE_CODE_NUM).</summary>
    [Collection("site")]
    public class SystemDictionaryTests
    {
        /// <summary>
        /// Name prefix of the controls inside the code grid; a row id such as ctl03 and the control
        /// name follow it.
        /// </summary>
        private const string Grid = "sdCustResource$gdvCode$";
        private readonly SiteFixture site;

        public SystemDictionaryTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string[] Codes(string html)
        {
            // Returns the code texts in rendered order, so array equality checks order as well as
            // content.
            return Regex.Matches(html, "lbtnDescr\"[^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static string Alert(string html)
        {
            // Returns an empty string when the response holds no alert.
            return Regex.Match(html, "alert\\('([^']*)'\\)").Groups[1].Value;
        }

        /// <summary>Opens a new row with Add and saves it with the given text.</summary>
        private static string Add(WebFormsClient client, string row, string text)
        {
            // The first post adds an empty editable row; the second fills that row's text box and
            // fires its save link. The row id must name the new row: with n existing codes it is
            // ctl(n+2), since the first code sits in ctl02.
            client.Post(new Dictionary<string, string> { { "sdCustResource$btnAdd", "新建" } });
            return client.Post(new Dictionary<string, string> { { Grid + row + "$txtDescription", text }, { "__EVENTTARGET", Grid + row + "$lbtnSave" } });
        }

        [Fact]
        public void Codes_AreAddedEditedMovedAndDeleted()
        {
            // A dictionary type of the customer-resource class with one code (the screen adds codes, not types).
            SqlHelper db = SqlHelper.GetInstance();
            // Removes any leftovers of an earlier run before inserting, so the grid starts with
            // exactly 甲.
            db.ExecuteNonquery("DELETE FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'TST_SD_CD'");
            db.ExecuteNonquery("INSERT INTO CODE_DESCR (CDE_INT_TYP_CD, CDE_CODE, CDE_CODE_NUM, CDE_CODE_DESCR, CDE_STAT_CD, CDE_CAPTION, CDE_CLASS) VALUES ('TST_SD_CD', '1', 1, N'甲', 0, N'测试字典', 1)");
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("SystemSetting/SystemDescrption.aspx");
                // The type's link is found by its caption, and its postback target is taken from
                // the encoded __doPostBack call.
                string type = Regex.Match(html, "__doPostBack\\(&#39;(sdCustResource\\$gvTypeList\\$ctl\\d+\\$lbtnType)&#39;,&#39;&#39;\\)\">测试字典<").Groups[1].Value;
                html = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", type } });
                Assert.Equal(new[] { "甲" }, Codes(html));

                // With 甲 in ctl02, the first new row is ctl03; once it is saved, the next is
                // ctl04.
                Add(client, "ctl03", "乙");
                html = Add(client, "ctl04", "丙");
                Assert.Equal(new[] { "甲", "乙", "丙" }, Codes(html));
                // The third code of the type is stored with CDE_CODE 3.
                Assert.Equal("3", db.ExecuteScalar("SELECT CDE_CODE FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'TST_SD_CD' AND CDE_CODE_DESCR = N'丙'"));

                // Edit the second: to the first's text is refused, to a new one is saved.
                client.Post(new Dictionary<string, string> { { Grid + "ctl03$ibtnEdit.x", "1" }, { Grid + "ctl03$ibtnEdit.y", "1" } });
                // Saving text that another code of the same type already has is refused with an
                // alert, and the row keeps 乙.
                html = client.Post(new Dictionary<string, string> { { Grid + "ctl03$txtDescription", "甲" }, { "__EVENTTARGET", Grid + "ctl03$lbtnSave" } });
                Assert.Equal("已经存在相同的字典信息.", Alert(html));
                client.Post(new Dictionary<string, string> { { Grid + "ctl03$ibtnEdit.x", "1" }, { Grid + "ctl03$ibtnEdit.y", "1" } });
                html = client.Post(new Dictionary<string, string> { { Grid + "ctl03$txtDescription", "丁" }, { "__EVENTTARGET", Grid + "ctl03$lbtnSave" } });
                Assert.Equal(new[] { "甲", "丁", "丙" }, Codes(html));

                // The edited (selected) code moves down, then is deleted.
                html = client.Post(new Dictionary<string, string> { { "sdCustResource$ibtnDown.x", "1" }, { "sdCustResource$ibtnDown.y", "1" } });
                Assert.Equal(new[] { "甲", "丙", "丁" }, Codes(html));
                // After the move 丁 is the third row, ctl04, whose box is ticked for deletion.
                html = client.Post(new Dictionary<string, string> { { Grid + "ctl04$chkSelect", "on" }, { "sdCustResource$btnDelete", "删除" } });
                Assert.Equal(new[] { "甲", "丙" }, Codes(html));
                // The row is gone from CODE_DESCR itself, not only from the grid.
                Assert.Equal(2, System.Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(1) FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'TST_SD_CD'")));
            }
        }

        [Fact]
        public void ANewCodeWithoutTextIsRefused()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string html = client.Get("SystemSetting/SystemDescrption.aspx");
                // Takes the first type listed, whichever it is.
                string type = Regex.Match(html, "__doPostBack\\(&#39;(sdCustResource\\$gvTypeList\\$ctl\\d+\\$lbtnType)&#39;").Groups[1].Value;
                html = client.Post(new Dictionary<string, string> { { "__EVENTTARGET", type } });
                int count = Codes(html).Length;
                // The new row's id is the count of existing codes plus two, padded to two digits;
                // 3 codes give ctl05. The text is a single space, so a blank check must trim it to
                // refuse it.
                html = Add(client, "ctl" + (count + 2).ToString("00"), " ");
                Assert.Equal("请输入描述信息！", Alert(html));
                // Posting delete with no box ticked reloads the grid, and the unchanged count
                // shows the refused row was not stored.
                Assert.Equal(count, Codes(client.Post(new Dictionary<string, string> { { "sdCustResource$btnDelete", "删除" } })).Length);
            }
        }

        [Fact]
        public void AUserWithoutTheUpdateRight_SeesTheEditButtonsDisabled()
        {
            // A user whose group has the rights string "11000000" on function 70050 still lists
            // the codes but sees the disabled edit image in place of the edit button.
            GroupRightsTests.AsUserWith(site.BaseUrl, new Dictionary<int, string> { { 70050, "11000000" } }, (user, login) =>
            {
                string html = user.Get("SystemSetting/SystemDescrption.aspx");
                string type = Regex.Match(html, "__doPostBack\\(&#39;(sdCustResource\\$gvTypeList\\$ctl\\d+\\$lbtnType)&#39;").Groups[1].Value;
                html = user.Post(new Dictionary<string, string> { { "__EVENTTARGET", type } });
                Assert.NotEmpty(Codes(html));
                Assert.Contains("images/disedit.png", html);
                Assert.DoesNotContain("images/edit.png", html);
            });
        }
    }
}
