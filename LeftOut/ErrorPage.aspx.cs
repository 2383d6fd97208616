/*
 * Shows an error text in the messageInfo table and makes the table visible. The text comes from
 * the exception stored in session under Exception, which is then cleared so a reload does not
 * repeat it. With no stored exception, a localized wrong-operation message is shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
/// 已登录用户遇到系统错误时，跳转到此页面，返回前页
/// </summary>
public partial class ErrorPage : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["Exception"] != null)
        {
            System.Exception err = Session["Exception"] as System.Exception;
            messageInfo.Rows[0].Cells[0].InnerText = err.Message;
            messageInfo.Style.Add("display", "''");
            Session["Exception"] = null;

            err = null;
        }
        else
        {
            messageInfo.Rows[0].Cells[0].InnerText = this.GetMutillanguage("COMMON_Not_Right_Opertation");
            messageInfo.Style.Add("display", "''");
        }
    }
}
