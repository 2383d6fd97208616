/*
 * Hosts a user control chosen by the request and can retitle the browser tab. During OnInit the
 * Val query value is passed to LoadControl, and the result, if it is a Control, is added to
 * ContentHolder. This happens before base.OnInit so the control joins the page lifecycle early
 * enough for view state and events. On Load, a PageTitle query value is escaped character by
 * character and emitted as a startup script that sets document.title. The script is registered
 * under the single key RKey, so it is written at most once per page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

/// <summary>
/// 公共页面类
/// </summary>
public partial class CommonPage :PageBase
{
    #region 成员变量
    /// <summary>
    /// Backing field for UserControlID; it stays empty unless OnInit finds a Val value.
    /// </summary>
    private string _UserControlID = string.Empty;
    private static StringBuilder _UrlString;
    /// <summary>
    /// Holds the loaded control, or null when Val is absent or the loaded object is not a Control.
    /// </summary>
    public System.Web.UI.Control ctr;

    #endregion

    #region 属性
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
    #endregion

    #region 事件
    protected void Page_Load(object sender, EventArgs e)
    {
        //修改标签头
        if (Request.QueryString["PageTitle"] != null && !ClientScript.IsStartupScriptRegistered("RKey"))
        {
            ClientScript.RegisterStartupScript(typeof(string), "RKey", string.Format("<script> document.title='{0}'</script>", EncodeScriptString(this.Request.QueryString["PageTitle"].ToString())));
        }
    }

    protected override void OnInit(EventArgs e)
    {
        if (Request.QueryString["Val"] != null)
        {
            UserControlID = Request.QueryString["Val"];

            ctr = Page.LoadControl(UserControlID) as System.Web.UI.Control;
            if (ctr != null)
            {
                ContentHolder.Controls.Add(ctr);
            }

        }
        base.OnInit(e);
    }

    private static string EncodeScriptString(string value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        StringBuilder sb = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            // U+2028 and U+2029 count as line terminators in older JavaScript string literals, so
            // they are escaped along with the characters that could break the quoted string or the
            // script block.
            if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                sb.AppendFormat("\\u{0:x4}", (int)c);
            else
                sb.Append(c);
        }
        return sb.ToString();
    }

    private string ParseUrl()
    {
        UrlString.Remove(0, UrlString.Length);
        string actionUrl = Request.QueryString["Val"].ToLower().Trim();
        UrlString.Append(actionUrl);
        if (!actionUrl.StartsWith("~/"))
            UrlString.Replace("~", PageBase.GetHttpHostPath(""));
        return UrlString.ToString();
    }
    #endregion
}
