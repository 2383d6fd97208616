using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Print : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        if (HttpContext.Current.Session["PrintHtml"] != null)
        {
            if (Request.QueryString["title"] != null)
            {
                hfTitle.Value = GetMutillanguage(Request.QueryString["title"]);
            }
            divContain.InnerHtml = Convert.ToString(HttpContext.Current.Session["PrintHtml"]);
            //当打印一个页面时，如果该页面以前生成过Session，清空之，避免打印相同信息
            HttpContext.Current.Session.Remove("PrintHtml");
        }
    }
}
