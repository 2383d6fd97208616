/*
 * Loads ShowContent.aspx with and without ShowPnl. With the path of a user control, the control's
 * markup, with the ctl02 naming prefix, must appear inside the pnlSwitch div. Without ShowPnl the
 * div must be empty.
 */
using Xunit;

namespace Lorrolio.CRMS.Tests.Studio
{
    /// <summary>The content viewer (Studio/ShowContent.aspx): shows the user control named by ShowPnl.</summary>
    [Collection("site")]
    public class ShowContentTests
    {
        private readonly SiteFixture site;

        public ShowContentTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void ShowContent_LoadsTheNamedControlIntoItsPanel_OrNothingWithoutIt()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("Studio/ShowContent.aspx?ShowPnl=~/Usercontrols/test.ascx");
                Assert.Matches("<div id=\"pnlSwitch\">\\s*<table id=\"ctl02_tbl\">", client.Html);
                Assert.Contains("<select name=\"ctl02$ddlDept1\"", client.Html);

                // Without ShowPnl the panel stays empty.
                client.Get("Studio/ShowContent.aspx");
                Assert.Matches("<div id=\"pnlSwitch\">\\s*</div>", client.Html);
            }
        }
    }
}
