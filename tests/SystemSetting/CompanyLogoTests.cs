using Xunit;

namespace Lorrolio.CRMS.Tests.SystemSetting
{
    /// <summary>
    /// 027: the company logo (SystemSetting/Image.aspx), served as an image; the default logo while none is kept.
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
