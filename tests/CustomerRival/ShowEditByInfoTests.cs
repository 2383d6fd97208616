using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.BLL.CustomerRival;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerRival
{
    /// <summary>
    /// The competitor screens' created/edited-by control (ShowEditByInfo): the lookup it makes
    /// through CustomerRivalBLL.GetEditInfo, by table, audit columns and one or two key columns.
    /// </summary>
    [Collection("site")]
    public class ShowEditByInfoTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();

        private readonly SiteFixture site;

        public ShowEditByInfoTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void TheRowOfBothKeysGivesTheCreatorAndEditorNames()
        {
            // Two activities of a competitor entered in its form's dialog (UpdateRivalploy), the second edited afterwards.
            string no;
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string name = "S" + Guid.NewGuid().ToString("N").Substring(0, 10);
                client.Get("CustomerRival/AddRivalinfo.aspx?type=2");
                no = RivalFormTests.Value(client.Html, "txt_NO");
                foreach (string title in new[] { "t1", "t2" })
                    RivalFormTests.Dialog(client, "CustomerRival/UpdateRivalploy.aspx?type=1", new Dictionary<string, string> { { "txt_Title", title }, { "Button2", "x" } });
                client.Post(RivalFormTests.Form(name, "", "But_save"));
                client.Get("CustomerRival/AddRivalinfo.aspx?type=1&ID=" + no);
                RivalFormTests.Dialog(client, "CustomerRival/UpdateRivalploy.aspx?index=1&type=2", new Dictionary<string, string> { { "txt_Title", "t2x" }, { "Button2", "x" } });
                client.Post(RivalFormTests.Form(name, "", "But_save"));
            }

            // As UpdateRivalploy sets the control: RIVALPLOY by RIVY_NO and RIVY_ID.
            DataTable second = Lookup(no, "2");
            DataTable first = Lookup(no, "1");

            Assert.Single(second.Rows);
            Assert.Equal("admin", second.Rows[0]["CREATEBY"]);
            Assert.Equal(db.ExecuteScalar("SELECT RIVY_CREATE_DT FROM RIVALPLOY WHERE RIVY_ID = 2 AND RIVY_NO = '" + no + "'"), second.Rows[0]["CREATEDT"]);
            Assert.Equal("admin", second.Rows[0]["EDITBY"]);
            Assert.Equal(db.ExecuteScalar("SELECT RIVY_LST_MAINT_DT FROM RIVALPLOY WHERE RIVY_ID = 2 AND RIVY_NO = '" + no + "'"), second.Rows[0]["EDIRDT"]);
            // Never edited: no editor, no edit date.
            Assert.Equal(DBNull.Value, first.Rows[0]["EDITBY"]);
            Assert.Equal(DBNull.Value, first.Rows[0]["EDIRDT"]);
            // No such row: an empty table, so the labels keep their text.
            Assert.Empty(Lookup(no, "3").Rows);
        }

        private static DataTable Lookup(string no, string id)
        {
            return new CustomerRivalBLL().GetEditInfo("RIVY_CREATE_BY", "RIVY_CREATE_DT", "RIVY_LST_MAINT_BY", "RIVY_LST_MAINT_DT", "RIVALPLOY", "RIVY_NO", "RIVY_ID", no, id);
        }
    }
}
