/*
 * Frames a dialog page. The title query value is looked up as a resource key, and the raw value is
 * used when no resource exists. Every query parameter except linkPath is forwarded to the page
 * named by linkPath. A startup script that loads the link is registered only when linkPath is a
 * relative path, and the link is escaped for a single-quoted JavaScript string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Common.Resources;
using Lorrolio.CRMS.BLL;
using System.Text;
using Lorrolio.CRMS.Security;
using System.Collections.Generic;

public class ModalDialogFrame : PageBase
{
    public string title;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        //页面标题添加国际化支持
        string linkPath = Request.QueryString["linkPath"];

        title = Request.QueryString["title"];
        title = ResourceManager.Resource.GetString(title);
        // GetString yields null for an unknown key, so the untranslated query value is used
        // instead.
        if (title == null)
        {
            title = Request.QueryString["title"];
        }
        string paramList = "";

        for (int i = 0; i <= Request.QueryString.Count - 1; i++)
        {
            if (Request.QueryString.AllKeys[i] != "linkPath")
            {
                // For ?linkPath=a.aspx&title=T&id=5 this builds "title=T&id=5&". The trailing & is
                // cut below, giving the link "a.aspx?title=T&id=5".
                paramList = paramList + Request.QueryString.AllKeys[i] + "=" + Request.QueryString[Request.QueryString.AllKeys[i]] + "&";
            }
        }
        if (paramList.Length > 0)
        {
            paramList = paramList.Remove(paramList.Length - 1);
        }
        // With no other parameters, the link is the path followed by a lone "?".
        string link = linkPath + "?" + paramList;
        
        //输出页面跳转脚本
        if (IsLocalLink(linkPath))
        {
            string scriptStr = "<script language=javascript>LoadPage('{0}')</script>";
            scriptStr = string.Format(scriptStr, EncodeScriptString(link));
            Page.ClientScript.RegisterStartupScript(GetType(), "link", scriptStr);
        }
        // Binding runs after title is set, so any data-binding expression in the markup sees the
        // final title.
        DataBind();
    }

    private static bool IsLocalLink(string path)
    {
        // A missing or empty path counts as local, so the script still loads the bare "?" link.
        if (string.IsNullOrEmpty(path))
        {
            return true;
        }
        if (path.StartsWith("//") || path.StartsWith("/\\") || path.StartsWith("\\"))
        {
            return false;
        }
        Uri uri;
        return Uri.TryCreate(path, UriKind.Relative, out uri);
    }

    private static string EncodeScriptString(string value)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in value)
        {
            if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
            {
                sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
}
