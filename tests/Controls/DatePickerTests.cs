using System;
using System.Collections.Specialized;
using System.IO;
using System.Web.UI;
using Lorrolio.CRMS.Common.Controls;
using Xunit;

namespace Lorrolio.CRMS.Tests.Controls
{
    public class DatePickerTests
    {
        /// <summary>Under Mono, System.Web takes over the configuration of the domain it starts in:
        /// the control runs in a domain of its own so the other tests keep theirs.</summary>
        public class Round : MarshalByRefObject
        {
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

        [Fact]
        public void PostedDateIsReadBackAsText()
        {
            AppDomain domain = AppDomain.CreateDomain("DatePicker", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Round round = (Round)domain.CreateInstanceAndUnwrap(typeof(Round).Assembly.FullName, typeof(Round).FullName);
                string[] result = round.Trip("2026-01-31", "2026-12-13");
                // the box is read-only in the browser, where the picker fills it
                Assert.Matches("(?i)readonly=\"readonly\"", result[0]);
                Assert.Contains("value=\"2026-01-31\"", result[0]);
                Assert.Equal("2026-12-13", result[1]);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
