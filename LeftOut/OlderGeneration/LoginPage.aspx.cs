/*
 * Handles sign-in. Every request first clears the session. A login click then runs three checks in
 * order: the stored company registration, the online-user ceiling and the user's credentials. Only
 * after all three pass does it fill the session, record the online login and issue the
 * forms-authentication cookie. A failed check writes a message to lblMsg and returns, and any
 * exception's message is shown there as well.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Security;
using System.Data.OleDb;

public class LoginPage : PageBase
{
    protected HtmlImage a;
    protected TextBox txtUser;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Literal ltrCount;
    protected TextBox txtPassword;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected ValidationSummary ValidationSummary1;
    protected Label lblMsg;
    protected ImageButton btnLogin;
    protected Label lblVersion;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Page_Load also runs on the postback before btnLogin_Click, so the session is always
        // empty when the click handler starts, and "objects" always begins as a fresh empty
        // Hashtable.
        Session.RemoveAll();
        Session["objects"] = new System.Collections.Hashtable();
        // If the AppVersion setting is absent, the indexer gives null and ToString throws.
        lblVersion.Text = System.Configuration.ConfigurationManager.AppSettings["AppVersion"].ToString();
    }
    protected void btnLogin_Click(object sender, ImageClickEventArgs e)
    {
        UserBA userBA = new UserBA();
        UserDO userDO = new UserDO();
        Register rg = new Register();        
        CompanyBA companyBA = new CompanyBA();
        OnlineManagerBA onlineBA = new OnlineManagerBA();
        string userID = txtUser.Text.Trim();
        // The password is trimmed before hashing, so leading or trailing spaces are dropped, and
        // LoginUser receives the MD5 hex digest rather than the typed text.
        string pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5");        
        string errorInfo = string.Empty;
        try
        {
            //判断注册信息:企业名称和加密的字符串            
            DataTable rgInfo = companyBA.GetCompanyInfo();
            // Only the first company row is read; an empty table stops the login with the
            // missing-registration message.
            if (rgInfo.Rows.Count <= 0)
            {
                lblMsg.Text = "系统注册信息不存在!如无法解决该问题请联系软件提供商!";
                return;
            }
            DataRow r = rgInfo.Rows[0];            
            string companyName = r["CP_NAME"].ToString();
            string secInfo = r["CP_INFO"].ToString();
            if (rg.GetRegisterInfo(companyName,secInfo)==false)
            {
                lblMsg.Text = "系统配置的注册信息不正确!如无法解决该问题请联系软件提供商!";
                return;
            }
            //判断在线用户数量
            onlineBA.TimeoutSpan = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["CacheTimeoutSpan"]);
            // Uses >=, so with a limit of 10 and 10 users already counted, the eleventh login is
            // refused.
            if (onlineBA.GetLoginedCount() >= rg.MaxLoginCount)
            {
                lblMsg.Text = "该服务器已登录数量已经达到了授权的用户数量,请稍后再试!";
                return;
            }
            //判断用户
            if (userBA.LoginUser(userID, pwd, ref errorInfo, ref userDO))
            {
                Session["USER_ID"] = userID;                
                Session["UserInfo"] = userDO;
                Session["CompanyName"] = companyName;                
                // The value returned when the login is recorded is kept as LoginGuid for the rest
                // of the session.
                Session["LoginGuid"] = onlineBA.InsertLoginedStatus(userID);
                // Passes the same trimmed name as userID and asks for a persistent cookie.
                FormsAuthentication.RedirectFromLoginPage(txtUser.Text.Trim(), true);
            }
            else
            {
                lblMsg.Text = errorInfo;
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = ex.Message.ToString();
        }
    }
    private bool ValidateLogin()
    {
        int loginCount = int.Parse(ltrCount.Text);
        loginCount--;
        ltrCount.Text = loginCount.ToString();
        if (loginCount < 1)
        {
            lblMsg.Text = "您已经连续三次登录失败，无权使用本系统！";
            btnLogin.Enabled = false;
            return false;
        }
        return true;
    }
}
