/*
 * Creates a customer with three visits on TrackOutContactInfo and checks that the visits-out
 * statistics list only the visits put in effect and filter them on joiners. Each visit starts from
 * a fresh op=new page and is saved. The first two are then put in effect by a second post on that
 * same page. Search limits results to today and to subjects starting "OS-", with status and
 * joiners as the filters that vary.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.Reports
{
    /// <summary>The visits-out statistics (Reports/OutStatistics.aspx); the customer is entered on CreateCustomer, the visits on
    /// TrackOutContactInfo.</summary>
    [Collection("site")]
    public class OutStatisticsTests
    {
        private readonly SiteFixture site;

        public OutStatisticsTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Search(WebFormsClient client, string status, string joiners)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            client.Get("Reports/OutStatistics.aspx");
            // "OS-" is shared by all three subjects, so only status and joiners separate them.
            return client.Post(new Dictionary<string, string> { { "txtOutDateStart", today }, { "txtOutDateEnd", today }, { "ddlOutStatus", status }, { "txtCustName", "" },
                { "txtEmpName", "" }, { "txtJoiners", joiners }, { "txtCCM", "" }, { "txtAddress", "" }, { "txtCCMTel", "" }, { "txtSubject", "OS-" }, { "txtRemark", "" }, { "btnSearch", "x" } });
        }

        [Fact]
        public void OutStatistics_ListsTheVisitsWithTheirJoiners()
        {
            string name = "OS" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string cust = CreateCustomerTests.NewCustomer(client, name, "0755-57");
                // Three visits to him on TrackOutContactInfo, the first two put in effect, the second with the administrator joining.
                string[][] visits = { new[] { "王经理", "0755-1", "OS-demo" }, new[] { "李经理", "0755-2", "OS-contract" }, new[] { "张经理", "0755-3", "OS-draft" } };
                for (int i = 0; i < 3; i++)
                {
                    client.Get("Studio/TrackOutContactInfo.aspx?op=new");
                    if (i == 1)
                    {
                        // On the second visit only, the administrator is picked for the
                        // TrackContactOutJoin field. The image-button post, with its .x/.y click
                        // coordinates, brings him into the joiners.
                        Lorrolio.CRMS.Tests.SystemSetting.MuiltEmpTests.PickAdmin(client, "TrackContactOutJoin", "TrackContactOutJoin");
                        client.Post(new Dictionary<string, string> { { "ibtnMultiEmpSelect.x", "1" }, { "ibtnMultiEmpSelect.y", "1" } });
                    }
                    client.Post(new Dictionary<string, string> { { "CID", cust }, { "txtCustName", name }, { "txtContactMan", visits[i][0] }, { "txtContactPhone", visits[i][1] },
                        { "txtVisitSubject", visits[i][2] }, { "TxtVisitContent", "c" }, { "btnSave", "保存" } });
                    // The third visit is saved but never put in effect.
                    if (i < 2) Assert.Contains("生效成功！", client.Post(new Dictionary<string, string> { { "btnEffect", "生效" } }));
                }
                // The first visit's key, read from TRACK_CONTACT_OUT, must be the first cell of
                // its row.
                string first = Convert.ToString(SqlHelper.GetInstance().ExecuteScalar("SELECT SLO_KEY FROM TRACK_CONTACT_OUT WHERE SLO_CUST_KEY = N'" + cust + "' AND SLO_SUBJECT = N'OS-demo'"));

                string html = Search(client, "1", "");
                // Status 1 lists effective visits. The first has an empty joiners cell after
                // admin.
                Assert.Matches("<td>" + first + "</td><td>[^<]*</td><td>admin</td><td></td><td>" + name + "</td><td>王经理</td><td>0755-1</td><td>已生效</td><td>OS-demo</td>", html);
                // The second visit shows admin as its joiner.
                Assert.Contains("<td>admin</td><td>admin</td><td>" + name + "</td><td>李经理</td>", html);
                Assert.DoesNotContain("OS-draft", html);

                // Joiners "adm" with no status set matches only the visit with a joiner.
                html = Search(client, "", "adm");
                Assert.Contains("OS-contract", html);
                Assert.DoesNotContain("OS-demo", html);
            }
        }
    }
}
