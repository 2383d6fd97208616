/*
 * Handles sign-in. The first GET fills localized texts and builds the language picker as raw HTML.
 * hdfCurrentLangKey carries the chosen language ID to btnLogin_Click, which saves it as a one-year
 * cookie and a session CultureInfo and then checks the credentials. On success, the employee is
 * stored in session under UserInfo, which other pages test, along with a fresh GUID kept both in
 * session and in a cookie. The handler then leaves through forms authentication.
 */
using System;
using System.Data;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;

using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Security;
/// <summary>
/// 用户登陆
/// </summary>
public partial class LoginPage : PageBase
{
    #region "变量定义"

    /// <summary>
    /// Application-relative logo folder; InitMutil points hidImg at defaultlogo.gif inside it.
    /// </summary>
    private string upLoadPath = "~/UploadFiles/Logo/";

    #endregion

    #region 事件
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // lblVersion receives the page Title before the AppVersion setting below replaces it.
            lblVersion.Text = this.Title;
            //绑定控件多语言
            InitMutil();
            BindLanguageList();
        }
        Title = System.Configuration.ConfigurationManager.AppSettings["AppVersion"].ToString();
    }

    /// <summary>
    /// 初始化多语言
    /// </summary>
    private void InitMutil()
    {
        this.imgTitle.Src = this.GetMutillanguage("LoginPage_Img_Title");
        this.imgTitleSort.Src = this.GetMutillanguage("LoginPage_Img_En_Shorting");
        this.RequiredFieldValidator1.ErrorMessage = this.GetMutillanguage("LoginPage_ErrorMsg_UserNameNotBeNull");
        this.RequiredFieldValidator2.ErrorMessage = this.GetMutillanguage("LoginPage_ErrorMsg_PasswordNotBeNull");

        // When the logo loads, the image and the values 160,160 are passed to the client-side
        // DrawImage function.
        this.hidImg.Attributes.Add("onload", "javascript:DrawImage(this,160,160);");
        this.hidImg.ImageUrl = upLoadPath + "defaultlogo.gif";
    }

    /// <summary>
    /// 绑定语言列表
    /// </summary>
    private void BindLanguageList()
    {
        string defaultImagePath = "";
        LanguageSetBA LST = new LanguageSetBA();
        // GetAllValidLanguage returns the language rows and may also set defaultImagePath through
        // ref; that value then acts as the fallback language ID.
        DataSet LSDT = LST.GetAllValidLanguage(ref defaultImagePath);
        if (LSDT != null && LSDT.Tables.Count > 0 && LSDT.Tables[0].Rows.Count > 0)
        {
            // Looks for the row whose lan_ID equals the thread culture's LCID, such as 1033. A
            // match overrides whatever ID the query returned.
            DataRow[] searchRows = LSDT.Tables[0].Select("lan_ID='" + Thread.CurrentThread.CurrentCulture.LCID.ToString() + "'");

            if (searchRows.Length > 0)
            {
                defaultImagePath = Thread.CurrentThread.CurrentCulture.LCID.ToString();
            }
            // Uses the first row's ID when neither the thread culture nor the query supplied one.
            if (defaultImagePath == "")
            {
                defaultImagePath = LSDT.Tables[0].Rows[0]["lan_ID"].ToString().Trim();
            }
            // Stores the chosen ID so btnLogin_Click can save it as the user's language.
            hdfCurrentLangKey.Value = defaultImagePath;



            string controlHtml = "<div style=\"width:150px;float:right;\">";
            // Each language ID also names its flag image, Images/language{ID}.gif, which is shown
            // for the current choice and for every option.
            controlHtml += "<div  id=\"oCurrentValue\" class=\"selectValue\" onclick=\"showHide(this)\"><div class=\"floatleft\"><img src=\"Images/language" + defaultImagePath.Trim() + ".gif\"/></div><div class=\"selectBut\"  onmousedown=\"this.className='selectButDown'\" " +
                "onmouseup=\"this.className='selectBut'\"></div></div>";
            controlHtml += "</div>";
            controlHtml += "<div id=\"oOption\" onselectstart=\"return false\">";
            foreach (DataRow dr in LSDT.Tables[0].Rows)
            {
                // Each option div carries its lan_ID in a value attribute for the client-side
                // selectClick handler.
                controlHtml = controlHtml + "<div  onmouseover=\"selectMover();\" onmouseout=\"selectMout()\" onclick=\"selectClick()\" value=\"" + dr["lan_ID"].ToString() + "\">" +
                 "<img src=\"Images/language" + dr["lan_ID"].ToString().Trim() + ".gif\" /></div>";
            }

            controlHtml += "</div>";
            this.drpParent.InnerHtml = controlHtml;
        }
        else
        {
            // With no languages, the same frame is emitted with an empty image slot and no
            // options, and hdfCurrentLangKey is left unset.
            string controlHtml = "<div style=\"width:150px;float:right;\">";
            controlHtml += "<div  id=\"oCurrentValue\" class=\"selectValue\" onclick=\"showHide(this)\"><div class=\"floatleft\"></div><div class=\"selectBut\"  onmousedown=\"this.className='selectButDown'\" " +
                "onmouseup=\"this.className='selectBut'\"></div></div>";
            controlHtml += "</div>";
            controlHtml += "<div id=\"oOption\" onselectstart=\"return false\">";
            controlHtml += "</div>";
            this.drpParent.InnerHtml = controlHtml;
        }
    }

    
    /// <summary>
    /// 验证用户合法性，从用户表（EMPLOYEE）总查询，并校验其有效性及是否拥有访问CRM系统的权限
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        #region 保存当前语言环境
        // An empty key, as when no languages were found, skips the language step entirely.
        if (hdfCurrentLangKey.Value != "")
        {
            CurrenLanguageID = Int32.Parse(hdfCurrentLangKey.Value);
            HttpCookie myCultureCookieAgain = new HttpCookie("MyCultureInfo", hdfCurrentLangKey.Value);
            //设置Cookie的生存期               
            myCultureCookieAgain.Expires = DateTime.Now.AddYears(1);
            System.Web.HttpContext.Current.Response.Cookies.Add(myCultureCookieAgain);
            //将区域性信息应用于当前线程的新CultureInfo
            CultureInfo myCulture = new CultureInfo(CurrenLanguageID);
            Session["MySessiionCultureInfo"] = myCulture;
        }
        #endregion

        EmployeeBL ubll = new EmployeeBL();
        Register register = new Register();
        CompanyInfoBL ssbll = new CompanyInfoBL();

        try
        {
            #region 获得正确的用户名
            string userName = txtUser.Text.Trim();
            // The trimmed password is turned into an MD5 hash string before it is passed to
            // LoginUser, so surrounding whitespace in the typed password has no effect.
            string upassword = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5");
            string returnError = string.Empty;
            EMPLOYEE employee = new EMPLOYEE();
            // On failure LoginUser returns false and fills returnError with a message key, which
            // is localized below.
            if (ubll.LoginUser(userName, upassword, ref returnError, ref employee))
            {
                #region 随机生成Guid,重置Session和cookies，保证一个账号只有一处登陆
                string sGuid = "";
                sGuid = Guid.NewGuid().ToString();
                Session["LoginGuid"] = sGuid;
                // The cookie value has the form username|GUID and matches the GUID kept in
                // session; it expires after 24 hours.
                string tmpGuid = txtUser.Text.Trim() + '|' + sGuid;
                HttpCookie cookies = new HttpCookie("CRM62", tmpGuid);
                cookies.Expires = System.DateTime.Now.AddHours(24);
                HttpContext.Current.Response.Cookies.Add(cookies);
                #endregion

                Session["UserInfo"] = employee;

                // The true argument makes the forms authentication cookie persistent; the call
                // then redirects to the return URL or the default page.
                FormsAuthentication.RedirectFromLoginPage(txtUser.Text.Trim(), true);
            }
            else
            {
                lblMsg.Text = this.GetMutillanguage(returnError);
            }
            #endregion
        }
        catch (Exception ex)
        {
            // Any exception from the business calls is reported through its message in lblMsg and
            // does not propagate further.
            lblMsg.Text = ex.Message;
        }
    }

    #endregion
}
