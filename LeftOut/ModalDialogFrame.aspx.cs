/*
 * Opens another page inside this dialog frame. Page_Load takes the linkPath query value, appends
 * every other query parameter to it, and registers a startup call to the client LoadPage function
 * with that URL escaped for a script string. The call is emitted only when IsLocalPath accepts the
 * path or the path begins with the host path, so any other target leaves the frame empty. The
 * title is looked up through GetMutillanguage and falls back to the raw query value.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
/// 所有ModalDialog页面的打开都通过此页面
/// </summary>
public partial class ModalDialogFrame : PageBase
{
    public string title;

    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 marks the response as already expired, so the browser requests the frame
        // again instead of reusing a cached copy.
        Response.Expires = -1;
        string tmpLinkPath = Request.QueryString["linkPath"];
        title = Request.QueryString["title"];



        title = this.GetMutillanguage(title);
        if (title == null || title == "")
        {
            title = Request.QueryString["title"];
        }

        string ZalueStr = "";
        // Every parameter except linkPath is passed on. For example, ?linkPath=a.aspx&title=T&id=5
        // gives "title=T&id=5&"; the trailing ampersand is then cut, so loadStr becomes
        // "a.aspx?title=T&id=5".
        for (int i = 0; i < Request.QueryString.Count; i++)
        {
            if (Request.QueryString.AllKeys[i] != "linkPath")
            {
                ZalueStr += Request.QueryString.AllKeys[i] + "=" + Request.QueryString[Request.QueryString.AllKeys[i]] + "&";
            }
        }
        if (ZalueStr.Length > 0)
        {
            ZalueStr = ZalueStr.Remove(ZalueStr.Length - 1);
        }

        string loadStr = tmpLinkPath + "?" + ZalueStr;
        string scri = "<script language=javascript>LoadPage('{0}')</script>";
        scri = string.Format(scri, EncodeScriptString(loadStr));
        if (IsLocalPath(tmpLinkPath) || (tmpLinkPath ?? "").StartsWith(GetHttpHostPath(""), StringComparison.OrdinalIgnoreCase))
            Page.ClientScript.RegisterStartupScript(GetType(), "link", scri);

 
        // DataBind runs after title has its final value, so data-binding expressions on the page
        // see the localized or fallback title.
        this.DataBind();
    }

    /// <summary>
    /// Rejects null, empty, any control character, and paths starting with "//", "\" or "/\". A
    /// colon counts only when a '/', '\', '?' or '#' comes before it. For example, "javascript:x"
    /// has no separator before its colon and returns false, while "Page.aspx?t=1:2" has '?' at
    /// index 9 before the colon at 13 and returns true.
    /// </summary>
    private static bool IsLocalPath(string path)
    {
        if (string.IsNullOrEmpty(path))
            return false;
        foreach (char c in path)
        {
            if (c < 0x20)
                return false;
        }
        string p = path.Trim();
        if (p.Length == 0 || p.StartsWith("//") || p.StartsWith("\\") || p.StartsWith("/\\"))
            return false;
        int colon = p.IndexOf(':');
        if (colon < 0)
            return true;
        int sep = p.IndexOfAny(new char[] { '/', '\\', '?', '#' });
        return sep >= 0 && sep < colon;
    }

    private static string EncodeScriptString(string value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                sb.AppendFormat("\\u{0:x4}", (int)c);
            else
                sb.Append(c);
        }
        return sb.ToString();
    }
}
