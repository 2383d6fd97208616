/*
 * After a dictionary rights check on the first request, shows one tab per wordbook class 1 to 5
 * and drops the tabs whose class has no rows. It then opens the lowest class that has rows, and a
 * menu click switches the view.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class SystemDescrption : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            base.AuthorizationReview(Function.Dictionary);

            int index = 0;
            // Counts down so each RemoveAt sits above the items still to check. If classes 2 and 4
            // have rows, index ends at 1, and at 0 if none.
            for (int i = 5; i >= 1; i--)
            {
                CodeDescription cd = new CodeDescription();
                DataTable dt = cd.GetWordbookByClass((SystemWordbookClass)i);
                if (dt.Rows.Count > 0)
                {
                    index = i - 1;
                }
                else
                {
                    menuNav.Items.RemoveAt(i - 1);
                }
            }
            muvList.ActiveViewIndex = index;
        }
    }

    protected void menuNav_MenuItemClick(object sender, MenuEventArgs e)
    {
        // Item values keep "1" to "5" after removals, so each maps to its fixed view.
        switch (e.Item.Value.ToLower())
        {
            case "1":
                muvList.ActiveViewIndex = 0;
                break;
            case "2":
                muvList.ActiveViewIndex = 1;
                break;
            case "3":
                muvList.ActiveViewIndex = 2;
                break;
            case "4":
                muvList.ActiveViewIndex = 3;
                break;
            case "5":
                muvList.ActiveViewIndex = 4;
                break;
        }
    }
}
