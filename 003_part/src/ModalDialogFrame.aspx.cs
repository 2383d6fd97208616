using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

partial class ModalDialogFrame : PageBase
{
    public string title;
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Expires = -1;
        string urlstr = Request.QueryString["linkPath"];
        title = Request.QueryString["title"];
        title = GetMutillanguage(title);
        if (title == null || title == "")
            title = Request.QueryString["title"];

        string remain = "";
        for (int i = 0; i <= Request.QueryString.Count - 1; i++)
        {
            if (Request.QueryString.AllKeys[i] != "linkPath")
            {
                remain += Request.QueryString.AllKeys[i] + "=" + Request.QueryString[Request.QueryString.AllKeys[i]] + "&";
            }
        }
        if (remain.Length > 0)
            remain = remain.Remove(remain.Length - 1);
        string str = urlstr + "?" + remain;
        string strScript = "<script language=javascript>LoadPage('{0}')</script>";

        strScript = string.Format(strScript, HttpUtility.JavaScriptStringEncode(str));

        Page.ClientScript.RegisterStartupScript(this.GetType(), "link", strScript);

        this.DataBind();
    }
}
