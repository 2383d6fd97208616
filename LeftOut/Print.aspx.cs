/*
 * Shows HTML that another page stored in session under PrintHtml. The HTML is written into
 * divContain once and then removed, and Response.Expires = -1 keeps browsers from caching the
 * result.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


/// <summary>
/// 打印页面
/// </summary>
public partial class Print :PageBase 
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (System.Web.HttpContext.Current.Session["PrintHtml"] != null)
        {
            divContain.InnerHtml = Convert.ToString(System.Web.HttpContext.Current.Session["PrintHtml"]);
            System.Web.HttpContext.Current.Session.Remove("PrintHtml");
        }
    }
}
