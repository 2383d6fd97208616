/*
 * Wraps a target page in a dialog frame. It takes the target from linkPath and forwards every
 * other query-string parameter to it. A startup script calling LoadPage with the combined URL is
 * emitted only when the target is relative or starts with this site's host path. The title is
 * looked up in the multilanguage texts, falling back to the raw query value, and is public so the
 * page's data binding can read it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

partial class ModalDialogFrame : PageBase
{
    public string title;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A negative expiry makes the response expire immediately, so the browser does not reuse a
        // cached frame.
        Response.Expires = -1;
        string urlstr = Request.QueryString["linkPath"];
        title = Request.QueryString["title"];
        title = GetMutillanguage(title);
        if (title == null || title == "")
            title = Request.QueryString["title"];

        string remain = "";
        // For ?linkPath=/a.aspx&id=3&title=X the result is "/a.aspx?id=3&title=X"; title is
        // forwarded as well.
        for (int i = 0; i <= Request.QueryString.Count - 1; i++)
        {
            if (Request.QueryString.AllKeys[i] != "linkPath")
            {
                remain += Request.QueryString.AllKeys[i] + "=" + Request.QueryString[Request.QueryString.AllKeys[i]] + "&";
            }
        }
        if (remain.Length > 0)
            remain = remain.Remove(remain.Length - 1);
        string str = urlstr + "?" + remain;
        string strScript = "<script language=javascript>LoadPage('{0}')</script>";

        // Encoding keeps quotes and backslashes in the URL from breaking the quoted LoadPage
        // argument.
        strScript = string.Format(strScript, HttpUtility.JavaScriptStringEncode(str));

        // A missing linkPath counts as local, and so does an absolute URL on this site's own host
        // path.
        if (IsLocalLink(urlstr) || (urlstr ?? "").StartsWith(GetHttpHostPath(""), StringComparison.OrdinalIgnoreCase))
            Page.ClientScript.RegisterStartupScript(this.GetType(), "link", strScript);

        this.DataBind();
    }

    private static bool IsLocalLink(string url)
    {
        if (string.IsNullOrEmpty(url))
            return true;
        string path = url.Replace("\t", "").Replace("\r", "").Replace("\n", "").Replace('\\', '/');
        while (path.Length > 0 && path[0] <= ' ')
            path = path.Substring(1);
        int end = path.IndexOfAny(new char[] { '?', '#' });
        if (end >= 0)
            path = path.Substring(0, end);
        return !path.StartsWith("//") && path.IndexOf(':') < 0;
    }
}
