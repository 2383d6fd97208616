using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>DictionaryList with the DictionaryInfo dialog it opens: the codes of a dictionary type are
    /// added with a name per language (CODE_DESCR holds the language key), edited, moved and deleted.</summary>
    [Collection("site")]
    public class DictionaryListTests
    {
        private readonly SiteFixture site;

        public DictionaryListTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A dictionary type of the public class (the tree's first, whose first type the list shows) with one code.</summary>
        private static void OneCodeType()
        {
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery("DELETE FROM CODE_DESCR WHERE CDE_INT_TYP_CD = 'TST_DL_CD'");
            db.ExecuteNonquery("INSERT INTO CODE_DESCR (CDE_INT_TYP_CD, CDE_CODE, CDE_CODE_NUM, CDE_CODE_DESCR, CDE_STAT_CD, CDE_CAPTION, CDE_CLASS) VALUES ('TST_DL_CD', '1', 1, N'甲', 0, N'测试字典', 0)");
        }

        /// <summary>The simplified-Chinese column of the list's grid.</summary>
        private static string[] Names(string html)
        {
            return Regex.Matches(html, "lblStateID\"[^>]*>[^<]*</span>\\s*</td><td[^>]*>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static string Save(WebFormsClient client, string query, string name)
        {
            client.Get("SystemSetting/DictionaryInfo.aspx?" + query);
            return client.Post(new Dictionary<string, string> { { "gvDesc$ctl02$txtLangData", name }, { "btnSave", "保存" } });
        }

        [Fact]
        public void Codes_AreAddedEditedMovedAndDeleted()
        {
            OneCodeType();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                Assert.Contains("AddSuccess(\"新增成功！\")", Save(client, "cdeCode=&typeid=TST_DL_CD&SourceKey=", "乙"));
                Assert.Contains("AddSuccess(\"新增成功！\")", Save(client, "cdeCode=&typeid=TST_DL_CD&SourceKey=", "丙"));
                // A name another code of the type has is refused.
                Assert.Contains("alert('此资料已存在！')", Save(client, "cdeCode=&typeid=TST_DL_CD&SourceKey=", "乙"));

                string html = client.Get("SystemSetting/DictionaryList.aspx");
                Assert.Equal(new[] { "甲", "乙", "丙" }, Names(html));

                // The third code's names are edited through the dialog its edit button opens.
                string key = Regex.Match(html, "DictionaryInfo.aspx&amp;cdeCode=3&amp;typeid=TST_DL_CD&amp;SourceKey=(_[0-9a-f-]+)").Groups[1].Value;
                Assert.Contains("保存成功", Save(client, "cdeCode=3&typeid=TST_DL_CD&SourceKey=" + key, "丁"));

                client.Get("SystemSetting/DictionaryList.aspx");
                html = client.Post(new Dictionary<string, string> { { "gvDictDetail$ctl04$ckbSelect", "on" }, { "ibtnUp.x", "1" }, { "ibtnUp.y", "1" } });
                Assert.Equal(new[] { "甲", "丁", "乙" }, Names(html));
                html = client.Post(new Dictionary<string, string> { { "gvDictDetail$ctl02$ckbSelect", "on" }, { "btnDelete", "删除" } });
                Assert.Equal(new[] { "丁", "乙" }, Names(html));
            }
        }

        [Fact]
        public void TheLastCodeOfATypeIsNotDeleted()
        {
            OneCodeType();
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/DictionaryList.aspx");
                string html = client.Post(new Dictionary<string, string> { { "gvDictDetail$ctl02$ckbSelect", "on" }, { "btnDelete", "删除" } });
                Assert.Contains("ShowMessage('至少要保留一笔记录！')", html);
                Assert.Equal(new[] { "甲" }, Names(html));
            }
        }
    }
}
