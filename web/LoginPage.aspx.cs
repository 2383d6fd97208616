/*
 * Runs the login page: it shows a localized sign-in form and signs users in with a name and
 * password or with a hardware key, then sets up their session. Page_Load has two paths on the
 * first request. A request with servicefg in the query string tries a silent login and sets a
 * cookie. Any other request fills the title, labels, logo and language picker. On every request,
 * registerScriptToClient writes the client script variables and caches the key device found from
 * keyid in session; btnKeyLogin_Click later reads that cached key to learn the user name. Both
 * login buttons validate, check the IP, log in, then fill the session and redirect.
 */
using System;
using System.Data;
using System.Configuration;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Controls;
using Lorrolio.CRMS.Entities.SystemSetting;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using Lorrolio.CRMS.Entities.Protection;
using Lorrolio.CRMS.BLL.Protection;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomSearch;
using System.Text;
using Lorrolio.CRMS.BLL;

public partial class LoginPage : PageBase
{
    /// <summary>
    /// App-relative folder for logo images; InitMutil adds either the company logo file name or the
    /// default logo name to it.
    /// </summary>
    string upLoadPath = "~/UploadFiles/Logo/";

    /// <summary>
    /// Sets up the page only on the first request. A servicefg query string starts a silent login
    /// that returns before any label, language or script setup.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Copies the title from the page markup into the version label before the next line
            // replaces it.
            lblVersion.Text = Title;
            Title = "CFS-CRM";

            // Service path: every check that fails returns at once with nothing shown, and the
            // path always returns at the end, so registerScriptToClient does not run either.
            if (Request.QueryString["servicefg"] != null)
            {
                if (Request.Url.ToString().ToLower().Contains("returnurl"))
                {
                    return;
                }
                // The password is passed to LoginUser exactly as it comes from the query string,
                // while the form handlers pass an MD5 hash of the typed text.
                string userName = Request.QueryString["userName"];
                string userPwd = Request.QueryString["userPwd"];
                string paramFrom = base.AccessFrom;

                // For the SaaS build, a from query value replaces the stored AccessFrom. The
                // registration is then checked: missing, status 3, a free registration (version 1,
                // status 1) or any expiry date set all stop the service login.
                if (ProdTyp == ProdType.SaaSVer)
                {
                    if (Request.QueryString["from"] != null)
                    {
                        paramFrom = Request.QueryString["from"].ToString();
                    }
                    base.AccessFrom = paramFrom;
                    OnlineReg info = OnlineInfo.GetOnlineRegInfo(base.AccessFrom);
                    if (info == null || info.OR_STATUS_CD == 3)
                    {
                        return;
                    }

                    if (info.OR_VER_CD == 1 && info.OR_STATUS_CD == 1)//Free
                    {
                        return;
                    }

                    if (info.OR_EXPIRY != null && info.OR_EXPIRY != DateTime.MinValue)
                    {
                        return;
                    }
                }
                else
                {
                    // Outside the SaaS build, a service login goes ahead only when servicefg reads
                    // as 0.
                    if (Method.QueryStringToInt("servicefg") != 0)
                    {
                        return;
                    }
                }

                string msg = string.Empty;
                EMPLOYEE user = new EMPLOYEE();
                EmployeeBL userBLL = new EmployeeBL();

                // An empty remote address skips the IP allow-list check.
                string clientIP = ((string)Context.Request.ServerVariables["REMOTE_ADDR"]).FixToString();
                if (!string.IsNullOrEmpty(clientIP) && !new UserIPBL().IsAllowedIP(clientIP, userName))
                {
                    return;
                }

                // On success, the employee number is stored in the ServiceCookie; a newly created
                // cookie lasts one year.
                if (userBLL.LoginUser(userName, userPwd, ref msg, ref user))
                {
                    if (Response.Cookies["ServiceCookie"] != null)
                    {
                        Response.Cookies["ServiceCookie"].Value = user.EMP_EMP_NO;
                    }
                    else
                    {
                        HttpCookie c = new HttpCookie("ServiceCookie", user.EMP_EMP_NO);
                        c.Expires = DateTime.Now.AddYears(1);
                        HttpContext.Current.Response.Cookies.Add(c);
                    }
                }
                return;
            }
            else
            {
                #region Prod Type
                // Normal first visit under the SaaS build: with neither a stored AccessFrom nor a
                // from query value, the user is sent to the redirect page.
                if (ProdTyp == ProdType.SaaSVer)
                {
                    string paramFrom = base.AccessFrom;
                    if (string.IsNullOrEmpty(paramFrom))
                    {
                        if (Request.QueryString["from"] == null)
                        {
                            Response.Redirect("PageRedirect.htm");
                            return;
                        }
                    }

                    // A from query value always replaces the stored AccessFrom, and that value is
                    // used for the registration lookup.
                    if (Request.QueryString["from"] != null)
                    {
                        paramFrom = Request.QueryString["from"].ToString();
                    }
                    base.AccessFrom = paramFrom;
                    OnlineReg info = OnlineInfo.GetOnlineRegInfo(paramFrom);

                    if (info == null || info.OR_STATUS_CD == 3)
                    {
                        Response.Redirect("PageRedirect.htm");
                        return;
                    }

                    if (info.OR_VER_CD == 1 && info.OR_STATUS_CD == 1)//Free
                    {
                        Response.Redirect("PageRedirect.htm");
                        return;
                    }

                    // One day is added, so login stays enabled through the whole expiry day. For
                    // example, an expiry stored as midnight of day D only disables the button once
                    // day D+1 has begun.
                    if (info.OR_EXPIRY != null && info.OR_EXPIRY != DateTime.MinValue)
                    {
                        DateTime d = info.OR_EXPIRY.FixToDateTime().AddDays(1);
                        if (d < DateTime.Now)
                        {
                            lblMsg.Text = base.GetMutillanguage("About_Prod_Expiried");
                            btnLogin.Enabled = false;
                        }
                    }

                    // Only a formal registration (version 2, status 2) shows the company name in
                    // the title; every other status shows the free-version label.
                    if (info.OR_VER_CD == 2 && info.OR_STATUS_CD == 2)//Formal
                    {
                        string companyName = info.OR_COMPANY_NM;
                        Title += string.Format("({0})", companyName);
                    }
                    else
                    {
                        Title += string.Format("({0})", base.GetMutillanguage("Header_Label_FreeVer"));
                    }
                }
                #endregion
                else
                {
                    #region ServiceFlag
                    // Non-SaaS builds show an unregistered label, or else the registered company
                    // name.
                    if (!RegisterClientBll.ConfigInfo.IsRegister)
                    {
                        Title += string.Format("({0})", base.GetMutillanguage("Header_Label_UnRegister"));
                    }
                    else
                    {
                        RegisterClientBll registerBLL = new RegisterClientBll();
                        string companyName = registerBLL.GetCompanyInfoModel().CP_NAME;
                        Title += string.Format("({0})", companyName);
                    }
                    #endregion
                }
            }

            //判断浏览器支持版本
            string strBrowser = System.Web.HttpContext.Current.Request.Browser.Type.ToUpper();
            // Any browser type other than IE7 or IE8 gets the browser support notice.
            if (strBrowser != "IE7" && strBrowser != "IE8")
            {
                lblBrowser.Text = GetMutillanguage("LoginPage_BrowserSupport");
            }

            // Both calls run only on the first request, so the label text and the language list
            // HTML must survive postbacks in view state or markup.
            InitMutil();
            BindLanguageList();
        }
        registerScriptToClient();
    }

    /// <summary>
    /// Fills the form's captions and validator messages from the language resources, and picks the
    /// logo shown on the login page.
    /// </summary>
    private void InitMutil()
    {
        lb1Vallidate.Text = GetMutillanguageWithColon("LoginPage_Login_ValidCode");
        btnLogin.Text = GetMutillanguage("LoginPage_Button_Login");
        lblSelectLan.Text = GetMutillanguage("LoginPage_SelectLanguage");
        this.lblCompanyInfo.Text = this.GetMutillanguage("LoginPage_CompanyNameInfo");
        HfRefresh.InnerText = GetMutillanguage("LoginPage_Refresh");
        imgTitle.Src = GetMutillanguage("LoginPage_Img_Title");
        imgTitleSort.Src = GetMutillanguage("LoginPage_Img_En_Shorting");
        reqCode.ErrorMessage = GetMutillanguage("LoginPage_Login_CodeNull");
        this.RequiredFieldValidator1.ErrorMessage = GetMutillanguage("LoginPage_ErrorMsg_UserNameNotBeNull");
        this.RequiredFieldValidator2.ErrorMessage = GetMutillanguage("LoginPage_ErrorMsg_PasswordNotBeNull");
        // Asks the client-side DrawImage function to fit the logo within 160 by 160 once the image
        // loads.
        this.hidImg.Attributes.Add("onload", "javascript:DrawImage(this,160,160);");
        RegisterClientBll registerBLL = new RegisterClientBll();
        COMPANY_INFO companyInfo = registerBLL.GetCompanyInfoModel();
        // Falls back to the default logo when there is no company record or its logo field is
        // empty.
        if (companyInfo != null && !string.IsNullOrEmpty(companyInfo.CP_LOGO_URL))
        {
            this.hidImg.ImageUrl = upLoadPath + companyInfo.CP_LOGO_URL;
        }
        else
        {
            this.hidImg.ImageUrl = upLoadPath + "defaultlogo.gif";
        }
        this.litContactInfo.Text = this.GetMutillanguage("LoginPage_KYContactInfo");
    }

    /// <summary>
    /// Builds the flag-image language picker as raw HTML and picks the language stored in
    /// hdfCurrentLangKey, which both login handlers read when the form is posted.
    /// </summary>
    private void BindLanguageList()
    {
        string strDefaultLan = string.Empty;
        LanguageSetBA LanBll = new LanguageSetBA();
        // GetAllValidLanguage returns the language rows and also fills strDefaultLan with the
        // configured default through the ref parameter.
        DataSet ds = LanBll.GetAllValidLanguage(ref strDefaultLan);
        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            // The current thread culture wins over the configured default when its LCID appears in
            // the rows. For example, LCID 1033 matches a row whose lan_ID is '1033' and selects
            // Images/language1033.gif.
            DataRow[] dr = ds.Tables[0].Select("lan_ID='" + Thread.CurrentThread.CurrentCulture.LCID.ToString() + "'");
            if (dr.Length > 0)
            {
                strDefaultLan = Thread.CurrentThread.CurrentCulture.LCID.ToString();
            }
            // If neither the culture nor the configuration gives a language, the first row is
            // used, so the hidden field is never empty while rows exist.
            if (strDefaultLan == "")
            {
                strDefaultLan = ds.Tables[0].Rows[0]["lan_ID"].ToString().Trim();
            }
            hdfCurrentLangKey.Value = strDefaultLan;
            string option = "<div style=\"width:150px;float:left;\">";
            option += "<div  id=\"oCurrentValue\" class=\"selectValue\" onclick=\"showHide(this)\"><div class=\"floatleft\"><img src=\"Images/language" + strDefaultLan.Trim() + ".gif\"/></div><div class=\"selectBut\"  onmousedown=\"this.className='selectButDown'\" onmouseup=\"this.className='selectBut'\"></div></div>";
            option += "</div>";
            option += "<div id=\"oOption\" onselectstart=\"return false\">";
            // Adds one option per row; the value attribute holds the language id that the client
            // picker copies back when a flag is chosen.
            foreach (DataRow item in ds.Tables[0].Rows)
            {
                option += "<div  onmouseover=\"selectMover();\" onmouseout=\"selectMout()\" onclick=\"selectClick()\" value=\"" + item["lan_ID"].ToString() + "\"><img src=\"Images/language" + item["lan_ID"].ToString().Trim() + ".gif\" /></div>";
            }
            option += "</div>";
            drpParent.InnerHtml = option;
        }
        else
        {
            // With no languages, the same container ids are rendered with no flag and no options,
            // and hdfCurrentLangKey is left unset.
            string option = "<div style=\"width:150px;float:left;\">";
            option += "<div  id=\"oCurrentValue\" class=\"selectValue\" onclick=\"showHide(this)\"><div class=\"floatleft\"></div><div class=\"selectBut\"  onmousedown=\"this.className='selectButDown'\" onmouseup=\"this.className='selectBut'\"></div></div>";
            option += "</div>";
            option += "<div id=\"oOption\" onselectstart=\"return false\">";
            option += "</div>";
            drpParent.InnerHtml = option;
        }
    }

    /// <summary>
    /// Password login. It stores the chosen language, checks the verification code and the IP,
    /// authenticates, then fills the session and redirects to the home page.
    /// </summary>
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        // int.Parse runs outside the try block, so a value that is not a number is not caught
        // here. A valid value sets the one-year language cookie and the session culture used on
        // later pages.
        if (hdfCurrentLangKey.Value != "")
        {
            CurrenLanguageID = int.Parse(hdfCurrentLangKey.Value);
            HttpCookie CookieLanguage = new HttpCookie("MyCultureInfo", hdfCurrentLangKey.Value);
            CookieLanguage.Expires = System.DateTime.Now.AddYears(1);
            HttpContext.Current.Response.Cookies.Add(CookieLanguage);
            System.Globalization.CultureInfo newcf = new System.Globalization.CultureInfo(CurrenLanguageID);
            Session["MySessiionCultureInfo"] = newcf;
        }

        EmployeeBL userBLL = new EmployeeBL();
        try
        {
            #region Validate Code
            // The code check runs only when the ValidateCtrl app setting is "on", in any letter
            // case.
            if (ValidateCtrl.ToLower() == "on")
            {
                string checkCode = Session["CheckCode"] == null ? null : Session["CheckCode"].ToString();
                // The stored code is removed before comparing, so each code can be used for one
                // attempt only, whether it matches or not. The typed value is upper-cased, but the
                // stored one is compared as it is.
                Session.Remove("CheckCode");
                if (checkCode == null || txtCode.Value.ToUpper() != checkCode)
                {
                    lblMsg.Text = GetMutillanguage("LoginPage_Login_ValidCode_Error");
                    txtCode.Value = "";
                    return;
                }
            }
            #endregion
            string userName = txtUser.Text.Trim();
            // LoginUser receives the MD5 hash of the trimmed password, not the typed text.
            string pwd = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5");
            string msg = string.Empty;

            #region IP验证
            string ClientIP = ((string)Context.Request.ServerVariables["REMOTE_ADDR"]).FixToString();

            UserIPBL userIPBLL = new UserIPBL();
            if (!string.IsNullOrEmpty(ClientIP))
            {
                if (!userIPBLL.IsAllowedIP(ClientIP, userName))
                {
                    lblMsg.Text = GetMutillanguage("SystemSetting_IP_NotAllowed");
                    return;
                }
            }
            #endregion

            EMPLOYEE user = new EMPLOYEE();

            if (userBLL.LoginUser(userName, pwd, ref msg, ref user))
            {
                // Accounts marked for key login are turned away here and must use the key login
                // button.
                if (user.USER_KEY_LOGIN == true)
                {
                    user = null;
                    lblMsg.Text = GetMutillanguage("LoginPage_Key_Required_Tip");
                    return;
                }

                if (ProdTyp == ProdType.SaaSVer)
                {
                    string paramFrom = base.AccessFrom;
                    // SaaS builds record the login time and add a history entry with code 6 for
                    // the current AccessFrom.
                    OnlineInfo.UpdateLoginInfo(paramFrom, System.DateTime.Now);

                    #region ADVC
                    OnlineInfo.InsertOnlineRegisterHistory(paramFrom, 6);
                    #endregion
                }

                #region 如果没有默认查询，为员工创建默认
                // Makes sure the employee has a default saved query before entering the
                // application; it is created only when none exists.
                EmployeeQueryRelBL eqrBLL = new EmployeeQueryRelBL();
                if (!eqrBLL.ExistDefaultQuery(user.EMP_EMP_NO))
                {
                    UserQueryBL uqBLL = new UserQueryBL();
                    uqBLL.InsertDefaultQueryForNewEmployee(user.EMP_EMP_NO);
                }
                #endregion

                RegisterClientBll registerBLL = new RegisterClientBll();
                string newGuid = "";
                // CheckLogin decides if one more concurrent login is allowed and, if so, returns a
                // new login GUID. A false result means the user limit has been reached.
                if (registerBLL.CheckLogin(userName, ref newGuid))
                {
                    Session["LoginGuid"] = newGuid;
                    // The cookie holds "name|guid" and lasts 24 hours, alongside the same GUID in
                    // session.
                    string val = txtUser.Text.Trim() + "|" + newGuid;
                    System.Web.HttpCookie c = new HttpCookie("CRM62", val);
                    c.Expires = System.DateTime.Now.AddHours(24);
                    HttpContext.Current.Response.Cookies.Add(c);

                    // These session keys make up the signed-in state; LogID keeps the id returned
                    // by the login log entry.
                    Session["UserInfo"] = user;
                    Session["USER_ID"] = user.USER_ID;
                    Session["objects"] = new System.Collections.Hashtable();
                    Session["LoginGuid"] = newGuid;
                    Session["LogID"] = LogHelper.WriteSystemLog(LogClass.SystemLog, user.EMP_EMP_NO, LogEditType.Login, GetUserIpAddress());
                    FormsAuthentication.SetAuthCookie(txtUser.Text.Trim(), true);
                    // Redirect ends the response by aborting the thread. The catch below sees that
                    // exception, but the runtime raises it again, so the redirect still completes.
                    Response.Redirect("~/Default.aspx");
                }
                else
                {
                    lblMsg.Text = GetMutillanguage("LoginPage_Msg_LoginUserOverMax");
                }
            }
            else
            {
                txtCode.Value = "";
                // On failure, msg holds a resource key from LoginUser, which is turned into
                // localized text.
                lblMsg.Text = GetMutillanguage(msg);
            }
        }
        catch (Exception ee)
        {
            // Any other error is shown to the user as its raw exception message.
            lblMsg.Text = ee.Message;
        }
    }

    /// <summary>
    /// Key login. It takes the user name from the key device cached in session by
    /// registerScriptToClient and only the password from the form. It follows the same code, IP,
    /// login, session and redirect steps as btnLogin_Click, without the key-required check.
    /// </summary>
    protected void btnKeyLogin_Click(object sender, EventArgs e)
    {
        if (hdfCurrentLangKey.Value != "")
        {
            CurrenLanguageID = int.Parse(hdfCurrentLangKey.Value);
            HttpCookie CookieLanguage = new HttpCookie("MyCultureInfo", hdfCurrentLangKey.Value);
            CookieLanguage.Expires = System.DateTime.Now.AddYears(1);
            HttpContext.Current.Response.Cookies.Add(CookieLanguage);
            System.Globalization.CultureInfo newcf = new System.Globalization.CultureInfo(CurrenLanguageID);
            Session["MySessiionCultureInfo"] = newcf;
        }

        EmployeeBL userBLL = new EmployeeBL();
        try
        {
            #region Validate Code
            if (ValidateCtrl.ToLower() == "on")
            {
                string checkCode = Session["CheckCode"] == null ? null : Session["CheckCode"].ToString();
                Session.Remove("CheckCode");
                if (checkCode == null || txtCode.Value.ToUpper() != checkCode)
                {
                    lblMsg.Text = GetMutillanguage("LoginPage_Login_ValidCode_Error");
                    txtCode.Value = "";
                    return;
                }
            }
            #endregion
            // Nothing happens, and no message is shown, unless a key was found for this session
            // and it is active.
            Lock CurrentUserGuard = this.Session["CurrentUserKeyInfo"] as Lock;

            if (CurrentUserGuard != null && CurrentUserGuard.IsActive)
            {
                string userName = CurrentUserGuard.UserName;
                // The password is hashed the same way as in btnLogin_Click before it reaches
                // LoginUser.
                string pwd = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5");
                string msg = string.Empty;

                #region IP验证
                string ClientIP = ((string)Context.Request.ServerVariables["REMOTE_ADDR"]).FixToString();

                UserIPBL userIPBLL = new UserIPBL();
                if (!string.IsNullOrEmpty(ClientIP))
                {
                    if (!userIPBLL.IsAllowedIP(ClientIP, userName))
                    {
                        lblMsg.Text = GetMutillanguage("SystemSetting_IP_NotAllowed");
                        return;
                    }
                }
                #endregion

                EMPLOYEE user = new EMPLOYEE();

                if (userBLL.LoginUser(userName, pwd, ref msg, ref user))
                {
                    if (ProdTyp == ProdType.SaaSVer)
                    {
                        string paramFrom = base.AccessFrom;
                        OnlineInfo.UpdateLoginInfo(paramFrom, System.DateTime.Now);

                        #region ADVC
                        OnlineInfo.InsertOnlineRegisterHistory(paramFrom, 6);
                        #endregion
                    }

                    #region 如果没有默认查询，为员工创建默认
                    EmployeeQueryRelBL eqrBLL = new EmployeeQueryRelBL();
                    if (!eqrBLL.ExistDefaultQuery(user.EMP_EMP_NO))
                    {
                        UserQueryBL uqBLL = new UserQueryBL();
                        uqBLL.InsertDefaultQueryForNewEmployee(user.EMP_EMP_NO);
                    }
                    #endregion

                    RegisterClientBll registerBLL = new RegisterClientBll();
                    string newGuid = "";
                    if (registerBLL.CheckLogin(userName, ref newGuid))
                    {
                        Session["LoginGuid"] = newGuid;
                        // The cookie and the forms authentication ticket use the key's user name,
                        // because the name text box is not read on this path.
                        string val = userName + "|" + newGuid;
                        System.Web.HttpCookie c = new HttpCookie("CRM62", val);
                        c.Expires = System.DateTime.Now.AddHours(24);
                        HttpContext.Current.Response.Cookies.Add(c);

                        Session["UserInfo"] = user;
                        Session["USER_ID"] = user.USER_ID;
                        Session["objects"] = new System.Collections.Hashtable();
                        Session["LoginGuid"] = newGuid;
                        Session["LogID"] = LogHelper.WriteSystemLog(LogClass.SystemLog, user.EMP_EMP_NO, LogEditType.Login, GetUserIpAddress());
                        FormsAuthentication.SetAuthCookie(userName, true);
                        Response.Redirect("~/Default.aspx");
                    }
                    else
                    {
                        lblMsg.Text = GetMutillanguage("LoginPage_Msg_LoginUserOverMax");
                    }
                }
                else
                {
                    txtCode.Value = "";
                    lblMsg.Text = GetMutillanguage(msg);
                }
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Writes the client script block on every request, postbacks included. It declares the login
    /// settings and the current key device's id, read passwords and active flag. When no key is
    /// known, the key variables stay as empty strings.
    /// </summary>
    private void registerScriptToClient()
    {
        StringBuilder script = new StringBuilder();
        string remark = LoginRemark;
        script.Append("<script>");
        // LoginRemark is written without quotes, so its value must already be a valid script
        // expression.
        script.Append("    var loginRemark=" + remark + ";\n");
        script.Append("    var KeyEnable='" + PageBase.KeyEnable + "';");
        script.Append("    var ValidateCtrl='" + ValidateCtrl.ToLower() + "';");
        script.Append("    var currentUserKeyId='';\n");
        script.Append("    var currentUserKeyReadPwdHeight='';\n");
        script.Append("    var currentUserKeyReadPwdLow='';\n");
        script.Append("    var currentUserKeyIsActive='';\n");

        LockBA l_ba = new LockBA();
        Lock CurrentUserGuard = null;

        // With no key cached in session, a 16-character keyid is split into an 8-character high
        // part and an 8-character low part, each upper-cased before the lookup. For example,
        // 0011aabb22ccddee becomes 0011AABB and 22CCDDEE.
        if (this.Session["CurrentUserKeyInfo"] == null)
        {
            if (Request["keyid"] != null)
            {
                string s_DeviceId = Request["keyid"].ToString();
                if (s_DeviceId.Length == 16)
                {
                    string strIdHeight = s_DeviceId.Substring(0, 8).ToUpper();
                    string strIdLow = s_DeviceId.Substring(8).ToUpper();
                    CurrentUserGuard = l_ba.GetLock(strIdHeight, strIdLow);
                    // A failed lookup stores null, so the next request with a keyid tries the
                    // lookup again.
                    this.Session["CurrentUserKeyInfo"] = CurrentUserGuard;

                    #region output
                    if (CurrentUserGuard != null)
                    {
                        script.Append("    currentUserKeyId='" + string.Format("{0}{1}", CurrentUserGuard.IdHeight, CurrentUserGuard.IdLow) + "';\n");
                        script.Append("    currentUserKeyReadPwdHeight='" + CurrentUserGuard.ReadPasswordHeight + "';\n");
                        script.Append("    currentUserKeyReadPwdLow='" + CurrentUserGuard.ReadPasswordLow + "';\n");
                        script.Append("    currentUserKeyIsActive='" + CurrentUserGuard.IsActive + "';\n");
                    }
                    #endregion
                }
            }
        }
        else
        {
            // A key is already cached. A different 16-character keyid replaces it with a new
            // lookup; the same id, or no keyid at all, writes the cached key's values again.
            CurrentUserGuard = this.Session["CurrentUserKeyInfo"] as Lock;
            // The cached id is the high part followed by the low part, the same 16-character form
            // as the keyid parameter it is compared with.
            string oldId = string.Format("{0}{1}", CurrentUserGuard.IdHeight, CurrentUserGuard.IdLow);

            if (Request["keyid"] != null)
            {
                string s_DeviceId = Request["keyid"].ToString();
                // A keyid of any other length leaves the script variables empty even though a key
                // stays cached in session.
                if (s_DeviceId.Length == 16)
                {
                    if (s_DeviceId != oldId)
                    {
                        string strIdHeight = s_DeviceId.Substring(0, 8).ToUpper();
                        string strIdLow = s_DeviceId.Substring(8).ToUpper();
                        CurrentUserGuard = l_ba.GetLock(strIdHeight, strIdLow);
                        this.Session["CurrentUserKeyInfo"] = CurrentUserGuard;

                        #region output
                        if (CurrentUserGuard != null)
                        {
                            script.Append("    currentUserKeyId='" + string.Format("{0}{1}", CurrentUserGuard.IdHeight, CurrentUserGuard.IdLow) + "';\n");
                            script.Append("    currentUserKeyReadPwdHeight='" + CurrentUserGuard.ReadPasswordHeight + "';\n");
                            script.Append("    currentUserKeyReadPwdLow='" + CurrentUserGuard.ReadPasswordLow + "';\n");
                            script.Append("    currentUserKeyIsActive='" + CurrentUserGuard.IsActive + "';\n");
                        }
                        #endregion
                    }
                    else
                    {
                        script.Append("    currentUserKeyId='" + oldId + "';\n");
                        script.Append("    currentUserKeyReadPwdHeight='" + CurrentUserGuard.ReadPasswordHeight + "';\n");
                        script.Append("    currentUserKeyReadPwdLow='" + CurrentUserGuard.ReadPasswordLow + "';\n");
                        script.Append("    currentUserKeyIsActive='" + CurrentUserGuard.IsActive + "';\n");
                    }
                }
            }
            else
            {
                script.Append("    currentUserKeyId='" + oldId + "';\n");
                script.Append("    currentUserKeyReadPwdHeight='" + CurrentUserGuard.ReadPasswordHeight + "';\n");
                script.Append("    currentUserKeyReadPwdLow='" + CurrentUserGuard.ReadPasswordLow + "';\n");
                script.Append("    currentUserKeyIsActive='" + CurrentUserGuard.IsActive + "';\n");
            }
        }
        script.Append("</script>");
        // The script is registered under a single type and key, so one block is emitted per page
        // response.
        ClientScript.RegisterClientScriptBlock(this.GetType(), "KeyRWPassword", script.ToString());
    }

    /// <summary>
    /// Starts as the client-server build; the SaaS branches run only when this holds SaaSVer.
    /// </summary>
    ProdType ProdTyp = ProdType.CSVer;
    /// <summary>
    /// Read when the page object is created; the ValidateCtrl app setting must exist, or ToString
    /// throws before any handler runs.
    /// </summary>
    string ValidateCtrl = ConfigurationManager.AppSettings["ValidateCtrl"].ToString();
}
