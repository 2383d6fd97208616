/*
 * Hosts the user control named by the Val query value inside ContentHolder, after storing the
 * studio query value in Session and PanelNo in SessionState so later requests can read them. Both
 * values are trimmed, and an absent key leaves any earlier stored value in place. ParseUrl builds
 * a URL from Val with a static builder that all requests share.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

/// <summary>
/// LeftPanelPage 左边面板
/// </summary>
public partial class LeftPanelPage : PageBase
{
    private static StringBuilder _UrlString;

    /// <summary>
    /// UrlString 地址
    /// </summary>
    public static StringBuilder UrlString
    {
        get
        {
            if (_UrlString == null)
            {
                _UrlString = new StringBuilder();
            }
            return LeftPanelPage._UrlString;
        }
    }

    private string _UserControlID = string.Empty;

    /// <summary>
    /// UserControlID 
    /// </summary>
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
    /// Page_Load 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// OnInit  M
    /// </summary>
    /// <param name="e"></param>
    protected override void OnInit(EventArgs e)
    {
        // Base init runs first here, then the query values are stored and the control is loaded,
        // still within init so it is rebuilt on every request.
        base.OnInit(e);

        //避免session为空
        if (Request.QueryString["studio"] != null)
        {
            Session["studio"] = Request.QueryString["studio"].Trim();
        }
        //用于区分每个页面对应的panel
        if (Request.QueryString["PanelNo"] != null)
        {
            this.SessionState["PanelNo"] = Request.QueryString["PanelNo"].Trim();
        }
        if (Request.QueryString["Val"] != null)
        {
            this.UserControlID = Request.QueryString["Val"];
            Control ctr = this.Page.LoadControl(UserControlID);
            if (ctr != null)
            {
                this.ContentHolder.Controls.Add(ctr);
            }
        }
    }

    /// <summary>
    /// 转换URL
    /// </summary>
    /// <returns></returns>
    private string ParseUrl()
    {
        // The shared builder is emptied before each use; Val is lowercased and trimmed, and a
        // missing Val makes ToLower throw a NullReferenceException.
        UrlString.Remove(0, UrlString.Length);
        string requestPath = Request.QueryString["Val"].ToLower().Trim();
        UrlString.Append(requestPath);
        // A path starting with ~/ is returned unchanged; otherwise every ~ is replaced by the host
        // path.
        if (!requestPath.StartsWith("~/"))
        {
            UrlString.Replace("~", PageBase.GetHttpHostPath(""));
        }
        return UrlString.ToString();
    }
}
