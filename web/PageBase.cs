/*
 * Serves as the base class for the web pages. It gives them the logged-in user from session state,
 * customer permission checks, multilanguage text lookup, and helpers that emit client script for
 * alerts, confirms, modal dialogs, window closing and refreshes. The constructor registers the
 * client TimeOut function and hooks Load and Error. OnPreRender then emits the CRM settings and
 * the script that styles read-only inputs, for every page. Several members share Session keys such
 * as UserInfo, USER_ID, CompanyName, CurrentCust, CUSTOMER, SearchSelectedValue and Exception. The
 * static helpers reach the request through HttpContext.Current and CurrentPage, so they must run
 * inside a Page request.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Caching;
using System.Configuration;
using System.Web.Configuration;

using System.IO;
using System.Web;
using System.Reflection;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using SysInfo = Lorrolio.CRMS.Entities.SystemSetting.SysInfo;
using Operate = Lorrolio.CRMS.Entities.ConstantEnum.Operate;

using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource;
using Lorrolio.CRMS.BLL.CRMSetting;

using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;


public class PageBase : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one value is shared by every request and every user in the application domain
    /// rather than held per session.
    /// </summary>
    public static int CurrenLanguageID;

    /// <summary>
    /// 列表的第一页 (分页从 1 起)
    /// </summary>
    public const int FirstPageIndex = 1;

    /// <summary>
    /// Queries SysInfoBL for record 10 on every read, with no caching. Whenever the record is
    /// absent or its Sys_Value converts to 0 through Method.FixToInt, the DefaultPageSize app
    /// setting is used instead. That key must exist then, because a missing key makes the ToString
    /// call throw.
    /// </summary>
    public static int DefaultPageSize
    {
        get
        {
            int val = 0;
            SysInfo syinfo = new SysInfoBL().Select(10);
            if (syinfo != null)
            {
                val = Method.FixToInt(syinfo.Sys_Value);
            }

            if (val.Equals(0))
            {
                val = Method.FixToInt(ConfigurationManager.AppSettings["DefaultPageSize"].ToString());
            }

            return val;
        }

    }

    /// <summary>
    /// 获取当前登陆的用户信息
    /// </summary>
    /// <returns></returns>
    protected EMPLOYEE UserInfo
    {
        // A missing session entry registers the TimeOut client script again and returns null.
        // Callers that go on to read USER_ID or EMP_EMP_NO therefore need a logged-in session. The
        // cast expects the stored "UserInfo" object to be an EMPLOYEE.
        get
        {
            if (Session["UserInfo"] == null)
            {
                TimeOut();
                return null;
            }
            return (EMPLOYEE)Session["UserInfo"];
        }
        set
        {
            Session["UserInfo"] = value;
        }
    }

    /// <summary>
    /// 获取默认语言
    /// </summary>
    /// <returns></returns>
    public static int DefaultLanID
    {
        get
        {
            return LanguageSetBA.GetDefaultLan();
        }
    }

    public static bool CheckLanValid(int lan)
    {
        return LanguageSetBA.CheckLanValid(lan);
    }
    /// <summary>
    /// 获取当前用户编号
    /// </summary>
    /// <returns></returns>
    protected string User_ID
    {
        // Reads the separate USER_ID session key, not UserInfo, and gives an empty string when it
        // is absent; CheckLogged tests the same key.
        get
        {
            if (Session["USER_ID"] == null)
                return string.Empty;
            else
                return Session["USER_ID"].ToString();
        }
    }
    /// <summary>
    /// 访问来源
    /// </summary>
    protected string AccessFrom
    {
        get
        {
            return Method.AccessFromCookie;
        }
        // URL-encodes the value so characters such as ';' or ',' can't split the cookie header; a
        // null value stays null. If the request already carried the cookie, the response copy is
        // overwritten, otherwise a new cookie is added. Either way it expires one year from now.
        set
        {
            if (value != null)
            {
                value = HttpUtility.UrlEncode(value);
            }
            if (Request.Cookies["ACCESS_FROM"] != null)
            {
                Response.Cookies["ACCESS_FROM"].Value = value;
                Response.Cookies["ACCESS_FROM"].Expires = DateTime.Now.AddYears(1);
            }
            else
            {
                HttpCookie objCookie = new HttpCookie("ACCESS_FROM", value);
                objCookie.Expires = DateTime.Now.AddYears(1);
                HttpContext.Current.Response.Cookies.Add(objCookie);
            }
        }
    }
    /// <summary>
    /// 相对公共路径
    /// </summary>
    protected string PublicUploadPath
    {
        get
        {
            return "~/UploadFiles";
        }
    }
    /// <summary>
    /// 公共路径--网站的绝对路径
    /// </summary>
    protected string PublicUploadMapPath
    {
        get
        {
            // Resolved through Server.MapPath against the site root, so it needs a live request;
            // unlike GetMapPath, no folder is created here.
            return HttpContext.Current.Server.MapPath(PublicUploadPath);
        }

    }
    /// <summary>
    /// 相对路径
    /// </summary>
    protected string UploadPath
    {
        get
        {
            return "~/UploadFiles";
        }
    }
    /// <summary>
    /// 公共路径--网站的绝对路径
    /// </summary>
    protected string UploadMapPath
    {
        get
        {
            return HttpContext.Current.Server.MapPath(UploadPath);
        }
    }

    /// <summary>
    /// 公司名称 (同 UserControlBase.CompanyName)
    /// </summary>
    protected string CompanyName
    {
        get
        {
            if (Session["CompanyName"] == null)
                return string.Empty;
            else
                return Session["CompanyName"].ToString();
        }
    }

    /// <summary>
    /// Both values are read once, when the class is first used; each key must be present in
    /// appSettings or the ToString call throws inside the type initializer.
    /// </summary>
    public static readonly string LoginRemark = System.Web.Configuration.WebConfigurationManager.AppSettings["LoginRemark"].ToString();
    public static readonly string KeyEnable = System.Web.Configuration.WebConfigurationManager.AppSettings["KeyEnable"].ToString();
    /// <summary>
    /// 获取客户管理的权限 自己-->负责人-->未领用客户
    /// </summary>
    /// <returns></returns>
    public string AuthorizationForCust()
    {
        // Builds a code string from three CustomAuthEnum integers, appended in the order iOwner,
        // iPrincipal, iNoReceive. Every Validate call reads UserInfo.USER_ID, so a session user is
        // required.
        string strReturn = "";
        // iOwner starts at Re and becomes Or only with the View right on Customer_CustList; the
        // other two codes start at None and stay there unless a right below raises them.
        int iOwner = (int)CustomAuthEnum.Re;
        int iPrincipal = (int)CustomAuthEnum.None;
        int iNoReceive = (int)CustomAuthEnum.None;

        if (Authorization.Validate(UserInfo.USER_ID, UserControl.Customer_CustList, Operate.View))
        {
            iOwner = (int)CustomAuthEnum.Or;
        }
        // The Edit right on CustomerPrincipal_AddressList raises iPrincipal to Own. The Or test
        // runs first, so a user who already has iOwner Or and Edit on Customer_CustList gets Or
        // even when CustomerPrincipal__CustGrant would also give Re.
        if (Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerPrincipal_AddressList, Operate.Edit))
        {
            iPrincipal = (int)CustomAuthEnum.Own;
            if (iOwner == (int)CustomAuthEnum.Or && Authorization.Validate(UserInfo.USER_ID, UserControl.Customer_CustList, Operate.Edit))
            {
                iPrincipal = (int)CustomAuthEnum.Or;
            }
            else if (Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerPrincipal__CustGrant, Operate.Edit))
            {
                iPrincipal = (int)CustomAuthEnum.Re;
            }

        }

        // Same ladder as iPrincipal, but built from the Delete right on the same functions.
        if (Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerPrincipal_AddressList, Operate.Delete))
        {
            iNoReceive = (int)CustomAuthEnum.Own;
            if (iOwner == (int)CustomAuthEnum.Or && Authorization.Validate(UserInfo.USER_ID, UserControl.Customer_CustList, Operate.Delete))
            {
                iNoReceive = (int)CustomAuthEnum.Or;
            }
            else if (Authorization.Validate(UserInfo.USER_ID, UserControl.CustomerPrincipal__CustGrant, Operate.Delete))
            {
                iNoReceive = (int)CustomAuthEnum.Re;
            }
        }
        // Each code is appended as its decimal text with no separator, so the string length
        // depends on the enum values; with single-digit values the result has exactly three
        // characters.
        strReturn += iOwner.ToString();
        strReturn += iPrincipal.ToString();
        strReturn += iNoReceive.ToString();
        return strReturn;
    }

    public bool CheckCustAuth(string strAuth, int rel)
    {
        // An auth of Or grants access whatever rel is. None on either side denies. Otherwise
        // numeric order decides, and access needs auth >= rel; for example, auth 2 with rel 3
        // gives false if neither is Or or None.
        int auth = Method.FixToInt(strAuth);
        if (auth == (int)CustomAuthEnum.Or) return true;
        if (auth == (int)CustomAuthEnum.None || rel == (int)CustomAuthEnum.None) return false;
        if (auth < rel) return false;
        return true;
    }
    /// <summary>
    /// 获取当前页面。
    /// </summary>
    public static Page CurrentPage
    {
        get
        {
            // Null when the current handler is not a Page; the static helpers below use it without
            // a null check.
            return HttpContext.Current.Handler as Page;
        }
    }

    #region 构造函数和测试
    /// <summary>
    /// TimeOut is registered for every page so that child dialogs can call it. Load and Error are
    /// hooked here, so derived pages get them without calling any base handler.
    /// </summary>
    public PageBase()
    {
        this.TimeOut();
        this.Load += new EventHandler(PageBase_Load);
        this.Error += new EventHandler(PageBase_Error);
    }

    /// <summary>
    /// Logs the last server error with a source of the form "source:Namespace.Type:Method()", taken
    /// from the frame that LogHelper.GetFrameIdx selects. It keeps the exception in
    /// Session["Exception"] and rethrows it, so ASP.NET's own error handling still runs. If
    /// building the source or logging throws, that exception is stored and thrown instead of the
    /// original.
    /// </summary>
    private void PageBase_Error(object sender, EventArgs e)
    {
        Exception objErr = Server.GetLastError();

        try
        {
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(objErr, true);


            MethodBase mthd = st.GetFrame(LogHelper.GetFrameIdx(st)).GetMethod();
            string source = "source:" + mthd.DeclaringType.FullName + ":" + mthd.Name + "()";

            LogHelper.WriteExceptionLog(objErr, source);
            Session["Exception"] = objErr;
        }
        catch (Exception ex)
        {
            Session["Exception"] = ex;
            throw ex;
        }
        throw objErr;
    }

    private void PageBase_Load(object sender, EventArgs e)
    {

        VirtualPathUtility.ToAbsolute("~/Javascripts/jquery-1.4.2.min.js");
        VirtualPathUtility.ToAbsolute("~/Javascripts/jquery.messager.js");
        // -1 marks the response as already expired, so the browser fetches the page again instead
        // of showing a cached copy.
        Response.Expires = -1;
    }

    /// <summary> 
    /// 取得語言字串
    /// </summary>
    /// <param name="key">語言KEY</param>
    /// <returns>該語言KEY在目前語系的語言字串</returns>
    protected string GetMutillanguage(string key)
    {
        // A null or empty key returns an empty string without calling MutiLanguageHelper; the same
        // guard applies in the lcid, script and colon variants.
        string res = "";
        if (!string.IsNullOrEmpty(key))
        {
            res = MutiLanguageHelper.GetMutillanguage(key);
        }
        return res;
    }

    /// <summary>
    /// 取得资源字串 (Common.Resources.ResourceText)
    /// </summary>
    protected string GetMessageByKey(string key)
    {
        return Lorrolio.CRMS.Common.Resources.ResourceManager.Resource.GetString(key);
    }

    protected string GetMutillanguage(string key, int lcid)
    {
        string res = "";
        if (!string.IsNullOrEmpty(key))
        {
            res = MutiLanguageHelper.GetMutillanguage(key, lcid);
        }
        return res;
    }

    /// <summary>
    /// Escapes both quote kinds and drops CR/LF, so the text can sit inside a single- or
    /// double-quoted JavaScript literal, which cannot span lines.
    /// </summary>
    protected string GetMutillanguageForScript(string key)
    {
        string res = "";
        if (!string.IsNullOrEmpty(key))
        {
            res = MutiLanguageHelper.GetMutillanguage(key);
            res = res.Replace("'", "\\'");
            res = res.Replace("\"", "\\\"");
            res = res.Replace("\n", "");
            res = res.Replace("\r", "");
        }
        return res;
    }

    /// <summary> 
    /// 取得語言字串
    /// </summary>
    /// <param name="key">語言KEY</param>
    /// <returns>該語言KEY在目前語系的語言字串</returns>
    protected string GetMutillanguageWithColon(string key)
    {
        string res = "";
        if (!string.IsNullOrEmpty(key))
        {
            res = MutiLanguageHelper.GetMutillanguageWithColon(key);
        }
        return res;
    }

    /// <summary>
    /// 調用客戶端對話窗函數，顯示以語言為參數的錯誤信息
    /// </summary>
    /// <param name="message"></param>
    public void DisplayClientMessageByLanKey(string lan_Key)
    {
        // Passes the raw translated text; DisplayClientMessage does the script escaping itself.
        string messgae = GetMutillanguage(lan_Key);
        DisplayClientMessage(messgae);
    }

    /// <summary>
    /// 調用客戶端對話窗函數，顯示以消息KEY為參數的信息
    /// </summary>
    public void DisplayClientMessageByKey(string key)
    {
        DisplayClientMessage(GetMessageByKey(key));
    }

    /// <summary>
    /// 調用客戶端對話窗函數顯示錯誤信息
    /// </summary>
    /// <param name="message"></param>
    public void DisplayClientMessage(string message)
    {
        // Already escaped quotes are first turned back into plain ones so they aren't escaped
        // twice: "It\'s" becomes "It's", then "It\'s" again. CR and LF are removed because the
        // alert literal must stay on one line. A null message throws here.
        message = message.Replace("\\'", "'");
        message = message.Replace("'", "\\'");
        message = message.Replace("\n", "");
        message = message.Replace("\r", "");
        string errorMessage = string.Format("<script>alert('{0}');</script>", message);
        // Registered under typeof(string) with the fixed key "error". ClientScriptManager ignores
        // later registrations with the same type and key, so only the first message of a request
        // is shown.
        ClientScript.RegisterStartupScript(typeof(string), "error", errorMessage);

    }
    /// <summary>
    /// 立即執行客戶端函數
    /// </summary>
    /// <param name="functionName"></param>
    public void ExecuteClientFunction(string functionName)
    {
        // functionName is inserted as raw script, not just a name. The fixed key "sub" means only
        // the first call per request takes effect, and RefreshCustInfo and RefreshParent share
        // that key.
        string script = string.Format("<script>{0}</script>", functionName);
        ClientScript.RegisterStartupScript(typeof(string), "sub", script);
    }

    /// <summary>
    /// 立即執行客戶端函數，binding on postback
    /// </summary>
    /// <param name="functionName"></param>
    public void ExecuteClientFunction(string functionName,string mykey)
    {
        // Same as above, but the caller's key allows several distinct scripts in one response.
        string script = string.Format("<script>{0}</script>", functionName);
        ClientScript.RegisterStartupScript(typeof(string), mykey, script);
    }

    /// <summary>
    /// 動態添加客戶端確認對話窗
    /// </summary>
    /// <param name="message"></param>
    /// <param name="ctrl"></param>
    public void DisplayClientConfirm(string message, WebControl ctrl)
    {
        // Uses the same escaping as DisplayClientMessage. Returning the confirm result from
        // onclick cancels the click, and any postback, when the user picks Cancel. Any earlier
        // onclick attribute is replaced.
        message = message.Replace("\\'", "'");
        message = message.Replace("'", "\\'");
        message = message.Replace("\n", "");
        message = message.Replace("\r", "");
        ctrl.Attributes["onclick"] = string.Format("return confirm('{0}');", message);

    }
    #endregion
    protected override void OnPreRender(EventArgs e)
    {
        // The base runs first so derived pre-render work is done before the script is built. The
        // settings are read on every render, and their ToString text is written into the script
        // unquoted.
        base.OnPreRender(e);

        StringBuilder scriptBuilder = new StringBuilder();

        scriptBuilder.Append("<script>");
        CRMSettings settings = new CRMSettingsManager().GetAllSettings();
        scriptBuilder.AppendFormat(" var CRMSettings={0}; ", settings.AdvancedSearchExpandOrNot);
        scriptBuilder.AppendFormat(" var DeicmalNumForCurrency={0}; ", settings.DeicmalNumForCurrency);

        // Walks every element through document.all. Read-only text inputs and textareas are
        // greyed, except date pickers (class datePicker or Wdate), which keep their text colour
        // and get grey only when disabled. Disabled single-selects get the same grey background.
        scriptBuilder.Append("    var obj=document.all;\n");
        scriptBuilder.Append("    var isSelect = false;\n");
        scriptBuilder.Append("    for (var i=0;i<obj.length;i++)\n");
        scriptBuilder.Append("    {\n");
        scriptBuilder.Append("        if (obj[i].type=='text'||obj[i].type=='textarea')\n");
        scriptBuilder.Append("        {\n");
        scriptBuilder.Append("            if (obj[i].readOnly==true)\n");
        scriptBuilder.Append("            {\n");
        scriptBuilder.Append("               if(obj[i].className=='datePicker'||obj[i].className=='Wdate')\n");
        scriptBuilder.Append("                {\n");
        scriptBuilder.Append("                     obj[i].style.color='';if(obj[i].disabled==true)obj[i].style.backgroundColor='#e5e5e5';\n");
        scriptBuilder.Append("                }\n");
        scriptBuilder.Append("                else \n");
        scriptBuilder.Append("                {\n");
        scriptBuilder.Append("                   obj[i].style.color='Gray';\n");
        scriptBuilder.Append("                   obj[i].style.backgroundColor ='#e5e5e5';\n");
        scriptBuilder.Append("                }\n");
        // Only the first enabled, read-only, non-date-picker text input is selected, blurred and
        // cleared through document.selection; isSelect stops the loop from repeating this on later
        // inputs.
        scriptBuilder.Append("                if(!isSelect&&obj[i].disabled==false&&obj[i].type=='text'&&!(obj[i].className=='datePicker'||obj[i].className=='Wdate'))\n");
        scriptBuilder.Append("                {\n");
        scriptBuilder.Append("                     obj[i].select();\n");
        scriptBuilder.Append("                     obj[i].blur();document.selection.empty();\n");
        scriptBuilder.Append("                     isSelect = true;\n");
        scriptBuilder.Append("                }\n");
        scriptBuilder.Append("            }\n");
        scriptBuilder.Append("        }\n");
        scriptBuilder.Append("        else if(obj[i].type=='select-one'&&obj[i].disabled==true)\n");
        scriptBuilder.Append("             {obj[i].style.backgroundColor='#e5e5e5';\n}\n");
        scriptBuilder.Append("    }\n");
        scriptBuilder.Append("</script>");
        // Registered on CurrentPage with its own type and the key "disableText", so it is emitted
        // once per request.
        PageBase.CurrentPage.ClientScript.RegisterStartupScript(PageBase.CurrentPage.GetType(), "disableText", scriptBuilder.ToString());
    }

    /// <summary>
    /// 動態添加客戶端確認對話窗
    /// </summary>
    /// <param name="msgKey"></param>
    /// <param name="ctrl"></param>
    public void DisplayClientConfirmByLanKey(string msgKey, WebControl ctrl)
    {
        // The text is escaped by GetMutillanguageForScript and then unescaped and escaped again by
        // DisplayClientConfirm, which gives the same result: "Don't" becomes "Don\'t", then
        // "Don't", then "Don\'t".
        string message = GetMutillanguageForScript(msgKey);
        DisplayClientConfirm(message, ctrl);
    }

    public void DisplayClientConfirmByKey(string key, WebControl ctrl)
    {
        DisplayClientConfirm(GetMessageByKey(key), ctrl);
    }

    /// <summary>
    /// 获取文件的绝对路径
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string GetAbsPath(string path)
    {
        // Joins the physical path of the application root and path as plain strings, with no
        // separator added, so path has to bring its own leading separator.
        return HttpContext.Current.Server.MapPath(HttpContext.Current.Request.ApplicationPath) + path;
    }
    /// <summary>
    /// 获取文件的绝对路径
    /// </summary>
    /// <param name="PathFileName"></param>
    /// <returns></returns>
    public static string GetHttpHostPath(string PathFileName)
    {
        // Always builds an http URL from the Host header, the application's virtual path and
        // PathFileName, in that order.
        return "http://" + HttpContext.Current.Request.ServerVariables["HTTP_HOST"] + HttpContext.Current.Request.ApplicationPath + PathFileName;
    }
    /// <summary>
    /// 显示模态对话窗口
    /// </summary>
    /// <param name="col"> 控件 </param>
    /// <param name="title"> 窗口标题 </param>
    /// <param name="linkPath"> 链接路径 </param>
    /// <param name="width"> 宽度 </param>
    /// <param name="height"> 高度 </param>
    /// <param name="beforePostback"> 回传前是否执行 ((默认为false:不回传))点击回传按钮时如果点击确定则返回true，否则返回false </param>
    public static void ShowModalDialog(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {

        // linkPath is carried as the linkPath query value of ModalDialogFrame.aspx, whose URL
        // already has a '?'. Every '?' becomes '&', so "Cust/Edit.aspx?id=5" becomes
        // "Cust/Edit.aspx&id=5".
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            // Example: a request of 630x390 from a browser other than IE6 opens at 624x344.
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        string script = "window.showModalDialog('" + path + "')";
        script = string.Format(script, title, linkPath, width.ToString(), height.ToString());

        // With beforePostback the dialog opens on click and its result is ignored, so the
        // control's own action still follows. Otherwise a startup script with key "click" opens it
        // as soon as the page loads.
        if (beforePostback)
        {
            col.Attributes.Add("onclick", script);
        }
        else
        {
            CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "click", "<script language=javascript>" + script + "</script>");
        }
    }

    /// <summary>
    /// Same steps as the WebControl overload, applied to the HtmlControl's attributes.
    /// </summary>
    public static void ShowModalDialog(HtmlControl col, string title, string linkPath, int width, int height, bool beforePostBack)
    {
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        string script = "window.showModalDialog('" + path + "')";
        script = string.Format(script, title, linkPath, width.ToString(), height.ToString());

        if (beforePostBack)
        {
            col.Attributes.Add("onclick", script);
        }
        else
        {
            CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "click", "<script language=javascript>" + script + "</script>");
        }
    }
    /// <summary>
    /// 显示模态对话窗口：点击控件时打开 (不带 beforePostback 的调用)
    /// </summary>
    public static void ShowModalDialog(WebControl col, string title, string linkPath, int width, int height)
    {
        // Always passes true, so the dialog opens when the control is clicked.
        ShowModalDialog(col, title, linkPath, width, height, true);
    }

    /// <summary>
    /// 显示模态对话窗口：不给大小的调用，按 630x390 (报价单的机会窗口在 ViewQuotationInfo 给出的大小)
    /// </summary>
    public static void ShowModalDialog2(WebControl col, string title, string linkPath)
    {
        // Example: 630x390 is requested; outside IE6 the dialog opens at 624x344.
        ShowModalDialog2(col, title, linkPath, 630, 390, true);
    }

    /// <summary>
    /// 显示模态对话窗口：点击控件时打开，确定后回传 (不带 beforePostback 的调用)
    /// </summary>
    public static void ShowModalDialog2(WebControl col, string title, string linkPath, int width, int height)
    {
        ShowModalDialog2(col, title, linkPath, width, height, true);
    }

    /// <summary>
    /// 显示模态对话窗口
    /// </summary>
    /// <param name="col"> 控件 </param>
    /// <param name="title"> 窗口标题 </param>
    /// <param name="linkPath"> 链接路径 </param>
    /// <param name="width"> 宽度 </param>
    /// <param name="height"> 高度 </param>
    /// <param name="beforePostback"> 回传前是否执行 ((默认为false:不回传))点击回传按钮时如果点击确定则返回true，否则返回false </param>
    public static void ShowModalDialog2(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        // The visible text of LinkButton, Label and HyperLink controls is HTML-encoded with
        // HtmlEcodeToText on every call; other WebControls are left as they are.
        if (col is LinkButton)
        {
            (col as LinkButton).Text = HtmlEcodeToText((col as LinkButton).Text);
        }
        else if (col is Label)
        {
            (col as Label).Text = HtmlEcodeToText((col as Label).Text);
        }
        else if (col is HyperLink)
        {
            (col as HyperLink).Text = HtmlEcodeToText((col as HyperLink).Text);
        }

        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        string script;
        // The onclick handler returns true only when the dialog returns 1. Any other result,
        // including closing without a return value, cancels the click and its postback.
        if (beforePostback)
        {
            script = "return window.showModalDialog('" + path + "') == 1 ? true : false";
            script = string.Format(script, title, linkPath, width.ToString(), height.ToString());
            col.Attributes.Add("onclick", script);
        }
        else
        {
            // Without beforePostback the dialog opens at page load through the "click" startup
            // key, and its result is not used.
            script = "window.showModalDialog('" + path + "')";
            script = string.Format(script, title, linkPath, width.ToString(), height.ToString());
            CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "click", "<script language=javascript>" + script + "</script>");
        }
    }

    /// <summary>
    /// Same as the WebControl overload, but no control text is encoded.
    /// </summary>
    public static void ShowModalDialog2(HtmlControl col, string title, string linkPath, int width, int height, bool beforePostBack)
    {

        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }
        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        string script;

        if (beforePostBack)
        {
            script = "return window.showModalDialog('" + path + "') == 1 ? true : false";
            script = string.Format(script, title, linkPath, width.ToString(), height.ToString());
            col.Attributes.Add("onclick", script);
        }
        else
        {
            script = "window.showModalDialog('" + path + "')";
            script = string.Format(script, title, linkPath, width.ToString(), height.ToString());
            CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "click", "<script language=javascript>" + script + "</script>");
        }
    }
    /// <summary>
    /// 显示模态对话窗口：点击控件时打开，确定后回传 (不带 beforePostback 的调用)
    /// </summary>
    public static void ShowModalDialog3(WebControl col, string title, string linkPath, int width, int height)
    {
        // Always passes true, so the dialog opens on click and the postback goes on only for a
        // result of 1.
        ShowModalDialog3(col, title, linkPath, width, height, true);
    }

    /// <summary>
    /// 显示模态对话窗口
    /// </summary>
    /// <param name="col"> 控件 </param>
    /// <param name="title"> 窗口标题 </param>
    /// <param name="linkPath"> 链接路径 </param>
    /// <param name="width"> 宽度 </param>
    /// <param name="height"> 高度 </param>
    /// <param name="beforePostback"> 回传前是否执行 ((默认为false:不回传))点击回传按钮时如果点击确定则返回true，否则返回false </param>
    public static void ShowModalDialog3(WebControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        // Encodes LinkButton, Label and HyperLink text the same way as ShowModalDialog2.
        if (col is LinkButton)
        {
            (col as LinkButton).Text = HtmlEcodeToText((col as LinkButton).Text);
        }
        else if (col is Label)
        {
            (col as Label).Text = HtmlEcodeToText((col as Label).Text);
        }
        else if (col is HyperLink)
        {
            (col as HyperLink).Text = HtmlEcodeToText((col as HyperLink).Text);
        }

        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        // In both branches the handler returns whether the dialog result equals 1.
        string script = "return window.showModalDialog('" + path + "')== 1 ? true : false";
        script = string.Format(script, title, linkPath, width.ToString(), height.ToString());

        if (beforePostback)
        {
            col.Attributes.Add("onclick", script);
        }
        else
        {
            
            // The handler is attached here too, and a startup script clicks the control at page
            // load. The dialog therefore opens at once, and the control's action, such as a
            // postback, runs only when it returns 1.
            col.Attributes.Add("onclick", script);
            CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "click", "<script language=javascript>document.getElementById('" + col.ClientID + "').click();</script>");
        }
    }

    /// <summary>
    /// Unlike the WebControl overload, the handler returns the raw dialog value; only a false
    /// result cancels the click's default action.
    /// </summary>
    public static void ShowModalDialog3(HtmlControl col, string title, string linkPath, int width, int height, bool beforePostback)
    {
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        string script = "return window.showModalDialog('" + path + "')";
        script = string.Format(script, title, linkPath, width.ToString(), height.ToString());

        if (beforePostback)
        {
            col.Attributes.Add("onclick", script);
        }
        else
        {
            col.Attributes.Add("onclick", script);
            // Same immediate-open trick as above: attach the handler, then click the element by
            // its ClientID at load.
            CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "click", "<script language=javascript>document.getElementById('" + col.ClientID + "').click();</script>");
        }
    }
    /// <summary>
    /// 关闭弹出窗体
    /// </summary>
    public static void CloseDialog()
    {
        // Closes the outermost window of the frame hierarchy, which for a page framed by
        // ModalDialogFrame.aspx is the dialog itself.
        string script = "top.window.close();";
        CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "close", "<script language=javascript>" + script + "</script>");
    }


    public void CloseConfirm(WebControl wc, string message, string txtvalue)
    {
        // message goes into the script unescaped, and wc must be a Button, because the cast
        // otherwise yields null and setting Text throws. On OK the event result is set to true and
        // the window closes.
        wc.Attributes.Add("onclick", "javascript:if(!window.confirm('" + message + "')){event.returnValue=false} else{event.returnValue=true;window.close()}");
        (wc as Button).Text = txtvalue;
    }
    public void CloseConfirm(HtmlControl hc, string message, string txtvalue)
    {
        // hc must be an HtmlButton for the InnerText assignment to work.
        hc.Attributes.Add("onclick", "javascript:if(!window.confirm('" + message + "')){event.returnValue=false} else{event.returnValue=true;window.close()}");
        (hc as HtmlButton).InnerText = txtvalue;
    }
    /// <summary>
    /// 关闭按钮：显示"关闭" (COMMON_Button_Close)，按下即关闭窗口
    /// </summary>
    public void CloseConfirm(Control ctl)
    {
        // Uses the COMMON_Button_Close text and no confirmation.
        CloseConfirm(ctl, "COMMON_Button_Close");
    }

    /// <summary>
    /// 关闭按钮：显示 textLanKey 的文字，按下即关闭窗口
    /// </summary>
    public void CloseConfirm(Control ctl, string textLanKey)
    {
        CloseConfirm(ctl, textLanKey, string.Empty, false);
    }

    /// <summary>
    /// Handles Button, HtmlButton and ImageButton; any other control type is left unchanged. With
    /// isAlert, both confirm branches set event.returnValue to false, so no postback happens either
    /// way, and OK closes the window. Without isAlert the click closes the window directly, and
    /// messgeLanKey is not used.
    /// </summary>
    public void CloseConfirm(Control ctl, string textLanKey, string messgeLanKey, bool isAlert)
    {
        if (ctl is System.Web.UI.WebControls.Button)
        {
            (ctl as System.Web.UI.WebControls.Button).Text = GetMutillanguage(textLanKey);
            if (isAlert)
            {
                (ctl as System.Web.UI.WebControls.Button).Attributes.Add("onclick", "javascript:if(!window.confirm('" + GetMutillanguageForScript(messgeLanKey) + "')){event.returnValue=false} else{event.returnValue=false;window.close()}");
            }
            else
            {
                (ctl as System.Web.UI.WebControls.Button).Attributes.Add("onclick", "javascript:window.close();");
            }
        }
        else if (ctl is System.Web.UI.HtmlControls.HtmlButton)
        {
            (ctl as System.Web.UI.HtmlControls.HtmlButton).InnerText = GetMutillanguage(textLanKey);
            if (isAlert)
            {
                (ctl as System.Web.UI.HtmlControls.HtmlButton).Attributes.Add("onclick", "javascript:if(!window.confirm('" + GetMutillanguageForScript(messgeLanKey) + "')){event.returnValue=false} else{event.returnValue=false;window.close()}");
            }
            else
            {
                (ctl as System.Web.UI.HtmlControls.HtmlButton).Attributes.Add("onclick", "javascript:window.close();");
            }
        }
        else if (ctl is System.Web.UI.WebControls.ImageButton)
        {
            (ctl as System.Web.UI.WebControls.ImageButton).AlternateText = GetMutillanguage(textLanKey);
            if (isAlert)
            {
                (ctl as System.Web.UI.WebControls.ImageButton).Attributes.Add("onclick", "javascript:if(!window.confirm('" + GetMutillanguageForScript(messgeLanKey) + "')){event.returnValue=false} else{event.returnValue=false;window.close()}");
            }
            else
            {
                (ctl as System.Web.UI.WebControls.ImageButton).Attributes.Add("onclick", "javascript:window.close();");
            }
        }

    }

    /// <summary>
    /// 绑定客户端脚本
    /// </summary>
    /// <param name="col"> 控件 </param>
    /// <param name="eventName"> 事件名称 </param>
    /// <param name="functionName"> 执行函数 </param>
    public static void AttachClientEvent(WebControl col, string eventName, string functionName)
    {
        // Relies on document.all and attachEvent, so eventName needs the "on" prefix, such as
        // 'onclick', and functionName is written as a script expression naming the handler. The
        // fixed key "key" allows one such binding per request.
        string clientScript = "<script language=javascript>document.all('{0}').attachEvent('{1}',{2})</script>";
        clientScript = string.Format(clientScript, col.ClientID, eventName, functionName);
        CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "key", clientScript);
    }
    /// <summary>
    /// 刷新页面
    /// </summary>
    public static void RefreshParentPage()
    {
        // Calls a Refresh function that the top window has to define; nothing here checks that it
        // exists.
        string script = "top.Refresh();";
        CurrentPage.ClientScript.RegisterStartupScript(CurrentPage.GetType(), "refresh", "<script language=javascript>" + script + "</script>");
    }
    /// <summary>
    /// 判断是否自然数
    /// </summary>
    /// <param name="strNumber"> 字符串 </param>
    /// <returns></returns>
    public bool IsNaturalNumber(string strNumber)
    {
        if (strNumber == null) return false;

        // The first regex rejects any non-digit and the second needs at least one non-zero digit:
        // "007" is true, while "000", "" and "-3" are false.
        Regex regNotNumber = new Regex("[^0-9]");
        Regex regNumber = new Regex("0*[1-9][0-9]*");
        return !regNotNumber.IsMatch(strNumber) && regNumber.IsMatch(strNumber);

    }
    /// <summary>
    /// 判断是否数字
    /// </summary>
    /// <param name="strNumber"> 字符串 </param>
    /// <returns></returns>
    public bool IsNumeric(string strNumber)
    {
        if (strNumber == null) return false;

        // Only rejects non-digits, so "" counts as numeric, while "1.5" and "-2" do not.
        Regex regNotNumber = new Regex("[^0-9]");
        return !regNotNumber.IsMatch(strNumber);

    }
    /// <summary>
    /// 判断是否日期
    /// </summary>
    /// <param name="strDate"></param>
    /// <returns></returns>
    public bool IsDate(string strDate)
    {
        // DateTime.Parse uses the current culture. Null or unparsable input throws and is caught,
        // giving false.
        try
        {
            DateTime.Parse(strDate);
        }
        catch
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 过滤特殊字符 
    /// </summary>
    /// <param name="strTemp"></param>
    /// <returns></returns>
    public string FilterSql(string strTemp)
    {
        // Trims before filtering, so strTemp must not be null.
        return Method.FilterSql(strTemp.Trim());
    }
    #region 检查用户登陆情况
    protected override void OnInit(EventArgs e)
    {
        // Only the base behaviour runs here; the login check in CheckLogged is not called from
        // this method.
        base.OnInit(e);
    }
    /// <summary>
    /// 检查当前用户的身份认证情况
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void CheckLogged(object sender, EventArgs e)
    {
        string loginUrl = "~/LoginPage.aspx";
        // Example: with the application at "/crm", returnUrl is
        // "/crm/LoginPage.aspx?ReturnUrl=/crm/Default.aspx".
        string returnUrl = string.Format("{0}?ReturnUrl={1}", Page.ResolveUrl(loginUrl), Page.ResolveUrl("~/Default.aspx"));
        //js弹出对话窗
        if (Session["USER_ID"] == null && Request.Path.ToLower().IndexOf("loginpage.aspx") < 0)
        {
            StringBuilder builder = new StringBuilder("<script lanaguage='JavaScript'>");
            builder.AppendFormat("alert('{0}');", GetMutillanguage("MYADMIN_LOGINCHECK"));
            builder.AppendFormat("window.top.location.href='{0}'", returnUrl);
            builder.AppendFormat("</script>");
            Response.Write(builder.ToString());
            // Ending the response stops the rest of the page, so only the alert and the redirect
            // of the top window reach the browser.
            Response.End();
        }
    }
    /// <summary>
    /// 超时/强制退出,检测用户是不是有IE子窗口在运行，若存在则强制关闭该窗体
    /// </summary>
    private void TimeOut()
    {
        // Defines a client TimeOut function. Inside a modal dialog, where
        // top.window.dialogArguments holds the opener, it closes the dialog and calls the opener's
        // TimeOut. Otherwise it calls top.window.TimeOut. Nested dialogs therefore close one by
        // one up to the main window.
        string jscript = "function TimeOut()";
        jscript += "{";
        jscript += "var oMyObject = top.window.dialogArguments;";
        jscript += "if (oMyObject == null)";
        jscript += "{";
        jscript += "top.window.TimeOut();";
        jscript += "}";
        jscript += "else";
        jscript += "{";
        jscript += "window.close();";
        jscript += "oMyObject.TimeOut();";
        jscript += "}";
        jscript += "}";
        // Registered as a script block with this page type and key "js", so repeated calls, from
        // the constructor and from the UserInfo getter, emit it only once.
        this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "js", "<script>" + jscript + "</script>");
    }
    /// <summary>
    /// 检查权限，抛错
    /// </summary>
    /// <param name="function"></param>
    public void AuthorizationReview(UserControl function)
    {
        // Checks run in order: first the product version must include the function, then the user
        // needs the View right. Each failure throws with its own language text, and a missing user
        // throws a bare Exception.
        if (UserInfo != null)
        {
            if (!RegisterClientBll.CheckProductVerFunction(function))
            {
                System.Exception ex = new System.Exception(GetMutillanguage("COMMON_NO_Function"));
                throw ex;
            }
            else
            {
                if (!Authorization.Validate(UserInfo.USER_ID, function, Operate.View))
                {
                    System.Exception ex = new System.Exception(GetMutillanguage("COMMON_Not_Right_Opertation"));
                    throw ex;
                }
            }
        }
        else
        {
            throw new System.Exception();
        }
    }

    /// <summary>
    /// 判断客户是否具有某项权限
    /// </summary>
    /// <param name="function"></param>
    public bool AuthorizationRight(UserControl function, Operate oper)
    {
        // Returns false when there is no session user instead of throwing.
        if (UserInfo != null)
        {
            return Authorization.Validate(UserInfo.USER_ID, function, oper);
        }
        return false;
    }

    /// <summary>
    /// 用户是否可查询该功能 (旧的功能码 Common.Function)
    /// </summary>
    public bool Display(Lorrolio.CRMS.Common.Function function)
    {
        // Needs a session user and the Search right of the Common.Operate set on the
        // Common.Function code.
        return UserInfo != null && Authorization.Validate(UserInfo.USER_ID, function, Lorrolio.CRMS.Common.Operate.Search);
    }

    /// <summary>
    /// 权限验证 (旧的功能码 Common.Function)：不可查询该功能时抛出异常
    /// </summary>
    public void AuthorizationReview(Lorrolio.CRMS.Common.Function function)
    {
        if (!Display(function))
        {
            // Lack of the right, or a missing session user, both throw with
            // COMMON_Not_Right_Opertation.
            throw new System.Exception(GetMutillanguage("COMMON_Not_Right_Opertation"));
        }
    }

    /// <summary>
    /// 同上，功能以 Function 的数值给出 (系统参数、提醒、短信设置页)
    /// </summary>
    public void AuthorizationReview(int function)
    {
        // The integer is cast to Common.Function without a range check.
        AuthorizationReview((Lorrolio.CRMS.Common.Function)function);
    }

    #endregion

    #region 访问页面值和参数
    /// <summary>
    /// 得到session对象集
    /// </summary>
    /// <returns></returns>
    public Hashtable SessionState
    {
        get
        {
            // Null when "objects" is absent from the session or holds something other than a
            // Hashtable.
            return Session["objects"] as Hashtable;
        }
    }

    /// <summary>
    /// 当前打开的客户 (ServiceInfo 设定)，由其打开的对话窗口读取
    /// </summary>
    public Lorrolio.CRMS.Entities.CustomerData.CustomerDO CurrentCust
    {
        // The as-cast gives null when nothing, or something of another type, is stored.
        get { return Session["CurrentCust"] as Lorrolio.CRMS.Entities.CustomerData.CustomerDO; }
        set { Session["CurrentCust"] = value; }
    }

    /// <summary>
    /// 转换英文数据。
    /// </summary>
    /// <param name="dt"></param>
    /// <param name="columns">指定列的名字，空值为缺省列名转换</param>
    protected void GetMutillanguageDataTable(DataTable dt, params string[] columns)
    {
        // The data conversion itself is done by MutiLanguageHelper; these overloads only forward
        // their arguments.
        MutiLanguageHelper.GetMutillanguageDataTable(dt, columns);
    }

    protected void GetMutillanguageDataTable(DataSet ds, params string[] columns)
    {
        MutiLanguageHelper.GetMutillanguageDataTable(ds, columns);
    }

    /// <summary>
    /// 转换英文数据。
    /// </summary>
    /// <param name="dt"></param>
    /// <param name="columns">指定列的名字</param>
    protected void GetMutillanguageDataTableWithColon(DataSet ds, params string[] columns)
    {
        MutiLanguageHelper.GetMutillanguageDataTableWithColon(ds, columns);
    }

    protected void GetMutillanguageDataTableWithColon(DataTable dt, params string[] columns)
    {
        MutiLanguageHelper.GetMutillanguageDataTableWithColon(dt, columns);
    }

    protected void GetMutillanguageDataTableforsomefield(DataTable dt, params string[] columns)
    {
        MutiLanguageHelper.GetMutillanguageDataTableforsomefield(dt, columns);
    }

    protected void GetMutillanguageDataTablebyArrayList(DataTable dt, ArrayList columns)
    {
        MutiLanguageHelper.GetMutillanguageDataTablebyArrayList(dt, columns);
    }

    #region 调用LogHelper记录日志

    /// <summary>
    /// 把对数据库的affectCount记录到对应的日志表中。
    /// </summary>
    /// <param name="classId"></param>
    /// <param name="recordKey"></param>
    /// <param name="operateType"></param>
    /// <param name="desc"></param>
    /// <returns></returns>
    protected bool WriteBusinessLog(LogClass classId, string recordKey, string empNo, LogEditType operateType)
    {
        return LogHelper.WriteBusinessLog(classId, recordKey, empNo, operateType);
    }

    /// <summary>
    /// 把对数据库的affectCount记录到对应的日志表中。
    /// </summary>
    /// <param name="classId"></param>
    /// <param name="recordKey"></param>
    /// <param name="operateType"></param>
    /// <param name="desc"></param>
    /// <returns></returns>
    protected bool WriteBusinessLog(LogClass classId, string recordKey, LogEditType operateType)
    {
        // Takes the employee number from UserInfo, so a session user is required.
        return LogHelper.WriteBusinessLog(classId, recordKey, UserInfo.EMP_EMP_NO, operateType);
    }

    /// <summary>
    /// 把异常信息记录到系统错误日志中
    /// </summary>
    /// <param name="ex"></param>
    protected void WriteExceptionLog(Exception ex)
    {
        // Builds the same "source:Type:Method()" text as PageBase_Error, but only logs; it doesn't
        // touch the session or rethrow.
        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(ex, true);

        MethodBase mthd = st.GetFrame(LogHelper.GetFrameIdx(st)).GetMethod();
        string source = "source:" + mthd.DeclaringType.FullName + ":" + mthd.Name + "()";
        LogHelper.WriteExceptionLog(ex, source);
    }

    protected void WriteExceptionLog2(Exception ex)
    {
        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(ex, true);

        MethodBase mthd = st.GetFrame(LogHelper.GetFrameIdx(st)).GetMethod();
        string source = "source:" + mthd.DeclaringType.FullName + ":" + mthd.Name + "()";
        // Appends the employee number to the source, which needs a session user.
        source += "; empNo:" + UserInfo.EMP_EMP_NO;
        LogHelper.WriteExceptionLog(ex, source);
    }
    /// <summary>
    /// 获取客户权限
    /// </summary>
    /// <param name="strWhere"></param>
    /// <param name="strTop"></param>
    /// <param name="strSort"></param>
    /// <returns></returns>
    public DataTable GetCustListByAuth(string strWhere, string strTop, string strSort)
    {
        string strEmpNo = UserInfo.EMP_EMP_NO;
        // Users with the View right on Customer_CustList see every customer; everyone else gets
        // the filter below.
        bool IsManager = Authorization.Validate(UserInfo.USER_ID, UserControl.Customer_CustList, Operate.View);
        //如果没有权限，则只显示和自己相关的
        if (!IsManager)
        {
            // The clause starts with AND, so strWhere must already hold a condition that can be
            // extended. Quotes in the employee number are doubled so the N'' literal stays closed:
            // O'Neil becomes N'O''Neil'.
            strWhere += string.Format(" AND dbo.GetCustEmpRel(CUST_KEY,N'{0}')> 0 ", (UserInfo.EMP_EMP_NO ?? string.Empty).Replace("'", "''"));
        }
        return new CustBLL().GetCustListByAuth(strWhere, strTop, strSort);
    }
    /// <summary>
    /// 验证客户名称是否存在
    /// </summary>
    /// <param name="CustName"></param>
    /// <returns></returns>
    public string CheckCustName(string CustName)
    {
        string EmpNo = UserInfo.EMP_EMP_NO;
        bool IsManager = Authorization.Validate(UserInfo.USER_ID, UserControl.Customer_CustList, Operate.View);
        // The manager flag is worked out the same way as in GetCustListByAuth.
        return new CustBLL().CheckCust(CustName, EmpNo, IsManager);
    }
    /// <summary>
    /// 刷新主页面，并强行更新修改时间
    /// </summary>
    /// <param name="custKey"></param>
    public void RefreshCustInfo(string custKey)
    {
        new CustBLL().UpdateModifyDT(custKey, UserInfo.EMP_EMP_NO);
        // Marks the dialog's own return value as true. This uses ExecuteClientFunction's "sub"
        // key, so only the first such script of the request is emitted.
        ExecuteClientFunction("window.returnValue = true;");
    }
     
    /// <summary>
    /// 刷新母页面，并强行更新修改时间
    /// </summary>
    /// <param name="custKey"></param>
    public void RefreshCustInfo2(string custKey)
    {
        new CustBLL().UpdateModifyDT(custKey, UserInfo.EMP_EMP_NO);
        // For pages shown inside the ModalDialogFrame frame: the return value is set on the dialog
        // that frames them, through the parent's dialogArguments.
        ExecuteClientFunction("window.parent.dialogArguments.returnValue = true;");
    }
    /// <summary>
    /// 刷新母页面(不更新修改日期)
    /// </summary>
    public void RefreshParent()
    {
        ExecuteClientFunction("window.parent.dialogArguments.returnValue = true;");
    }

    public static string HtmlEcodeToText(string text)
    {
        // '&' must be replaced first. Otherwise the entities added by the later steps would be
        // encoded again, for example "&lt;" would become "&amp;lt;". Example: "a<b c" becomes
        // "a&lt;b&nbsp;c".
        text = text.Replace("&", "&amp;");
        text = text.Replace(" ", "&nbsp;");
        text = text.Replace("<", "&lt;");
        text = text.Replace(">", "&gt;");
        return text;
    }

    protected string GetMapPath(string strPath)
    {
        string result = "";
        // With a request, the virtual path is mapped and the folder is created when it is missing.
        // Without one, such as on a background thread, the path is joined to the application base
        // directory without resolving "~".
        if (System.Web.HttpContext.Current != null)
        {
            result = System.Web.HttpContext.Current.Server.MapPath(strPath);
            try
            {
                DirectoryInfo dir = new DirectoryInfo(result);
                if (!dir.Exists)
                {
                    dir.Create();
                }
            }
            catch
            {
                // A failure to create the folder is swallowed, and the mapped path is still
                // returned.
                return result;
            }
            return result;
        }
        else
        {
            return System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, strPath);
        }
    }
    #region 模态对话框对应控件返回值
    /// <summary>
    /// 显示模态对话窗口，并把返回值赋给对应的控件
    /// </summary>
    /// <param name="col">控件</param>
    /// <param name="title">窗口标题</param>
    /// <param name="linkPath">URL地址</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="controlID">接收返回值控件ID</param>
    public static void ShowModalDialogClientReturn(WebControl col, string title, string linkPath, int width, int height, string controlID)
    {
        // Same URL handling and size adjustment as ShowModalDialog, but the dialog result goes to
        // a client function instead of being compared with 1.
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        StringBuilder strScript = new StringBuilder();
        // path is joined into the format string, so its {0} to {3} placeholders are filled by this
        // AppendFormat call.
        strScript.AppendFormat("var returnValue=window.showModalDialog('" + path + "');\n", title, linkPath, width.ToString(), height.ToString());
        // The client-side GetReturnVal receives the target control ID and the dialog result, and
        // its return value decides whether the click goes on.
        strScript.AppendFormat("return GetReturnVal('{0}',returnValue);\n", controlID);
        col.Attributes.Add("onclick", strScript.ToString());
    }
    /// <summary>
    /// 显示模态对话窗口，并把返回值赋给对应的控件，并显示Tips与返回值同步
    /// </summary>
    /// <param name="col">控件</param>
    /// <param name="title">窗口标题</param>
    /// <param name="linkPath">URL地址</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="controlID">接收返回值控件ID</param>
    public static void ShowModalDialogClientReturn(WebControl col, string title, string linkPath, int width, int height, string controlID, string tipsControlID)
    {
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        StringBuilder strScript = new StringBuilder();
        strScript.AppendFormat("var returnValue=window.showModalDialog('" + path + "');\n", title, linkPath, width.ToString(), height.ToString());
        // Same flow, but GetReturnVal_NeedTips also gets the ID of the tips control to keep in
        // step with the value.
        strScript.AppendFormat("return GetReturnVal_NeedTips('{0}','{1}',returnValue);\n", controlID, tipsControlID);
        col.Attributes.Add("onclick", strScript.ToString());
    }


    public static void ShowModalDialogClientReturnForOrderProduct(WebControl col, string title, string linkPath, int width, int height, string controlID)
    {
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        StringBuilder strScript = new StringBuilder();
        strScript.AppendFormat("var returnValue=window.showModalDialog('" + path + "');\n", title, linkPath, width.ToString(), height.ToString());

        // Same flow, with the result handed to GetReturnValForOrderProduct.
        strScript.AppendFormat("return GetReturnValForOrderProduct('{0}',returnValue);\n", controlID);
        col.Attributes.Add("onclick", strScript.ToString());
    }


    /// <summary>
    /// 显示模态对话窗口，并把返回值赋给对应的控件
    /// </summary>
    /// <param name="col">控件</param>
    /// <param name="title">窗口标题</param>
    /// <param name="linkPath">URL地址</param>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <param name="controlID">接收返回值控件ID</param>
    public static void ShowModalDialogClientReturn(HtmlControl col, string title, string linkPath, int width, int height, string controlID)
    {
        // HtmlControl form of the single-target overload, with identical script.
        if (linkPath.Contains("?"))
        {
            linkPath = linkPath.Replace("?", "&");
        }

        //因为ie7里有些特性ie6没有 所以修改窗体给弹出文本框有空间显示
        if (HttpContext.Current.Request.Browser.Type.ToUpper() != "IE6")
        {
            height = height - 46;
            width = width - 6;
        }

        string path = GetHttpHostPath("/ModalDialogFrame.aspx?title={0}&linkPath={1}',window,'scroll:0;dialogWidth:{2}px;dialogHeight:{3}px;");
        StringBuilder strScript = new StringBuilder();
        strScript.AppendFormat("var returnValue=window.showModalDialog('" + path + "');\n", title, linkPath, width.ToString(), height.ToString());
        strScript.AppendFormat("return GetReturnVal('{0}',returnValue);\n", controlID);
        col.Attributes.Add("onclick", strScript.ToString());
    }
    #endregion
    #endregion
    #endregion

    #region 客户搜索设置
    /// <summary>
    /// 客户查询对话框选中的客户 (客户查询把它放在 Session["CUSTOMER"])
    /// </summary>
    public Lorrolio.CRMS.Entities.CustomerData.CustomerDO CustomerInfoByKey
    {
        // Shares the "CUSTOMER" session key with whatever stores the chosen customer; gives null
        // when nothing of this type is stored.
        get { return Session["CUSTOMER"] as Lorrolio.CRMS.Entities.CustomerData.CustomerDO; }
        set { Session["CUSTOMER"] = value; }
    }

    /// <summary>
    /// 选择的客户搜索
    /// </summary>
    public string SearchSelectedValue
    {
        get
        {
            // Null when unset; any other stored object is returned as its ToString text.
            if (Session["SearchSelectedValue"] == null) return null;
            return Session["SearchSelectedValue"].ToString();
        }
        set
        {
            Session["SearchSelectedValue"] = value;
        }
    }

    /// <summary>
    /// Page_Load 关联自定义搜索的初始化
    /// </summary>
    /// <param name="customerDataType"></param>
    /// <param name="drpAllSearch"></param>
    protected void InitializePageRelatedCustomSearch(int moduleID, DropDownList drpAllSearch)
    {
        // On first load the stored selection is cleared before binding, so a value left over from
        // another page is not preselected; postbacks keep it.
        if (!IsPostBack)
        {
            SearchSelectedValue = null;
            BindDrpSearch(moduleID, drpAllSearch);
        }
    }
    /// <summary>
    /// 获取客户自定义搜索
    /// </summary>
    /// <param name="drpAllSearch"></param>
    public void BindDrpSearch(int moduleID, DropDownList drpAllSearch)
    {
        // Passes the current user, the module and the stored selection, so the session user must
        // exist.
        CustomSearchManager.BindDrpSearch(UserInfo, moduleID, SearchSelectedValue, drpAllSearch);
    }
    #endregion

    #region 搜索条件过多提示
    /// <summary>
    /// 显示搜索条件过多提示
    /// </summary>
    public void ShowTooMuchMsg()
    {
        // Uses the older Page-level registration with key "dd", so the alert is emitted at most
        // once per request.
        string script = "<script language='javascript'>alert('" + MutiLanguageHelper.GetMutillanguage("SearchConditionIsTooMuch") + "');</script>";

        Page.RegisterStartupScript("dd", script);
    }
    /// <summary>
    /// 搜索条件长度是否过长，过长时返回false
    /// </summary>
    /// <param name="strWhere"></param>
    /// <returns></returns>
    protected bool ConditionLengthIsValid(string strWhere)
    {
        // Only lengths above 800 fail: a condition of 801 characters shows the alert and returns
        // false, while null or empty returns true.
        if (!string.IsNullOrEmpty(strWhere) && strWhere.Length > 800)
        {
            ShowTooMuchMsg();
            return false;
        }
        return true;
    }
    #endregion

  
    /// <summary>
    /// 获取用户的真实IP 调用时一定要引用 using System.Web;
    /// </summary>
    /// <returns></returns>
    public static string GetUserIpAddress()
    {
        string strIpAddress = string.Empty;
        // When a Via header is present, the X-Forwarded-For value is returned as sent, which can
        // list several comma-separated addresses; without it the connection address is used. With
        // no Via header REMOTE_ADDR is used.
        if (HttpContext.Current.Request.ServerVariables["HTTP_VIA"] != null)
        {
            if (HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"] != null)
                strIpAddress = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();
            else
                strIpAddress = HttpContext.Current.Request.UserHostAddress;
        }
        else
        {
            strIpAddress = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString();
        }
        return strIpAddress;
    }
}
