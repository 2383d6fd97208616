using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>EmailNoteInfo: whether each reminder message (SET_REMID_MSG, the templates the reminders are
    /// built from, one seeded for each ConstantEnum.MailTemplateLanguage and each class of SendMail_Crm) goes by mail and
    /// by SMS; a channel a message does not support (flag 2) stays as it is.</summary>
    [Collection("site")]
    public class EmailNoteInfoTests
    {
        private readonly SiteFixture site;

        public EmailNoteInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Flags(int id)
        {
            return SqlHelper.GetInstance().ExecuteScalar("SELECT CAST(SS_Mail_FG AS nvarchar(5)) + '|' + CAST(SS_SMS_FG AS nvarchar(5)) FROM SET_REMID_MSG WHERE SS_Class_ID = " + id).ToString();
        }

        /// <summary>Sets the mail and SMS switches of the message named name on EmailNoteInfo (修改, then 保存); the
        /// other messages keep theirs (the test client posts a ticked box's empty value, i.e. unticked).</summary>
        public static string Switch(WebFormsClient client, string name, bool mail, bool sms)
        {
            client.Get("SystemSetting/EmailNoteInfo.aspx");
            string html = client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
            string row = Regex.Match(html, "<td>" + Regex.Escape(name) + "</td><td><input id=\"(gvNote_ctl\\d+)_").Groups[1].Value.Replace('_', '$');
            Assert.NotEqual("", row);
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "name=\"(gvNote\\$ctl\\d+\\$chbIsNote(SNS)?)\" checked")) form[m.Groups[1].Value] = "on";
            form[row + "$chbIsNote"] = mail ? "on" : "";
            form[row + "$chbIsNoteSNS"] = sms ? "on" : "";
            form["btnSave"] = "保存";
            return client.Post(form);
        }

        /// <summary>The program's messages (ConstantEnum.MailTemplateLanguage, 40 on) and SendMail_Crm's (its own numbers,
        /// 1 the contact's birthday) are listed side by side, each under a name of its own; a flag-2 channel stays 2.</summary>
        [Fact]
        public void TheMailAndSmsSwitchesAreSaved()
        {
            System.Data.DataTable before = null;
            SqlHelper.GetInstance().LoadData("SELECT SS_Class_ID, SS_Mail_FG, SS_SMS_FG FROM SET_REMID_MSG", ref before);
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    Assert.Contains("保存成功！", Switch(client, "客户分配给员工", false, true));
                    Assert.Contains("保存成功！", Switch(client, "订单完成通知", true, true));
                    Assert.Contains("保存成功！", Switch(client, "客户生日关怀", true, false));
                    Assert.Equal("0|1", Flags((int)ConstantEnum.MailTemplateLanguage.ResourceAllocToEmployee));
                    Assert.Equal("1|2", Flags((int)ConstantEnum.MailTemplateLanguage.ORDER_COMPLATE_TO_ALL));
                    Assert.Equal("1|0", Flags(1));
                    // 43 (Orderaudit's 订单复核) and 52 (the audit flow) were both 订单待审核提醒
                    string[] names = Regex.Matches(client.Html, "<td>([^<]*)</td><td>(?:<span[^>]*>)?<input id=\"gvNote_").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                    Assert.Contains("订单完成通知", names);
                    Assert.Empty(names.GroupBy(n => n).Where(g => g.Count() > 1).Select(g => g.Key));
                }
            }
            finally
            {
                foreach (System.Data.DataRow r in before.Rows)
                    SqlHelper.GetInstance().ExecuteNonquery(string.Format("UPDATE SET_REMID_MSG SET SS_Mail_FG = {0}, SS_SMS_FG = {1} WHERE SS_Class_ID = {2}", r[1] is System.DBNull ? "NULL" : r[1], r[2] is System.DBNull ? "NULL" : r[2], r[0]));
            }
        }
    }
}
