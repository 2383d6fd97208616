using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>The import batches and saved mappers (made on the import wizard) that AutoCompleteAsyn's undoimport / getmapperdetails / deletemappername reach.</summary>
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
            // A customer imported through the wizard with his contact, phone and owner; another entered on CreateCustomer.
            SqlHelper db = SqlHelper.GetInstance();
            string tag = System.Guid.NewGuid().ToString("N").Substring(0, 8), id;
            using (System.Net.Http.HttpClient http = ProductInfoTests.LoggedIn(CustomerResource.CreateCustomerTests.BaseUrl))
                id = int.Parse(CustImportTests.Import(http, "imp.xls", null, "Imported" + tag)).ToString();
            string imported = System.Convert.ToString(db.ExecuteScalar("SELECT CUST_KEY FROM CUST WHERE CUS_NM_LINE = N'Imported" + tag + "'")), kept;
            using (WebFormsClient client = WebFormsClient.LoggedIn(CustomerResource.CreateCustomerTests.BaseUrl))
                kept = CustomerResource.CreateCustomerTests.NewCustomer(client, "Kept" + tag, "");
            Assert.Equal(1, Number("SELECT COUNT(*) FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = '" + imported + "'"));

            Assert.Equal("True", new ImportMainBL().Undo(id).ToString());

            Assert.Equal(2, Number("SELECT IMN_STATUS FROM Import_Main WHERE IMN_MAINID = " + id));
            DataTable left = null;
            db.LoadData("SELECT CUST_KEY FROM CUST WHERE CUST_KEY IN ('" + imported + "', '" + kept + "')", ref left);
            Assert.Equal(new[] { kept }, left.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray());
            Assert.Equal(0, Number("SELECT COUNT(*) FROM CUST_CONTACTMAN WHERE CCM_CUST_KEY = '" + imported + "'"));
            Assert.Equal(0, Number("SELECT COUNT(*) FROM CUST_PHONES WHERE CPH_CUST_KEY = '" + imported + "'"));
            Assert.Equal(0, Number("SELECT COUNT(*) FROM CUST_EMP_REL WHERE CER_CUST_KEY = '" + imported + "'"));

            // A batch that does not exist is not undone.
            Assert.Equal("False", new ImportMainBL().Undo("990009").ToString());
        }

        [Fact]
        public void SavedMapper_ListsItsColumnsAndIsDeletedWithThem()
        {
            // A mapper saved on ImportMapped: its name, then each system field (IMD_CSV_Col) with the file's column index (IMD_Sys_Col).
            string name = "map" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            using (System.Net.Http.HttpClient http = ProductInfoTests.LoggedIn(CustomerResource.CreateCustomerTests.BaseUrl))
                CustImportTests.Import(http, "map.xls", name, name);
            int id = Number("SELECT MAX(IMR_MAP_ID) FROM Import_Mapper WHERE IMR_NAME = N'" + name + "'");

            // GetMapperDetail's query; it answers each row as itemid = IMD_Sys_Col (file column), text = IMD_CSV_Col (system field).
            DataTable dt = new ImportMapperDetailBL().GetList(" IMD_Mapper_ID =" + id).Tables[0];
            Assert.Equal(new[] { "CCM_NAME=2", "CUS_NM_LINE=0", "CUS_PHONE_NO=1" },
                dt.Rows.Cast<DataRow>().Select(r => r["IMD_CSV_Col"] + "=" + r["IMD_Sys_Col"]).OrderBy(x => x).ToArray());

            Assert.Equal("True", new ImportMapperBL().Delete(id.ToString()).ToString());
            Assert.Equal(0, new ImportMapperDetailBL().GetList(" IMD_Mapper_ID =" + id).Tables[0].Rows.Count);
            Assert.Equal(0, Number("SELECT COUNT(*) FROM Import_Mapper WHERE IMR_MAP_ID = " + id));
        }
    }
}
