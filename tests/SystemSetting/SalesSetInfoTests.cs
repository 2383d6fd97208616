/*
 * Edits two rows of the sales-parameter grid through the page, then checks three things after
 * saving. The rows are saved, they are shown again with two decimals, and they are stamped with
 * the admin's employee key as last maintainer. The finally block zeroes every SALES_SET row and
 * clears both maintenance columns, whatever they held before.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>SalesSetInfo: the values of the sales parameters (SALES_SET), edited in the list and saved.</summary>
    [Collection("site")]
    public class SalesSetInfoTests
    {
        private readonly SiteFixture site;

        public SalesSetInfoTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ValuesAreSavedAndShownAgain()
        {
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    client.Get("SystemSetting/SalesSetInfo.aspx");
                    Assert.Contains("销售参数 2", client.Html);
                    client.Post(new Dictionary<string, string> { { "btnUpdate", "" } });
                    // ctl02 and ctl03 are the grid's first two data rows in WebForms control
                    // naming. The values 12.5 and 3 come back formatted as 12.50 and 3.00.
                    client.Post(new Dictionary<string, string> { { "gvSalesSet$ctl02$txtTypeValue", "12.5" }, { "gvSalesSet$ctl03$txtTypeValue", "3" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);

                    client.Get("SystemSetting/SalesSetInfo.aspx");
                    Assert.Contains("value=\"12.50\"", client.Html);
                    Assert.Contains("value=\"3.00\"", client.Html);
                    // Only row SSET_ID 2 is checked for the maintainer stamp; it must equal
                    // admin's USER_EMP_KEY, compared as strings.
                    Assert.Equal(SqlHelper.GetInstance().ExecuteScalar("SELECT USER_EMP_KEY FROM USERS WHERE USER_ID = N'admin'").ToString(), SqlHelper.GetInstance().ExecuteScalar("SELECT SSET_LST_MAINT_BY FROM SALES_SET WHERE SSET_ID = 2").ToString());
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("UPDATE SALES_SET SET SSET_TYPE_VALUE = 0, SSET_LST_MAINT_BY = NULL, SSET_LST_MAINT_DT = NULL");
            }
        }
    }
}
