/*
 * Entry redirect that records where a visitor came from and forwards to the login page. On the
 * first request, a "from" value is stored in AccessFrom and passed on URL-encoded. If "ServiceFg"
 * is present, the user name and password are forwarded too with Servicefg=1. Without "from", the
 * visitor goes to PageRedirect.htm.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.Common;
public partial class SetFrom : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // "0" means a normal visit; the ServiceFg branch below sets it to "1" and reads the
            // credentials from the query string.
            string markFg="0";
            string userName=string.Empty;
            string userPwd=string.Empty;
            if (Request.QueryString["ServiceFg"] != null)
            {
                markFg = "1";
                userName = Request.QueryString["UserName"];
                userPwd = Request.QueryString["UserPwd"];
            }
            if (Request.QueryString["from"] != null)
            {
                // AccessFrom is set before redirecting so the origin is kept for the login page.
                AccessFrom = Request.QueryString["from"];

                if (markFg == "1")
                {
                    // Every forwarded value is URL-encoded, so characters such as '&' or '=' in a
                    // name cannot split the query string.
                    Response.Redirect(string.Format("LoginPage.aspx?from={0}&Servicefg={1}&UserName={2}&UserPwd={3}", HttpUtility.UrlEncode(Request.QueryString["from"].ToString()), markFg, HttpUtility.UrlEncode(userName), HttpUtility.UrlEncode(userPwd)));
                    return;
                }
                Response.Redirect(string.Format("LoginPage.aspx?from={0}", HttpUtility.UrlEncode(Request.QueryString["from"])));
                return; 
            }
            else
            {
                // Requests without a "from" value are never sent to the login page.
                Response.Redirect("PageRedirect.htm");
                return;
            }
        }
    }
}
