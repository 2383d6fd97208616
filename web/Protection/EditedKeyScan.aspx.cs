/*
 * Clears the employee on the "EditedLock" session key when the user arrives from the key list, so
 * the key flow starts without a chosen employee.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Entities.Protection;
using static Lorrolio.CRMS.Entities.ConstantEnum;
using UserControl = Lorrolio.CRMS.Entities.ConstantEnum.UserControl;

public partial class Protection_EditedKeyScan : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        AuthorizationReview(UserControl.Key_UI_Menu);

        if (Request["from"] != null && Request["from"].ToString() == "KeyList" && Session["EditedLock"] != null)
        {
            Lock keyTemp = Session["EditedLock"] as Lock;
            // With no name, EditedKeyHasBound never finds a match, EditedKeyRWPass carries no
            // employee over, and EditedKeyFirstUse keeps its search button.
            keyTemp.UserEmployeeName = null;
            Session["EditedLock"] = keyTemp;
        }
    }
}
