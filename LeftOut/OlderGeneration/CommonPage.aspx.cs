/*
 * Hosts a user control chosen per request: OnInit reads the Val query value as a control path,
 * loads it and adds it to ContentHolder, and Page_Load sets the browser title from the PageTitle
 * query value through a startup script. ParseUrl rewrites Val into a URL using a static builder
 * that every request to this class shares.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Lorrolio.CRMS.Common;

/// <summary>
/// 菜单中加载的Page中的Default.aspx
/// 只有该页面的Page_Load不经过权限检查
/// </summary>
public partial class CommonPage : PageBase
{
    private static StringBuilder _UrlString;
    public Control ctr;
    public static StringBuilder UrlString
    {
        get
        {
            // Created lazily on first access; being static, the same builder is returned to all
            // requests.
            if (_UrlString == null)
            {
                _UrlString = new StringBuilder();
            }
            return CommonPage._UrlString;
        }
    }
    private string _UserControlID = string.Empty;
    public string UserControlID
    {
        get
        {
            return this._UserControlID;
        }

        set
        {
            this._UserControlID = value;
        }
    }
    /// <summary>
    /// .Page_Load 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["PageTitle"] != null)
        {
            if (!ClientScript.IsStartupScriptRegistered("RKey"))
            {
                // Backslashes are doubled first so the escapes added after them are not doubled
                // again; then quotes and '<' are escaped so the title stays inside the JavaScript
                // string, e.g. O'Neil becomes O\'Neil.
                string pageTitle = Request.QueryString["PageTitle"].ToString().Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3c");
                ClientScript.RegisterStartupScript(typeof(string), "RKey", string.Format("<script> document.title='{0}'</script>", pageTitle));
            }
        }
    }
    protected override void OnInit(EventArgs e)
    {
        if (Request.QueryString["Val"] != null)
        {
            this.UserControlID = Request.QueryString["Val"];
            // Loaded during init on every request, postbacks included, so the control is rebuilt
            // before view state and postback data are applied to it.
            ctr = this.Page.LoadControl(UserControlID);
            if (ctr != null)
            {
                this.ContentHolder.Controls.Add(ctr);
            }
        }
        base.OnInit(e);
    }
    /// <summary>
    /// 转换URL
    /// </summary>
    /// <returns></returns>
    private string ParseUrl()
    {
        UrlString.Remove(0, UrlString.Length);
        string requestPath = Request.QueryString["Val"].ToLower().Trim();
        UrlString.Append(requestPath);
        
        if (!requestPath.StartsWith("~/"))
        {

            // Only paths not starting with ~/ are rewritten, and every ~ becomes the host path, so
            // ~sales/list.ascx turns into the host path followed by sales/list.ascx.
            UrlString.Replace("~", PageBase.GetHttpHostPath(""));
        }
        return UrlString.ToString();
    }
}
