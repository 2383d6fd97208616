using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Lorrolio.CRMS.Tests.CustomerServiceCenter
{
    /// <summary>
    /// 029's outbound screen: the customer-service menu opens it with Type, which chooses the one
    /// tab (complaint or consultation) that is enabled and shown.
    /// </summary>
    [Collection("site")]
    public class OutboundTests
    {
        private readonly SiteFixture site;

        public OutboundTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TypeOneOpensTheConsultationTabAndOtherTypesTheComplaintTab()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerServiceCenter/Outbound/Outbound.aspx?Type=1");
                Assert.Contains("<a class=\"level1\" disabled=\"true\">投诉管理</a>", client.Html);
                // The enabled tab posts back and its view stays shown.
                client.Post(new Dictionary<string, string> { { "__EVENTTARGET", "Menu1" }, { "__EVENTARGUMENT", "1" } });
                Assert.Contains("<a class=\"level1 selected\" href=\"javascript:__doPostBack(&#39;Menu1&#39;,&#39;1&#39;)\">客户咨询</a>", client.Html);
                Assert.Equal("客户咨询", ShownView(client.Html));

                client.Get("CustomerServiceCenter/Outbound/Outbound.aspx?Type=0");
                Assert.Contains("<a class=\"level1\" disabled=\"true\">客户咨询</a>", client.Html);
                Assert.Equal("投诉管理", ShownView(client.Html));
            }
        }

        /// <summary>The text of the view the MultiView shows (it follows the menu).</summary>
        private static string ShownView(string html)
        {
            return Regex.Match(html, "Menu1_SkipLink\"></a>\\s*([^<\\s]+)").Groups[1].Value;
        }

        [Fact]
        public void WithoutTypeThePageFails()
        {
            using (WebFormsClient client = WebFormsClient.LoggedIn(site.BaseUrl))
            {
                client.Get("CustomerServiceCenter/Outbound/Outbound.aspx");
                Assert.Equal(HttpStatusCode.InternalServerError, client.Status);
            }
        }
    }
}
