/*
 * On first load, shows the signed-in user's role name and employee name in lblEmpInfo, read from
 * the UserDO in session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.Entities.CustomerData;
using Lorrolio.CRMS.BLL.SystemSetting;

public class Usercontrols_HeaderTop : System.Web.UI.UserControl
{
    protected Label lblEmpInfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Needs a UserDO in session under "UserInfo"; without one the label stays empty.
            UserDO userInfo = Session["UserInfo"] as UserDO;
            if (userInfo == null)
            {
                return;
            }
            UserLogic userLogic = UserLogic.GetInstance();
            // The text is the role name and the employee name joined by a full-width colon,
            // HTML-encoded before display.
            this.lblEmpInfo.Text = HttpUtility.HtmlEncode(userLogic.GetUserRoleName(userInfo.UserID) + "：" + userInfo.EmployeeName);
        }
    }
}
