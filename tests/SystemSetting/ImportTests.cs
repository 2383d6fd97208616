using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>The import batches and saved mappers that AutoCompleteAsyn's undoimport / getmapperdetails / deletemappername reach.</summary>
    [Collection("site")]
    public class ImportTests
    {
        private static int Number(string sql)
        {
            return System.Convert.ToInt32(SqlHelper.GetInstance().ExecuteScalar(sql));
        }

        [Fact]
        public void UndoImport_RemovesTheBatchsCustomersAndMarksItUndone()
        {
            // Batch 990001 imported customer IMPTST990001 with a contact, a phone and its owner (as ImportMapped writes them).
            SqlHelper db = SqlHelper.GetInstance();
            foreach (string sql in new[] {
                "DELETE FROM Import_Main_Detail WHERE IMD_MAIN_ID = 990001", "DELETE FROM Import_Main WHERE IMN_MAINID = 990001",
                "DELETE FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = 'IMPTST990001'", "DELETE FROM CUST_PHONES WHERE CPH_CUST_KEY = 'IMPTST990001'",
                "DELETE FROM CUST_EMP_REL WHERE CER_CUST_KEY = 'IMPTST990001'", "DELETE FROM CUST WHERE CUST_KEY IN ('IMPTST990001', 'IMPTST990002')",
                "INSERT INTO CUST (CUST_KEY, CUS_NM_LINE) VALUES ('IMPTST990001', N'Imported'), ('IMPTST990002', N'Kept')",
                "INSERT INTO CUST_CONTACTMAN (CCM_KEY, CCM_CUST_KEY, CCM_NAME) VALUES ('IMPTSTCCM990001', 'IMPTST990001', N'Contact')",
                "INSERT INTO CUST_PHONES (CPH_CUST_KEY, CPH_PHONE_NO) VALUES ('IMPTST990001', '5550001')",
                "INSERT INTO CUST_EMP_REL (CER_CUST_KEY, CER_EMP_NO, CER_REL_CD) VALUES ('IMPTST990001', 'admin', 1)",
                "INSERT INTO Import_Main (IMN_MAINID, IMN_STATUS, IMN_TOTAL_COUNT, IMN_SUCCESS_COUNT, IMN_FAIL_COUNT) VALUES (990001, 1, 1, 1, 0)",
                "INSERT INTO Import_Main_Detail (IMD_MAIN_ID, IMD_CUST_KEY) VALUES ('990001', 'IMPTST990001')" })
                db.ExecuteNonquery(sql);

            Assert.Equal("True", new ImportMainBL().Undo("990001").ToString());

            Assert.Equal(2, Number("SELECT IMN_STATUS FROM Import_Main WHERE IMN_MAINID = 990001"));
            DataTable left = null;
            db.LoadData("SELECT CUST_KEY FROM CUST WHERE CUST_KEY LIKE 'IMPTST99000%'", ref left);
            Assert.Equal(new[] { "IMPTST990002" }, left.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray());
            Assert.Equal(0, Number("SELECT COUNT(*) FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = 'IMPTST990001'"));
            Assert.Equal(0, Number("SELECT COUNT(*) FROM CUST_PHONES WHERE CPH_CUST_KEY = 'IMPTST990001'"));
            Assert.Equal(0, Number("SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_CUST_KEY = 'IMPTST990001'"));

            // A batch that does not exist is not undone.
            Assert.Equal("False", new ImportMainBL().Undo("990009").ToString());
        }

        [Fact]
        public void SavedMapper_ListsItsColumnsAndIsDeletedWithThem()
        {
            // As ImportMapped saves a mapper: its name, then each system field (IMD_CSV_Col) with the file's column index (IMD_Sys_Col).
            SqlHelper db = SqlHelper.GetInstance();
            db.ExecuteNonquery("INSERT INTO Import_Mapper (IMR_MODULE_ID, IMR_NAME, IMR_CREATE_BY) VALUES (1, N'test mapper', N'admin')");
            int id = Number("SELECT MAX(IMR_MAP_ID) FROM Import_Mapper");
            db.ExecuteNonqueryWithParam("INSERT INTO Import_Mapper_Detail (IMD_Mapper_ID, IMD_CSV_Col, IMD_Sys_Col) VALUES (@id, 'CUS_NM_LINE', '0'), (@id, 'CUS_EMAIL', '2')",
                new SqlParameter("@id", id));

            // GetMapperDetail's query; it answers each row as itemid = IMD_Sys_Col (file column), text = IMD_CSV_Col (system field).
            DataTable dt = new ImportMapperDetailBL().GetList(" IMD_Mapper_ID =" + id).Tables[0];
            Assert.Equal(new[] { "CUS_EMAIL=2", "CUS_NM_LINE=0" },
                dt.Rows.Cast<DataRow>().Select(r => r["IMD_CSV_Col"] + "=" + r["IMD_Sys_Col"]).OrderBy(x => x).ToArray());

            Assert.Equal("True", new ImportMapperBL().Delete(id.ToString()).ToString());
            Assert.Equal(0, new ImportMapperDetailBL().GetList(" IMD_Mapper_ID =" + id).Tables[0].Rows.Count);
            Assert.Equal(0, Number("SELECT COUNT(*) FROM Import_Mapper WHERE IMR_MAP_ID = " + id));
        }
    }
}
