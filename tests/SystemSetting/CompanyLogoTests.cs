using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// The company logo (SystemSetting/Image.aspx, the built copy: COMPANY_INFO.CP_LOGO, seeded with the default logo), served as an image.
    /// </summary>
    [Collection("site")]
    public class CompanyLogoTests
    {
        private readonly SiteFixture site;

        public CompanyLogoTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void Image_ServesTheDefaultLogo()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("SystemSetting/Image.aspx");
                Assert.Equal(System.Net.HttpStatusCode.OK, client.Status);
                Assert.StartsWith("GIF89a", client.Html);
            }
        }
    }
}
