/*
 * Hosts a user control whose path arrives in the "Val" query value and optionally sets the browser
 * title from "PageTitle". The control is loaded and placed in ContentHolder during OnInit, before
 * Page_Load runs. ParseUrl rebuilds "Val" into a URL inside the static UrlString builder.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
public partial class CommonPage : PageBase
{
    private string _UserControlID  = string.Empty;
    private static StringBuilder _UrlString;
    public System.Web.UI.Control ctr ;
    public static StringBuilder UrlString
    {
        get
        {
            if (_UrlString == null)
            {
                _UrlString = new StringBuilder();
            }
            return _UrlString;
        }
    }
    public string UserControlID
    {
        get { return _UserControlID; }

        set { _UserControlID = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["PageTitle"] != null)
        {
            if (!ClientScript.IsStartupScriptRegistered("RKey"))
            {
                // JavaScriptStringEncode escapes quotes and backslashes, so the title stays inside
                // the quoted script literal; the "RKey" check keeps the script from being
                // registered twice.
                ClientScript.RegisterStartupScript(typeof(System.String), "RKey", string.Format("<script> document.title='{0}'</script>", HttpUtility.JavaScriptStringEncode(Request.QueryString["PageTitle"].ToString())));
            }
        }
    }

    /// <summary>
    /// A dynamically added control has to be re-added on every request, and early enough for its
    /// view state and postback events to be processed, so this happens here and not in Page_Load.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        if (Request.QueryString["Val"] != null)
        {
            UserControlID = Request.QueryString["Val"];
            ctr = Page.LoadControl(UserControlID);
            if (ctr != null)
            {
                ContentHolder.Controls.Add(ctr);
            }
        }
        base.OnInit(e);
    }
    /// <summary>
    /// Clears the shared builder and appends the lowered, trimmed "Val". When that value does not
    /// start with "~/", every "~" is replaced by the host path, so "~abc" becomes the host path
    /// followed by "abc".
    /// </summary>
    private  string ParseUrl()
    {
        UrlString.Remove(0, UrlString.Length);
        string urlValStr = Request.QueryString["Val"].ToLower().Trim();
        UrlString.Append(urlValStr);
        if (!urlValStr.StartsWith("~/"))
        {
            UrlString.Replace("~", GetHttpHostPath(string.Empty));
        }
        return UrlString.ToString();
    }
}
