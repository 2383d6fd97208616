/*
 * Out-visits are saved on TrackOutContactInfo.aspx (op=new, edit or view) and listed on
 * TrackOutContactList.aspx, all as the administrator over HTTP. Every check after a save reads
 * TRACK_CONTACT_OUT directly, by subject or key. Subjects use a Guid-based name, so runs never
 * clash and no cleanup is needed. Grid, Row and Box cut the list's grid out of the page, then the
 * row holding a given text, then that row's selection checkbox name, which a delete post needs.
 * The last test also creates an audit flow and gives it to the administrator, and takes that
 * assignment away again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Lorrolio.CRMS.Tests.SalesBehavior;
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>
    /// Out-visits (TrackOutContactInfo: new for a customer typed in or chosen in the customer selection, which brings his
    /// contact, take effect, edit; TrackOutContactList listed by a saved custom query of module 50010, a visit deleted), over HTTP.
    /// </summary>
    [Collection("site")]
    public class TrackOutContactTests
    {
        private const string Info = "Studio/TrackOutContactInfo.aspx";
        private const string List = "Studio/TrackOutContactList.aspx";
        /// <summary>
        /// One shared SqlHelper instance serves every helper and test in this class.
        /// </summary>
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public TrackOutContactTests(SiteFixture site)
        {
            this.site = site;
        }

        private static DataTable Rows(string sql)
        {
            DataTable dt = new DataTable();
            db.LoadData(sql, ref dt);
            return dt;
        }

        private static string Key(string subject)
        {
            // Takes the first matching row's key. If nothing matches, Rows[0] throws.
            return Rows("SELECT SLO_KEY FROM TRACK_CONTACT_OUT WHERE SLO_SUBJECT = N'" + subject + "'").Rows[0][0].ToString();
        }

        private static void Save(WebFormsClient client, Dictionary<string, string> form)
        {
            // Adding the save button with its caption is what makes the post count as a click of
            // that button.
            form["btnSave"] = "保存";
            client.Post(form);
        }

        private static string Grid(string html)
        {
            // The lazy match ends at the first </table> after the grid's opening tag, so a table
            // nested inside the grid would cut it short.
            return Regex.Match(html, "<table[^>]*id=\"gvTrackAndContactList\".*?</table>", RegexOptions.Singleline).Value;
        }

        private static string Row(string grid, string text)
        {
            // The tempered part (?:(?!</tr>).)* stops the match from running across a </tr>. The
            // <tr> found is therefore the one of the row that holds the text, not the grid's first
            // row. Returns an empty string when no row holds it.
            return Regex.Match(grid, "<tr>(?:(?!</tr>).)*" + Regex.Escape(text) + ".*?</tr>", RegexOptions.Singleline).Value;
        }

        private static string Box(string grid, string text)
        {
            // Returns the full name of the row's checkbox, ending in ckbSelect. It is empty when
            // the row or box is missing, and the delete post then ticks nothing.
            return Regex.Match(Row(grid, text), "name=\"([^\"]*ckbSelect)\"").Groups[1].Value;
        }

        [Fact]
        public void OutVisits_EnteredListedEditedAndDeleted()
        {
            string name = "访" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-49");
                // The name typed in: leaving the box, txtCustNameOnblur puts the key the host answers for it into CID.
                string key = Regex.Match(client.Get("AutoCompleteAsyn.aspx?type=CheckCustData&words=" + Uri.EscapeDataString(name) + "&condition="), "value:\"([^\"]*)\"").Groups[1].Value;
                client.Get(Info + "?op=new");
                Assert.Contains("onblur=\"txtCustNameOnblur()\"", client.Html);
                Assert.Contains("function txtCustNameOnblur() { CheckData(document.getElementById('txtCustName'), 'CheckCustData', \"\", 'CID',", client.Html);
                Save(client, new Dictionary<string, string> { { "CID", key }, { "txtCustName", name }, { "txtContactMan", "张三" }, { "txtContactPhone", "139" },
                    { "txtVisitSubject", name + "甲" }, { "TxtVisitContent", "介绍产品" } });
                Assert.Contains("保存成功！", client.Html);
                // Clicking take effect on the saved visit sets its SLO_STATUS to 1, as checked
                // below.
                client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } });
                Assert.Contains("生效成功！", client.Html);

                CostTests.ChooseCustomer(client, CostTests.Query(client, 2, name), name);
                client.Get(Info + "?op=new");
                // An image button posts its click as name.x and name.y. This click brings the
                // chosen customer's contact into the form, whose value is asserted as the
                // customer's name.
                client.Post(new Dictionary<string, string> { { "btnCustomerSelect.x", "1" }, { "btnCustomerSelect.y", "1" } });
                Assert.Contains("value=\"" + name + "\" name=\"txtContactMan\"", client.Html);
                Save(client, new Dictionary<string, string> { { "txtVisitSubject", name + "乙" }, { "TxtVisitContent", "报价" } });
                Assert.Contains("保存成功！", client.Html);

                // One visit was typed in by name and one picked by selection, and both must be
                // stored against the same customer key.
                Assert.Equal(2, Rows("SELECT * FROM TRACK_CONTACT_OUT WHERE SLO_CUST_KEY = '" + cust + "'").Rows.Count);
                DataTable first = Rows("SELECT SLO_CUST_KEY, SLO_CCM_NAME, SLO_STATUS FROM TRACK_CONTACT_OUT WHERE SLO_SUBJECT = N'" + name + "甲'");
                Assert.Equal("张三", first.Rows[0]["SLO_CCM_NAME"]);
                Assert.Equal(1, Convert.ToInt32(first.Rows[0]["SLO_STATUS"]));
                DataTable chosen = Rows("SELECT SLO_CUST_KEY, SLO_CCM_NAME, SLO_EMP_NO FROM TRACK_CONTACT_OUT WHERE SLO_SUBJECT = N'" + name + "乙'");
                Assert.Equal(cust, chosen.Rows[0]["SLO_CUST_KEY"]);
                Assert.Equal(name, chosen.Rows[0]["SLO_CCM_NAME"]);
                // The chosen visit is stored with employee number 1.
                Assert.Equal("1", chosen.Rows[0]["SLO_EMP_NO"]);

                string query = CostTests.Query(client, 50010, name);
                client.Get(List);
                // Posting drpAllSearch as the event target applies the saved module-50010 query,
                // which narrows the grid to this test's customer.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                string grid = Grid(client.Html);
                Assert.Contains(name + "甲", grid);
                Assert.Contains(name + "乙", grid);

                string second = Key(name + "乙");
                // The grid's edit link carries the key with encoded ampersands, including an empty
                // parameter between op=edit and key.
                Assert.Contains("Studio/TrackOutContactInfo.aspx&amp;op=edit&amp;&amp;key=" + second, grid);
                client.Get(Info + "?op=edit&key=" + second);
                Assert.Contains("value=\"" + name + "乙\"", client.Html);
                Save(client, new Dictionary<string, string> { { "txtVisitSubject", name + "丙" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal(name + "丙", Rows("SELECT SLO_SUBJECT FROM TRACK_CONTACT_OUT WHERE SLO_KEY = '" + second + "'").Rows[0][0]);

                client.Get(List);
                // The query is applied again after reloading the list, so the renamed visit's row
                // is there to be ticked.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                client.Post(new Dictionary<string, string> { { Box(Grid(client.Html), name + "丙"), "on" }, { "btnDelete", "删除" } });
                grid = Grid(client.Html);
                Assert.DoesNotContain(name + "丙", grid);
                Assert.Contains(name + "甲", grid);
                // Only the ticked visit is deleted; the first one stays in the grid and in the
                // table.
                Assert.Equal(0, Rows("SELECT * FROM TRACK_CONTACT_OUT WHERE SLO_KEY = '" + second + "'").Rows.Count);
            }
        }

        [Fact]
        public void VisitDeletedMeanwhile_IsNotSavedNorShown()
        {
            string name = "删" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get(Info + "?op=new");
                Save(client, new Dictionary<string, string> { { "txtVisitSubject", name } });
                string key = Key(name);
                client.Get(Info + "?op=edit&key=" + key);
                // The row is deleted behind the open edit page. The save that follows must alert
                // instead of saving it again.
                db.ExecuteNonquery("DELETE FROM TRACK_CONTACT_OUT WHERE SLO_KEY = '" + key + "'");
                Save(client, new Dictionary<string, string> { { "txtVisitSubject", name + "改" } });
                Assert.Contains("alert('该资料已被删除！')", client.Html);
                // The LIKE matches both the original subject and the changed one, so neither an
                // update nor a new insert went through.
                Assert.Equal(0, Rows("SELECT * FROM TRACK_CONTACT_OUT WHERE SLO_SUBJECT LIKE N'" + name + "%'").Rows.Count);

                client.Get(Info + "?op=view&key=" + key);
                Assert.Contains("alert('该资料已被删除！')", client.Html);
            }
        }

        [Fact]
        public void VisitSubmittedToAnAuditFlow_IsKeptFromEditAndDeletion()
        {
            string name = "审" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("FlowAudit/FlowInfo.aspx?op=1");
                // A node is added to the flow before the flow itself is saved as type 5, which is
                // the type the AUDIT row is checked against below.
                client.Post(new Dictionary<string, string> { { "txtNodeName", "经理" }, { "radAuditType", "0" }, { "chkIsValid", "on" }, { "btnNodeAdd", "添加" } });
                client.Post(new Dictionary<string, string> { { "txtName", name }, { "ddlType", "5" }, { "chkIsValid", "on" }, { "btnSave", "保存" } });
                string flow = Rows("SELECT FLOW_KEY FROM FLOW WHERE FLOW_NAME = N'" + name + "'").Rows[0][0].ToString();
                // The flow given to the administrator on his flow setting (EmployeeInfo's flow button).
                client.Get("FlowAudit/FlowSetting.aspx?from=1&op=1&uid=1&dept=1");
                // Assigns the new flow as the administrator's visitingFlow on his flow setting,
                // uid 1.
                client.Post(new Dictionary<string, string> { { "visitingFlow", flow }, { "btnSave", "保存" } });
                try
                {
                    client.Get(Info + "?op=new");
                    Save(client, new Dictionary<string, string> { { "txtVisitSubject", name } });
                    // While a flow is assigned, the saved visit offers no take-effect button, only
                    // submission to audit.
                    Assert.DoesNotContain("name=\"btnEffect\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "ddlFlow", flow }, { "btnSubmitToAudit", "提交审核" } });
                    Assert.Contains("提交成功！", client.Html);
                    string key = Key(name);
                    // Once submitted, the visit's SLO_AUDIT_STATUS is 2 and one AUDIT row of type
                    // 5 points at it.
                    Assert.Equal(2, Convert.ToInt32(Rows("SELECT SLO_AUDIT_STATUS FROM TRACK_CONTACT_OUT WHERE SLO_KEY = '" + key + "'").Rows[0][0]));
                    Assert.Equal(1, Rows("SELECT * FROM AUDIT WHERE AU_REL_TYP_CD = 5 AND AU_REL_KEY = '" + key + "'").Rows.Count);

                    string query = CostTests.Query(client, 50010, name);
                    client.Get(List);
                    client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "drpAllSearch" }, { "drpAllSearch", query } });
                    string row = Row(Grid(client.Html), name);
                    // In the list, the submitted visit's row has its selection box disabled and
                    // the disabled edit icon, so it can be neither deleted nor edited there.
                    Assert.Matches("<input[^>]*ckbSelect[^>]*disabled=\"disabled\"", row);
                    Assert.Contains("disedit.png", row);
                }
                finally
                {
                    // Runs even when an assert fails. It removes only the flow's user assignments;
                    // the flow and the visit stay.
                    db.ExecuteNonquery("DELETE FROM FLOW_USER WHERE FU_FLOW_KEY = " + flow);
                }
            }
        }
    }
}
