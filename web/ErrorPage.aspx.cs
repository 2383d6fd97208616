/*
 * Shows the message of an exception that was left in session, or sends the user to log in when no
 * session user exists.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ErrorPage : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserInfo"] == null)
        {
            ExecuteClientFunction("LoginAgain()");
            string url = "LoginPage.aspx";
            Response.Redirect(url);
        }
        Exception ex = Session["Exception"] as Exception;
        if ( ex != null)
        {
            messageInfo.Rows[0].Cells[0].InnerText = ex.Message;
            messageInfo.Style.Add("display", "''");
            // Clearing the entry makes the message appear only once.
            Session["Exception"] = null;
            ex = null;
        }
    }
}
