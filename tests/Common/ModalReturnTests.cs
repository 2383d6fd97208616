using Xunit;

namespace Lorrolio.CRMS.Tests.Common
{
    /// <summary>
    /// The page functions a picker button's onclick (PageBase.ShowModalDialogClientReturn…) calls with the dialog's
    /// return value: a page using one includes js/ModalReturn.js, which defines all three.
    /// </summary>
    [Collection("site")]
    public class ModalReturnTests
    {
        private readonly SiteFixture site;

        public ModalReturnTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void APickerPageIncludesTheScriptDefiningItsReturnFunctions()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/LogList.aspx");
                Assert.Contains("return GetReturnVal(&#39;hfEmpNo|txtOperEmp&#39;,returnValue);", client.Html);
                Assert.Contains("<script type=\"text/javascript\" src=\"../js/ModalReturn.js\">", client.Html);
                string script = client.Get("js/ModalReturn.js");
                Assert.Contains("function GetReturnVal(ids, returnValue)", script);
                Assert.Contains("function GetReturnVal_NeedTips(ids, tipsId, returnValue)", script);
                Assert.Contains("function GetReturnValForOrderProduct(ids, returnValue)", script);
            }
        }
    }
}
