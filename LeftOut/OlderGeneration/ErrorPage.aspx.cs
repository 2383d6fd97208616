/*
 * Shows the exception message stored in Session["Exception"] once and then clears it, and calls
 * the client LoginAgain function when the session holds no user info.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// 错误页面
/// </summary>
public partial class ErrorPage : PageBase
{
    /// <summary>
    /// Page_Load 加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserInfo"] == null)
        {
            //如果此时是在ifream中出错，则回到登录
            ExecuteClientFunction("LoginAgain()");
        }

        Exception ex = Session["Exception"] as Exception;

        if (ex != null)
        {
            //显示错误信息
            this.messageInfo.Rows[0].Cells[0].InnerText = ex.Message;
            this.messageInfo.Style.Add("display", "''");
            // Cleared after display so a reload does not show the same error again.
            Session["Exception"] = null;

            ex = null;
        }
    }
}
