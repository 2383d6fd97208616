/*
 * Dialog counterpart of the login keep-alive check. It runs the same forced-exit and login-id
 * checks against RegisterClientBll but shows no messages, and every failure registers a script
 * that closes the top window. A matching id refreshes the registry status and reissues the 24-hour
 * "CRM62" cookie.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using static Lorrolio.CRMS.Entities.ConstantEnum;

using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.Common;


public partial class RefreshCacheForDialog : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry of -1 stops browsers from caching the check.
        Response.Expires = -1;

        // 强制退出系统
        if (Session["UserInfo"] != null)
        {
            EMPLOYEE model = Session["UserInfo"] as EMPLOYEE;
            if (model != null)
            {
                // A forced user is removed from the registry, the session is dropped and the
                // dialog window closes.
                if (om.IsForcedExit(model.USER_ID))
                {
                    if (Session["UserInfo"] != null)
                    {
                        om.RemoveLoginedUser(model.USER_ID);
                    }
                    Session.Remove("UserInfo");
                    Session.Abandon();
                    HttpContext.Current.Response.Cookies.Remove("CRM62");
                    System.Text.StringBuilder strQuitScript = new System.Text.StringBuilder();
                    strQuitScript.Append("<script>window.top.close();</script>");
                    Page.ClientScript.RegisterStartupScript(typeof(System.String), "QuitKey", strQuitScript.ToString());
                    return;
                }
            }

            // 判断互斥登录
            // 读会话信息
            string loginedUsr = string.Empty;
            if (Session["LoginGuid"] != null)
            {
                loginedUsr = Session["LoginGuid"].ToString();
            }
            
            // No separate empty-id test exists here. If the registry returns an empty string and
            // the session has no "LoginGuid", both sides are empty and the check passes; a null
            // registry value does not equal the empty default, so the dialog closes.
            if ((om.GetLoginGuid(model.USER_ID)) != loginedUsr)
            {
                Session.Remove("UserInfo");
                Session.Abandon();
                HttpContext.Current.Response.Cookies.Remove("CRM62");
                System.Text.StringBuilder strQuitScript = new System.Text.StringBuilder();
                strQuitScript.Append("<script>window.top.close();</script>");
                Page.ClientScript.RegisterStartupScript(typeof(System.String), "QuitKey", strQuitScript.ToString());
                return;
            }
            else
            {
                // 刷新客户端登陆状态
                om.RefreshLoginedStatus(model.USER_ID);
                // 登陆验证保存最新的cookie信息
                string newCookie = model.USER_ID + "|" + loginedUsr.ToString();
                // Same cookie format as the main page, "USER_ID|guid", renewed for 24 hours on
                // each successful check.
                HttpCookie cookieLockScr = new HttpCookie("CRM62", newCookie.ToString());
                cookieLockScr.Expires = DateTime.Now.AddHours(24);
                HttpContext.Current.Response.Cookies.Add(cookieLockScr);
            }
            return;
        }
        else
        {
            // 请求客户端关闭登陆状态
            HttpContext.Current.Response.Cookies.Remove("CRM62");
            System.Text.StringBuilder strQuitScript = new System.Text.StringBuilder();
            strQuitScript.Append("<script>window.top.close();</script>");
            Page.ClientScript.RegisterStartupScript(typeof(System.String), "QuitKey", strQuitScript.ToString());
            return;
        }
    }

    /// <summary>
    /// Per-instance business object used for every registry call in Page_Load.
    /// </summary>
    RegisterClientBll om = new RegisterClientBll();
}
