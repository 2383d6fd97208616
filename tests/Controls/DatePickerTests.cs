using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common.Controls;
using Xunit;

namespace Lorrolio.CRMS.Tests.Controls
{
    public class DatePickerTests
    {
        public class DatePage : Page
        {
            public DatePicker Picker;

            protected override void FrameworkInitialize()
            {
                base.FrameworkInitialize();
                HtmlForm form = new HtmlForm();
                form.ID = "form1";
                Picker = new DatePicker();
                Picker.ID = "txtSignDate";
                form.Controls.Add(Picker);
                Controls.Add(form);
            }
        }

        private class FormRequest : SimpleWorkerRequest
        {
            private readonly byte[] body;

            public FormRequest(string page, byte[] body, TextWriter output)
                : base(page, null, output)
            {
                this.body = body;
            }

            public override string GetHttpVerbName() { return body == null ? "GET" : "POST"; }

            public override string GetKnownRequestHeader(int index)
            {
                if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded";
                if (body != null && index == HeaderContentLength) return body.Length.ToString();
                if (index == HeaderUserAgent) return "Mozilla/5.0";
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody() { return body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return body != null; }
        }

        /// <summary>Runs the page in an ASP.NET application domain rooted at the test output folder.</summary>
        public class Host : MarshalByRefObject
        {
            public string Run(string form, string text)
            {
                DatePage page = new DatePage();
                if (text != null)
                {
                    page.Load += delegate { page.Picker.Text = text; };
                }
                StringWriter output = new StringWriter();
                HttpContext context = new HttpContext(new FormRequest("DatePage.aspx", form == null ? null : Encoding.UTF8.GetBytes(form), output));
                HttpContext.Current = context;
                ((IHttpHandler)page).ProcessRequest(context);
                context.Response.Flush();
                HttpContext.Current = null;
                return page.Picker.Text + "\n" + output;
            }
        }

        private static string Field(string html, string name)
        {
            string input = Regex.Match(html, "<input[^>]*name=\"" + name + "\"[^>]*>").Value;
            return HttpUtility.HtmlDecode(Regex.Match(input, "value=\"([^\"]*)\"").Groups[1].Value);
        }

        [Fact]
        public void PostedDateIsReadBackAsText()
        {
            // the application's bin holds the test output's assemblies
            string root = Path.Combine(Path.GetTempPath(), "datepicker-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                File.Copy(dll, Path.Combine(root, "bin", Path.GetFileName(dll)));
            }
            try
            {
                Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);

                string html = host.Run(null, "2026-01-31");
                Assert.Matches("(?i)readonly=\"readonly\"", html);
                Assert.Equal("2026-01-31", Field(html, "txtSignDate"));

                // the picker fills the read-only box in the browser; the page posts the chosen date
                string posted = host.Run("__VIEWSTATE=" + HttpUtility.UrlEncode(Field(html, "__VIEWSTATE"))
                    + "&__EVENTVALIDATION=" + HttpUtility.UrlEncode(Field(html, "__EVENTVALIDATION"))
                    + "&txtSignDate=2026-12-13", null);
                Assert.StartsWith("2026-12-13\n", posted);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
