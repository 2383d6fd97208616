/*
 * Passes the session's USER_ID to OnlineManagerBA.ForceExitLoginedUser when it is set, then
 * redirects to the login page whether or not a user was found.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.SystemSetting;

/// <summary>
/// 程序关闭窗口退出系统后的转向页面
/// </summary>
public partial class ClosePage : PageBase
{
    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["USER_ID"] != null)
        {
            OnlineManagerBA onlineBA = new OnlineManagerBA();

            onlineBA.ForceExitLoginedUser(Session["USER_ID"].ToString());
        }

        // Response.Redirect ends the response here, so nothing after it runs.
        Response.Redirect("~/LoginPage.aspx");

    }
}
