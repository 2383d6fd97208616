/*
 * Master page for the common settings pages that highlights one item of the menuNote menu on each
 * load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// 常用设置页面master
/// </summary>
public partial class SystemSetting_Usercontrols_set : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["type"] != null)
        {
            // The "type" query value is the item's zero-based position. A non-numeric value makes
            // Convert.ToInt32 throw, and an index past the item count makes the lookup throw.
            int menuIndex = Convert.ToInt32(Request["type"]);
            menuNote.Items[menuIndex].Selected = true;
        }
        else
        {
            menuNote.Items[0].Selected = true;
        }
    }
    protected void menuNote_MenuItemClick(object sender, MenuEventArgs e)
    {
    }
}
