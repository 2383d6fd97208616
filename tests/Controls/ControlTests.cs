using System;
using System.Collections.Specialized;
using System.IO;
using System.Web.UI;
using Lorrolio.CRMS.Common.Controls;
using Xunit;

namespace Lorrolio.CRMS.Tests.Controls
{
    [Collection("site")]
    public class ControlTests
    {
        public ControlTests(SiteFixture site) { }

        /// <summary>Under Mono, System.Web takes over the configuration of the domain it starts in:
        /// the controls run in a domain of its own so the other tests keep theirs.</summary>
        public class Round : MarshalByRefObject
        {
            public string Label(string lankey, string text)
            {
                KYlabel label = new KYlabel { ID = "lblProdName", Lankey = lankey, Text = text };
                StringWriter html = new StringWriter();
                label.RenderControl(new HtmlTextWriter(html));
                return html.ToString();
            }

            public string[] Trip(string shown, string posted)
            {
                DatePicker picker = new DatePicker { ID = "txtSignDate", Text = shown };
                StringWriter html = new StringWriter();
                picker.RenderControl(new HtmlTextWriter(html));
                // the page hands the posted form value to the control
                ((IPostBackDataHandler)picker).LoadPostData("txtSignDate", new NameValueCollection { { "txtSignDate", posted } });
                return new[] { html.ToString(), picker.Text };
            }
        }

        private static T InOwnDomain<T>(Func<Round, T> use)
        {
            AppDomain domain = AppDomain.CreateDomain("Controls", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                return use((Round)domain.CreateInstanceAndUnwrap(typeof(Round).Assembly.FullName, typeof(Round).FullName));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void LabelShowsTheLanguageStringOfItsKeyUnlessGivenText()
        {
            Assert.Contains(">登录<", InOwnDomain(r => r.Label("LoginPage_Button_Login", "")));
            Assert.Contains(">admin<", InOwnDomain(r => r.Label("LoginPage_Button_Login", "admin")));
        }

        [Fact]
        public void PostedDateIsReadBackAsText()
        {
            string[] result = InOwnDomain(r => r.Trip("2026-01-31", "2026-12-13"));
            // the box is read-only in the browser, where the picker fills it
            Assert.Matches("(?i)readonly=\"readonly\"", result[0]);
            Assert.Contains("value=\"2026-01-31\"", result[0]);
            Assert.Equal("2026-12-13", result[1]);
        }
    }
}
