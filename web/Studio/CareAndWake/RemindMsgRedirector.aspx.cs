/*
 * Reads a target from the URL query value and keeps it in RedirectorPage only when IsLocalUrl
 * accepts it as a relative path on this site; anything else leaves it empty. The RMDNO value is
 * then passed to SetReadedFlag.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.Entities;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.Studio;
using System.Text;

public partial class Studio_CareAndWake_RemindMsgRedirector : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["URL"] != null)
        {
            string url = Request.QueryString["URL"].ToString();
            if (IsLocalUrl(url))
            {
                this.RedirectorPage = url;
            }
            SetReadedFlag(Convert.ToString(Request.QueryString["RMDNO"]));
        }
    }

    private static bool IsLocalUrl(string url)
    {
        // Rejects empty input, a leading whitespace or control character, and protocol-relative or
        // backslash forms such as //host.
        if (string.IsNullOrEmpty(url) || char.IsWhiteSpace(url[0]) || char.IsControl(url[0]))
        {
            return false;
        }
        if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
        {
            return false;
        }
        int colon = url.IndexOf(':');
        int delimiter = url.IndexOfAny(new char[] { '/', '?', '#' });
        if (colon >= 0 && (delimiter < 0 || colon < delimiter))
        {
            return false;
        }
        Uri uri;
        return Uri.TryCreate(url, UriKind.Relative, out uri);
    }

    protected void SetReadedFlag(string rmdNO)
    {
        SysRemind remindBLL = new SysRemind();

        StringBuilder rmdNumber=new StringBuilder (rmdNO );

    }
    protected string RedirectorPage
    {
        get { return this.URL; }
        set { this.URL = value; }
    }

    private string URL = string.Empty;
}
