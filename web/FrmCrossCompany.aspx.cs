/*
 * Signs in a user of a company account identified by access index or email. btnLogin_Click fixes
 * the culture, resolves the company's OnlineReg record through GetRegInfo, and stops with a
 * message when it is missing, inactive, disabled or expired. It then checks the user's MD5-hashed
 * password through EmployeeBL.LoginUser, creates default queries for an employee without them, and
 * asks RegisterClientBll.CheckLogin for a login guid. Only with that guid does it fill the
 * session, write the cookies and forms-auth ticket, log the login and send the parent window to
 * Default.aspx.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class CRM_Login : PageBase
{
    private string upLoadPath = "~/UploadFiles/Logo/";

    private ConstantEnum.ProdType ProdTyp = ConstantEnum.ProdType.Server;

    /// <summary>
    /// Read when the page object is created, so a missing ValidateCtrl setting makes every request
    /// to this page throw.
    /// </summary>
    private string ValidateCtrl = System.Configuration.ConfigurationManager.AppSettings["ValidateCtrl"].ToString();

    public string RegUrl
    {
        get
        {
            return System.Configuration.ConfigurationManager.AppSettings["RegisterURL"];
        }
    }

    public string ResetUrl
    {
        get
        {
            return System.Configuration.ConfigurationManager.AppSettings["ResetPasswordURL"];
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Opens the reset URL in a 500 by 180 window through the client openwindow function;
            // both links are set only on the first request.
            lnkResetUrl.Attributes.Add("onclick", "javascript:openwindow('" + ResetUrl + "','reseturl',500,180)");
            lnkReg.HRef = RegUrl;
            InitMutil();
        }
    }
    /// <summary>
    /// 获取免费邮箱用户信息
    /// </summary>
    /// <returns></returns>
    private OnlineReg GetRegInfo()
    {
        OnlineReg objReg = new OnlineReg();
        string tmp = txtAccessIndexOrEmail.Text.Trim();
        // Input containing @ is looked up as an email; anything else is treated as an access
        // index.
        if(tmp.Contains("@"))
        {
            objReg = OnlineInfo.GetOnlineRegInfoByEmail(tmp);
        }
        else
        {
            // Access indexes longer than 20 characters return null without a lookup, which the
            // caller reports as an unknown company or email.
            if (tmp.Length > 20)
            {
                return null;
            }
            objReg = OnlineInfo.GetOnlineRegInfo(tmp);
        }
        return objReg;
    }
    private void InitMutil()
    {
    }

    #region 用户登录

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        // The key is set just before the check, so this block always runs: it sets
        // CurrenLanguageID, keeps the culture for a year in the MyCultureInfo cookie and stores
        // the CultureInfo in session.
        hdfCurrentLangKey.Value = "2052";
        if (hdfCurrentLangKey.Value != "")
        {
            CurrenLanguageID = int.Parse(hdfCurrentLangKey.Value);
            HttpCookie cook = new HttpCookie("MyCultureInfo", hdfCurrentLangKey.Value);
            cook.Expires = DateTime.Now.AddYears(1);

            HttpContext.Current.Response.Cookies.Add(cook);
            CultureInfo ci = new CultureInfo(CurrenLanguageID);
            Session["MySessiionCultureInfo"] = ci;
        }

        EmployeeBL bll = new EmployeeBL();
        try
        {
            #region 普通登录
            OnlineReg regInfo = GetRegInfo();
            if (regInfo == null)
            {
                lblMsg.Text = "公司或邮箱地址不存在";
                return;
            }
            // Set before the status checks, so AccessFrom holds this company's index even when
            // login is refused below.
            AccessFrom = regInfo.OR_ACCESS_INDEX;
            if (regInfo.OR_EMAIL_ActiveStatus.Equals(0))
            {
                lblMsg.Text = "用户未激活";
                return;
            }
            // Status 3 stops any record; status 1 stops only records with version code 1.
            if (regInfo.OR_STATUS_CD == 3 || (regInfo.OR_VER_CD == 1 && regInfo.OR_STATUS_CD == 1))
            {
                lblMsg.Text = "用户已停用";
                return;
            }
            if (regInfo.OR_EXPIRY != null && regInfo.OR_EXPIRY != DateTime.MinValue)
            {
                // One day is added so the expiry day itself stays usable: an expiry at the
                // midnight that starts a day is valid until the midnight that ends it.
                DateTime expire = Lorrolio.CRMS.Common.Method.FixToDateTime(regInfo.OR_EXPIRY).AddDays(1);
                if (expire < DateTime.Now)
                {
                    lblMsg.Text = "产品已到期";
                    return;
                }
            }
            string logonUserid = txtUser.Text.Trim();
            // The trimmed password becomes its MD5 hex hash, so LoginUser compares hashes;
            // errorCode and emp are filled by reference.
            string logonPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5");
            string errorCode = string.Empty;

            //从用户档案取用户信息
            EMPLOYEE emp = new EMPLOYEE();
            if (bll.LoginUser(logonUserid, logonPassword, ref errorCode, ref emp))
            {
                //插入注册信息
                if (ProdTyp == ConstantEnum.ProdType.Online)
                {
                    string strAccessCode = AccessFrom;
                    DateTime dtExpiry = System.DateTime.Now;
                    OnlineInfo.UpdateLoginInfo(strAccessCode, dtExpiry);
                    OnlineInfo.InsertOnlineRegisterHistory(strAccessCode, 6);//6为访问系统
                }

                // An employee without a default query gets the standard set before the first page
                // opens.
                if (!new Lorrolio.CRMS.BLL.CustomSearch.EmployeeQueryRelBL().ExistDefaultQuery(emp.EMP_EMP_NO))
                {
                    new Lorrolio.CRMS.BLL.CustomSearch.UserQueryBL().InsertDefaultQueryForNewEmployee(emp.EMP_EMP_NO);
                }


                // Only records with version code 2 and status 2 put the company name in the title;
                // all others get the free-edition label.
                if (regInfo.OR_VER_CD == 2 && regInfo.OR_STATUS_CD == 2)
                {
                    string tmpTitle = regInfo.OR_COMPANY_NM;
                    this.Title += string.Format("({0})", tmpTitle);
                }
                else
                {
                    this.Title += string.Format("({0})", "免费版");
                }
                ///防止多人登录
                RegisterClientBll moreloginBll = new RegisterClientBll();
                string guid = "";
                // When CheckLogin returns false, nothing is written to session, cookies or the
                // auth ticket.
                if (moreloginBll.CheckLogin(logonUserid, ref guid))
                {
                    Session["LoginGuid"] = guid;
                    // The CRM62 cookie holds the user id and guid joined by a pipe and lasts 24
                    // hours.
                    string loginMark = txtUser.Text.Trim() + "|" + guid;

                    HttpCookie cookie = new HttpCookie("CRM62", loginMark);
                    cookie.Expires = DateTime.Now.AddHours(24);
                    HttpContext.Current.Response.Cookies.Add(cookie);

                    ///用户信息存在在session中
                    Session["UserInfo"] = emp;
                    Session["LoginGuid"] = guid;
                    //记录日志
                    Session["LogID"] = LogHelper.WriteSystemLog(ConstantEnum.LogClass.User, emp.EMP_EMP_NO, ConstantEnum.LogEditType.Login,
                        PageBase.GetUserIpAddress());

                    FormsAuthentication.SetAuthCookie(txtUser.Text.Trim(), true);

                    // Navigates the parent window rather than this page, so an enclosing frame is
                    // replaced by Default.aspx.
                    base.ExecuteClientFunction("parent.location='Default.aspx';");
                }
                else
                {
                    lblMsg.Text = "用户数已满";
                }
            }
            else
            {
                txtCode.Value = "";
                string msg = "";
                // Maps LoginUser's error code to a message; an unknown or empty code gives the
                // data-access-failed text.
                switch (errorCode)
                {
                    case "LoginPage_Login_0001":
                        msg = "登录成功";
                        break;
                    case "LoginPage_Login_0002":
                        msg = "密码错误,请重新输入";
                        break;
                    case "LoginPage_Login_0003":
                        msg = "用户名错误,请重新输入!";
                        break;
                    case "LoginPage_Login_0004":
                        msg = "此帐号已停用!";
                        break;
                    case "LoginPage_Login_0005":
                        msg = "此账号所属员工已离职,不允许登录";
                        break;
                    default:
                        msg = "数据访问失败";
                        break;
                }
                lblMsg.Text = msg;
            }
            #endregion
        }
        catch (Exception ex)
        {
            // Any exception from the lookups or the login is shown to the user as its raw message.
            lblMsg.Text = ex.Message;
        }
    }


    #endregion
}
