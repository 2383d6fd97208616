/*
 * Tests the field caption page against the MUTI_LANGUAGE rows it writes. The first test tries to
 * give field 3 of the customer form a caption another field already uses. It expects the duplicate
 * message and an unchanged row, then saves a new caption. The second test finds trResField1 of
 * form 10010 in FIELD_SET, names it through the page, sets it shown in the database and checks the
 * customer form renders the new caption. Both tests restore the captions, and the second also
 * restores the shown flag, in finally blocks.
 */
using System;
using System.Collections.Generic;
using Lorrolio.CRMS.Common;
using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>SetFieldCaption (opened from FieldSet): a field's caption in each language, refused when another field of the form has it;
    /// a reserved field of the customer form, hidden until named, named and shown there.</summary>
    [Collection("site")]
    public class SetFieldCaptionTests
    {
        private readonly SiteFixture site;

        public SetFieldCaptionTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Reads the stored 2052 caption of CustomerResource_CustNo, the value the first gvDesc row
        /// shows and edits.
        /// </summary>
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
                    // gvDesc$ctl02 is the first data row, holding the caption currently stored.
                    Assert.Contains("value=\"客户编号\" name=\"gvDesc$ctl02$txtLangData\"", client.Html);
                    client.Post(new Dictionary<string, string> { { "gvDesc$ctl02$txtLangData", "客户名称" }, { "btnSave", "" } });
                    // The duplicate is refused without writing, so the stored caption stays
                    // unchanged.
                    Assert.Contains("栏位名称已存在！", client.Html);
                    Assert.Equal("客户编号", Caption());

                    client.Post(new Dictionary<string, string> { { "gvDesc$ctl02$txtLangData", "客户代码" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    // The saved response also sets window.returnValue to true for the dialog's
                    // caller.
                    Assert.Contains("window.returnValue = true;", client.Html);
                    Assert.Equal("客户代码", Caption());
                }
            }
            finally
            {
                SqlHelper.GetInstance().ExecuteNonquery("UPDATE MUTI_LANGUAGE SET Lan_Value = N'客户编号' WHERE Lan_Key = N'CustomerResource_CustNo' AND Lan_ID = 2052");
            }
        }

        [Fact]
        public void AReservedFieldIsNamedThenShownOnTheCustomerForm()
        {
            SqlHelper db = SqlHelper.GetInstance();
            // Looks up the reserved field's id rather than fixing it; that id feeds the FieldSet
            // link check, the caption page and the shown flag.
            string id = Convert.ToString(db.ExecuteScalar("SELECT FS_ID FROM FIELD_SET WHERE FS_PROG_ID = 10010 AND FS_FIELD = N'trResField1'"));
            try
            {
                using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
                {
                    Assert.Contains("SetFieldCaption.aspx&amp;key=" + id + "&#39;", client.Get("SystemSetting/FieldSet.aspx"));
                    // Before it is named and shown, the reserved row is rendered with
                    // display:none.
                    Assert.Contains("id=\"trResField1\" style=\"display:none;\"", client.Get("CustomerResource/NewCustInfo.aspx"));
                    client.Get("SystemSetting/SetFieldCaption.aspx?key=" + id);
                    client.Post(new Dictionary<string, string> { { "gvDesc$ctl02$txtLangData", "合同号" }, { "btnSave", "" } });
                    Assert.Contains("保存成功！", client.Html);
                    // The shown flag is set straight in FIELD_SET, so the customer-form check
                    // rests only on the caption saved through the page.
                    db.ExecuteNonquery("UPDATE FIELD_SET SET FS_SHOWN = 1 WHERE FS_ID = " + id);
                    Assert.Matches("id=\"trResField1\">\\s*<td><span[^>]*>合同号</span>", client.Get("CustomerResource/NewCustInfo.aspx"));
                }
            }
            finally
            {
                // Puts the field back to hidden and its caption back to 预留字段1, whatever they held
                // before the test.
                db.ExecuteNonquery("UPDATE FIELD_SET SET FS_SHOWN = 0 WHERE FS_ID = " + id);
                db.ExecuteNonquery("UPDATE MUTI_LANGUAGE SET Lan_Value = N'预留字段1' WHERE Lan_Key = N'CustomerResource_ResField1' AND Lan_ID = 2052");
            }
        }
    }
}
