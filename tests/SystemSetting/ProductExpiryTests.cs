/*
 * Changes the default product type and service-period unit on ProductExpiry and checks SYS_INFO
 * rows 12 and 11. The earlier values are written back at the end in one batch of two UPDATE
 * statements.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The default product type and service-period unit (SystemSetting/ProductExpiry, SYS_INFO 12 and 11) changed and saved.
    /// </summary>
    [Collection("site")]
    public class ProductExpiryTests
    {
        private static readonly SqlHelper db = SqlHelper.GetInstance();
        private readonly SiteFixture site;

        public ProductExpiryTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Used both to keep the values before the edit and to check them after the save.
        /// </summary>
        private static string Value(int id)
        {
            return Convert.ToString(db.ExecuteScalar("SELECT SYS_VALUE FROM SYS_INFO WHERE SYS_ID = " + id));
        }

        [Fact]
        public void TheDefaultsAreSaved()
        {
            string unit = Value(11), type = Value(12);
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/ProductExpiry.aspx");
                client.Post(new Dictionary<string, string> { { "btnUpdate", "修改" } });
                // Both dropdowns are posted as 2, so each SYS_INFO row is checked against the same
                // value.
                client.Post(new Dictionary<string, string> { { "ddlCategory", "2" }, { "ddlExpiryUnit", "2" }, { "btnSave", "保存" } });
                Assert.Contains("保存成功！", client.Html);
                Assert.Equal("2", Value(11));
                Assert.Equal("2", Value(12));
            }
            db.ExecuteNonquery("UPDATE SYS_INFO SET SYS_VALUE = N'" + unit + "' WHERE SYS_ID = 11; UPDATE SYS_INFO SET SYS_VALUE = N'" + type + "' WHERE SYS_ID = 12");
        }
    }
}
