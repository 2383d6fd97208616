/*
 * Deletes bulletins in bulk by effective date after a delete-permission check. The date is taken
 * as the string the user entered, and the success or failure is reported back to the opening
 * window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.Studio;
using Lorrolio.CRMS.Entities.Studio;
using Lorrolio.CRMS.Common;

public partial class Studio_Bulletin_DelAfficheBatch : PageBase
{
    MyAffiche afficheBL = new MyAffiche();
    protected void Page_Load(object sender, EventArgs e)
    {
        // 检查用户权限
        this.AuthorizationReview(Function.STUDIO_AFFICHE);

        // The check runs only when a user id is present. When it fails, the page shows the message
        // and registers a script that closes the window.
        if (!string.IsNullOrEmpty(this.User_ID) && !Authorization.Validate(User_ID, Function.STUDIO_AFFICHE, Operate.DELETE))
        {
            DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
            this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
        }      
    }
    protected void btnDel_Click(object sender, EventArgs e)
    {
        if (!Authorization.Validate(User_ID, Function.STUDIO_AFFICHE, Operate.DELETE))
        {
            DisplayClientMessageByKey("SYSTEM_PERMISSION_HAVENOT");
            this.Page.RegisterStartupScript("colse", "<script lanuage=javascript>window.close();</script>");
            return;
        }

        // An empty date box does nothing at all: no delete happens and no message is shown.
        if (iptDate.Value.Trim() != "")
        {
            try
            {
                // The trimmed date string is passed through unparsed, along with the current
                // employee id.
                this.afficheBL.DelAfficheByEffDate(iptDate.Value.Trim(), this.UserInfo.EmployeeID);
                this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "window", "<script lanuguage=javascript> window.returnValue = true;</script>");
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_DEL_SUCCESS"), "公告"));
                this.Page.RegisterStartupScript("close", "<script language=javascript>window.close();</script>");
            }
            catch
            {
                DisplayClientMessage(string.Format(GetMessageByKey("STUDIO_DEL_FAIL"), "公告"));
            }
        }
    }

}
