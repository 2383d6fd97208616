using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Tests.CustomerResource;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>ImportData (the older import screen): it lists the import tables (IMPORT_TABLE) and exports the
    /// chosen table's columns (IMPORT_TABLE_COLUMN) as tab-separated rows under the title and the column headers.</summary>
    [Collection("site")]
    public class ImportDataTests
    {
        private readonly SiteFixture site;

        public ImportDataTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TheCustomerTableIsExportedWithANewCustomer()
        {
            string name = "Export" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                string key = CreateCustomerTests.NewCustomer(client, name, "0755-77");
                Assert.Contains("<option value=\"1\">客户</option>", client.Get("SystemSetting/ImportData.aspx"));
                string export = client.Post(new Dictionary<string, string> { { "ddlImportOut", "1" }, { "btnImportOut", "导出" } });
                Assert.Contains("\n" + key + "\t" + name + "\t0755-77\t", export);
            }
        }
    }
}
