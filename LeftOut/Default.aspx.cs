/*
 * Entry page after login: it sends a request with no UserInfo in session to LoginPage.aspx and
 * otherwise takes its title from the AppVersion app setting.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class _Default : PageBase
{
    #region 事件

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserInfo"] == null)
        {
            Response.Redirect("LoginPage.aspx");
        }

        // Reached only when a session user exists, because Response.Redirect ends the response by
        // default.
        Title = System.Configuration.ConfigurationManager.AppSettings["AppVersion"].ToString();
    }

    #endregion
}
