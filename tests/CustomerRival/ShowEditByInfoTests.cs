using System;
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

        public ShowEditByInfoTests(SiteFixture site) { }

        [Fact]
        public void TheRowOfBothKeysGivesTheCreatorAndEditorNames()
        {
            string no = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
            foreach (int id in new[] { 1, 2 })
                db.ExecuteNonqueryWithParam("INSERT INTO RIVALPLOY (RIVY_NO, RIVY_ID, RIVY_TITLE, RIVY_CREATE_DT, RIVY_CREATE_BY, RIVY_LST_MAINT_DT, RIVY_LST_MAINT_BY) VALUES (@n, @i, N't', @c, N'1', @e, @b)",
                    new SqlParameter("@n", no), new SqlParameter("@i", id), new SqlParameter("@c", new DateTime(2026, 1, id)),
                    new SqlParameter("@e", id == 2 ? (object)new DateTime(2026, 2, 2) : DBNull.Value), new SqlParameter("@b", id == 2 ? "1" : ""));

            // As UpdateRivalploy sets the control: RIVALPLOY by RIVY_NO and RIVY_ID.
            DataTable second = Lookup(no, "2");
            DataTable first = Lookup(no, "1");

            Assert.Single(second.Rows);
            Assert.Equal("admin", second.Rows[0]["CREATEBY"]);
            Assert.Equal(new DateTime(2026, 1, 2), second.Rows[0]["CREATEDT"]);
            Assert.Equal("admin", second.Rows[0]["EDITBY"]);
            Assert.Equal(new DateTime(2026, 2, 2), second.Rows[0]["EDIRDT"]);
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
