/*
 * Exercises the customer module's saved queries (ModuleID=2) through AdvancedCustomSearch. The
 * first test saves two named queries and makes the second the default, which it confirms in
 * USER_QUERY joined to EMPLOYEE_QUERY_REL. It then opens the first by QueryID and deletes it. The
 * second test inserts a system query straight into the database and checks that the delete button
 * refuses it. Message and Choices cut the status label and the query dropdown out of each
 * response.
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
    /// The customer module's saved custom queries (AdvancedCustomSearch): saved under a name, made the default,
    /// deleted; a system query is not deleted, over HTTP.
    /// </summary>
    [Collection("site")]
    public class CustomQueryTests
    {
        /// <summary>
        /// One shared helper serves every test for direct reads and writes.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public CustomQueryTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Message(string html)
        {
            // Returns the inner text of the lblMsg span, or an empty string when the span is
            // absent.
            return Regex.Match(html, "<span id=\"lblMsg\"[^>]*>(.*?)</span>").Groups[1].Value;
        }

        private static string Choices(string html)
        {
            // The Singleline option lets the match span the lines of the whole drpAllSearch
            // select, options included.
            return Regex.Match(html, "<select name=\"drpAllSearch\".*?</select>", RegexOptions.Singleline).Value;
        }

        [Fact]
        public void Queries_AreSavedMadeDefaultAndDeleted()
        {
            string name = "查" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=2");
                client.Post(new Dictionary<string, string> { { "txtSearchName", name + "甲" }, { "btnSave", "保存" } });
                Assert.Equal("保存成功！", Message(client.Html));
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=2");
                // The response to this second save already lists both queries in the dropdown.
                client.Post(new Dictionary<string, string> { { "txtSearchName", name + "乙" }, { "btnSave", "保存" } });
                Assert.Contains(name + "甲", Choices(client.Html));
                Assert.Contains(name + "乙", Choices(client.Html));

                // Posted on the page left by the second save, so the default goes to the query
                // saved last (乙).
                client.Post(new Dictionary<string, string> { { "btnSetDefault", "默认" } });
                Assert.Equal("已设为默认查询！", Message(client.Html));
                // The employee is taken from the owner of the 乙 query, so the check looks only at
                // that user's default for module 2.
                Assert.Equal(name + "乙", Convert.ToString(db.ExecuteScalar("SELECT UQ_QueryName FROM USER_QUERY JOIN EMPLOYEE_QUERY_REL ON EQR_QueryID = UQ_QueryID WHERE EQR_ModuleID = 2 AND EQR_DefaultFg = 1 AND EQR_EmpNo = (SELECT EMP_NO FROM USER_QUERY WHERE UQ_QueryName = N'" + name + "乙')")));
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=2");

                string id = Regex.Match(Choices(client.Html), "value=\"(\\d+)\">" + name + "甲<").Groups[1].Value;
                // Opening the page with its QueryID makes 甲 the current query, which the delete
                // button then removes.
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=2&QueryID=" + id);
                client.Post(new Dictionary<string, string> { { "btnDeleteQuery", "删除" } });
                Assert.DoesNotContain(name + "甲", Choices(client.Html));
                Assert.Contains(name + "乙", Choices(client.Html));
            }
        }

        [Fact]
        public void SystemQuery_IsNotDeleted()
        {
            string name = "系" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // EMP_NO is NULL and UQ_SystemFg is 1, so the row is a system query owned by no user.
            db.ExecuteNonqueryWithParam("INSERT INTO USER_QUERY (UQ_ModuleID, UQ_QueryName, EMP_NO, UQ_SystemFg) VALUES (2, @n, NULL, 1)", new SqlParameter("@n", name));
            // Takes the highest system query id of module 2, the row just inserted.
            string id = Convert.ToString(db.ExecuteScalar("SELECT MAX(UQ_QueryID) FROM USER_QUERY WHERE UQ_SystemFg = 1 AND UQ_ModuleID = 2"));
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerResource/AdvancedCustomSearch.aspx?ModuleID=2&QueryID=" + id);
                client.Post(new Dictionary<string, string> { { "btnDeleteQuery", "删除" } });
                // A refused delete reports the save-failed message.
                Assert.Equal("保存失败！", Message(client.Html));
                // Exactly one row with that id must remain.
                Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar("SELECT COUNT(*) FROM USER_QUERY WHERE UQ_QueryID = " + id)));
            }
        }
    }
}
