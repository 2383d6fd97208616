using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>062's SetFieldCaption (opened from 068's FieldSet): a field's caption in each language, refused when another field of the form has it.</summary>
    [Collection("site")]
    public class SetFieldCaptionTests
    {
        private readonly SiteFixture site;

        public SetFieldCaptionTests(SiteFixture site)
        {
            this.site = site;
        }

        private static object Caption()
        {
            return SqlHelper.GetInstance().ExecuteScalar("SELECT Lan_Value FROM MUTI_LANGUAGE WHERE Lan_Key = N'CustomerResource_CustNo' AND Lan_ID = 2052");
        }

        [Fact]
        public void CaptionIsSavedUnlessAnotherFieldHasIt()
        {
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    // Field 3 of the customer form (CustomerResource_CustNo) takes the caption of field 1.
                    client.Get("SystemSetting/SetFieldCaption.aspx?key=3");
                    Assert.Contains("value=\"客户编号\" name=\"gvDesc$ctl02$txtLangData\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "gvDesc$ctl02$txtLangData", "客户名称" }, { "btnSave", "" } });
                    Assert.Contains("栏位名称已存在！", client.Html);
                    Assert.Equal("客户编号", Caption());

                    client.Post(new Dictionary<string, string> { { "gvDesc$ctl02$txtLangData", "客户代码" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    Assert.Contains("window.returnValue = true;", client.Html);
                    Assert.Equal("客户代码", Caption());
                }
            }
            finally
            {
                // The save writes a row for each language shown; only the seeded 2052 one stays.
                SqlHelper.GetInstance().ExecuteNonquery("UPDATE MUTI_LANGUAGE SET Lan_Value = N'客户编号' WHERE Lan_Key = N'CustomerResource_CustNo' AND Lan_ID = 2052");
                SqlHelper.GetInstance().ExecuteNonquery("DELETE FROM MUTI_LANGUAGE WHERE Lan_Key = N'CustomerResource_CustNo' AND Lan_ID <> 2052");
            }
        }
    }
}
