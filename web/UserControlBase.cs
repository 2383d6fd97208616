/*
 * Base for the site's user controls. It gives them shared helpers that read the signed-in user,
 * company name and selected customer from session state, map upload folders, and localize text. It
 * also registers alert or function-call startup scripts on the page. Text headed for JavaScript
 * string literals gets its quotes backslash-escaped before it is wrapped in script tags.
 */
using Lorrolio.CRMS.Entities.SystemSetting;
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using Lorrolio.CRMS.Common;
public class UserControlBase : UserControl
{
    /// <summary>
    /// 用户信息
    /// </summary>
    protected EMPLOYEE UserInfo
    {
        get
        {
            // When the session has no user, a fresh empty EMPLOYEE is returned, so callers never
            // get null here. Changes to that fresh object are not kept unless it is assigned back
            // through the setter.
            if (Session["UserInfo"] == null)
            {
                return new Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE();
            }
            else
            {
                return (Lorrolio.CRMS.Entities.SystemSetting.EMPLOYEE)Session["UserInfo"];
            }
        }
        set
        {
            Session["UserInfo"] = value;
        }
    }

    protected string AccessFrom
    {
        get
        {
            return Method.AccessFromCookie;
        }
    }
    

    /// <summary>
    /// 附件目录
    /// </summary>
    protected string PublicUploadPath
    {
        get
        {
            return "~/UploadFiles";
        }
    }
    protected string PublicUploadMapPath
    {
        get 
        {
            // Needs a live HttpContext, so this only works during a request; "~/UploadFiles" maps
            // to that folder's physical path under the application root.
            return System.Web.HttpContext.Current.Server.MapPath(this.PublicUploadPath);
        }
    }
    /// <summary>
    /// 取LOGO路径
    /// </summary>
    protected string UploadPath
    {
        get
        {
            return "~/UploadFiles";
        }
    }
    protected string UploadMapPath
    {
        get
        {
            return System.Web.HttpContext.Current.Server.MapPath(this.UploadPath);
        }
    }
    /// <summary>
    /// 公司名称
    /// </summary>
    protected string CompanyName
    {
        get
        {
            // Returns an empty string rather than null when no company name is stored.
            if (Session["CompanyName"] == null)
                return string.Empty;
            else
                return Session["CompanyName"].ToString();
        }
    }

    public void DisplayClientMessage(string message)
    {
        // The message is placed inside single quotes, so callers must escape quotes first, as
        // DisplayClientMessageByLanKey does.
        string strMessage = string.Format("<script>alert('{0}');</script>", message);
        // Uses the fixed type and key pair (string, "error"), and ASP.NET registers a startup
        // script only once per pair, so only the first message in a request is shown.
        Page.ClientScript.RegisterStartupScript(typeof(string), "error", strMessage);

    }


    public static string ShowTitle(object orignTitle,int showLetter)
    {
        string title= string.Empty;
        // Blank or whitespace-only input returns an empty string. Longer text is trimmed and then
        // cut; for example, "  Hello World " with showLetter 5 gives "Hello...".
        if (orignTitle.ToString().Trim() != "") 
        {
            title = orignTitle.ToString().Trim();
            if (orignTitle.ToString().Trim().Length > showLetter)
            {
                title = orignTitle.ToString().Trim().Substring(0, showLetter) + "...";
            }
        }
        return title;
    }


    public Hashtable SessionState
    {
        // The as-cast gives null when "objects" is missing or holds something other than a
        // Hashtable.
        get { return Session["objects"] as Hashtable; }
    }


    public void ExecuteClientFunction(string functionName, System.Web.UI.Page page)
    {
        string strMessage = string.Format("<script>{0}</script>", functionName);
        // Shares one registration key, "sub", so a second call in the same request on the same
        // page adds nothing.
        page.ClientScript.RegisterStartupScript(typeof(string), "sub", strMessage);
    }

    /// <summary>
    /// 取多语言
    /// </summary>
    /// <param name="lan_Key"></param>
    /// <returns></returns>
    protected string GetMutillanguage(string key)
    {
        string result = "";
        // A null or empty key returns an empty string without calling the language helper.
        if (!string.IsNullOrEmpty(key))
        {
            result = Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage(key);
        }
        return result;
    }

    /// <summary>
    /// 取多语言，JS返回
    /// </summary>
    /// <param name="lan_Key"></param>
    /// <returns></returns>
    protected string GetMutillanguageForScript(string key)
    {
        string result = "";
        if (!string.IsNullOrEmpty(key))
        {
            result = Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguage(key);
            // Escapes single and double quotes so the text can sit inside either kind of
            // JavaScript string literal.
            result = result.Replace("'", "\\'");
            result = result.Replace("\"", "\\\"");
        }
        return result;
    }

    public static string HtmlEcodeToText(string text)
    {
        // The ampersand must be encoded first; otherwise the ampersands in the entities added
        // below would be encoded again, for example turning "<" into "&amp;lt;".
        text = text.Replace("&", "&amp;");
        text = text.Replace(" ", "&nbsp;");
        text = text.Replace("<", "&lt;");
        text = text.Replace(">", "&gt;");
        return text;
    }

    /// <summary>
    /// 取多语言，后面加冒号 ：,例如：联系人：
    /// </summary>
    /// <param name="lan_Key"></param>
    /// <returns></returns>
    protected string GetMutillanguageWithColonForScript(string key)
    {
        string result = "";
        if (!string.IsNullOrEmpty(key))
        {
            result = Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguageWithColon(key);
            result = result.Replace("'", "\\'");
            result = result.Replace("\"", "\\\"");
        }
        return result;
    }

    /// <summary>
    /// 取多语言，后面加冒号 ：,例如：联系人：
    /// </summary>
    /// <param name="lan_Key"></param>
    /// <returns></returns>
    protected string GetMutillanguageWithColon(string key)
    {
        string result = "";
        if (!string.IsNullOrEmpty(key))
        {
            result = Lorrolio.CRMS.Common.MutiLanguageHelper.GetMutillanguageWithColon(key);
        }
        return result;
    }


    /// <summary>
    /// 获取当前用户编号
    /// </summary>
    protected string User_ID
    {
        get
        {
            // An empty string, not null, means no user ID is stored in session.
            if (Session["USER_ID"] == null)
                return string.Empty;
            else
                return Session["USER_ID"].ToString();
        }
    }

    /// <summary>
    /// 权限验证 (旧的功能码 Common.Function)，同 PageBase.AuthorizationReview：不可查询该功能时抛出异常
    /// </summary>
    public void AuthorizationReview(Function function)
    {
        // Only the Search operation is checked. A user without it gets an exception carrying the
        // localized no-permission text, which stops the caller's processing.
        if (!Authorization.Validate(User_ID, function, Operate.Search))
        {
            throw new Exception(GetMutillanguage("COMMON_Not_Right_Opertation"));
        }
    }

    /// <summary>
    /// 客户查询对话框选中的客户，同 PageBase.CustomerInfoByKey (客户查询把它放在 Session["CUSTOMER"])
    /// </summary>
    protected Lorrolio.CRMS.Entities.CustomerData.CustomerDO CustomerInfoByKey
    {
        // Yields null when no customer has been chosen or the session value is of another type.
        get { return Session["CUSTOMER"] as Lorrolio.CRMS.Entities.CustomerData.CustomerDO; }
        set { Session["CUSTOMER"] = value; }
    }

    /// <summary>
    /// 取得资源字串 (Common.Resources.ResourceText)，同 PageBase.GetMessageByKey
    /// </summary>
    protected string GetMessageByKey(string key)
    {
        return Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString(key);
    }

    /// <summary>
    /// 弹出资源字串 (Common.Resources.ResourceText) 的提示信息
    /// </summary>
    public void DisplayClientMessageByKey(string key)
    {
        DisplayClientMessage(GetMessageByKey(key));
    }

    /// <summary>
    /// 点击按钮弹出提示信息
    /// </summary>
    /// <param name="lan_Key">多语言key</param>
    public void DisplayClientMessageByLanKey(string lan_Key)
    {
        string clientMessage = GetMutillanguage(lan_Key);
        // Escaping happens here because DisplayClientMessage wraps the text in alert('...')
        // unchanged.
        clientMessage = clientMessage.Replace("'", "\\'");
        clientMessage = clientMessage.Replace("\"", "\\\"");
        DisplayClientMessage(clientMessage);
    }


    /// <summary>
    /// 多语言转换
    /// </summary>
    /// <param name="dt">要绑定的表</param>
    /// <param name="columns">列名称集合</param>
    protected void GetMutillanguageDataTable(DataTable dt, params string[] columns)
    {
        // Works on the given table in place through the shared helper, converting only the named
        // columns.
        MutiLanguageHelper.GetMutillanguageDataTable(dt, columns);
    }


    /// <summary>
    /// 多语言转换
    /// </summary>
    /// <param name="ds">要绑定的dataset</param>
    /// <param name="columns">列名称集合</param>
    protected void GetMutillanguageDataTable(DataSet ds, params string[] columns)
    {
        MutiLanguageHelper.GetMutillanguageDataTable(ds, columns);
    }
}
