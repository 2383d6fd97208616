/*
 * On each load, this gives five studio panels localized titles and then expands at most one,
 * chosen by the number stored in Session["studio"]. Values 1, 2, 3 and 5 expand the panel with
 * that number. Any other number, such as 4, and a missing value both expand panel 6. Text that
 * fails to parse leaves every panel as it was.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Usercontrols_LeftStudioPanel : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ShrinkStudioPanel1.Title = GetMutillanguage("UC_LEFTSTUDIOPANEL_NOTICE");
        ShrinkStudioPanel2.Title = GetMutillanguage("UC_LEFTSTUDIOPANEL_TASK");
        ShrinkStudioPanel3.Title = GetMutillanguage("UC_LEFTSTUDIOPANEL_REMIND");
        ShrinkStudioPanel5.Title = GetMutillanguage("UC_LEFTSTUDIOPANEL_DOC");
        ShrinkStudioPanel6.Title = GetMutillanguage("UC_LEFTSTUDIOPANEL_DAYREMARK");
        if (Session["studio"] != null)
        {
            try
            {
                // A value that is not an integer, such as "abc", throws here, and the empty catch
                // skips expanding any panel.
                int panel = int.Parse(Session["studio"].ToString().Trim());
                switch (panel)
                {
                    case 1:
                        ShrinkStudioPanel1.IsShrink = false;
                        break;
                    case 2:
                        ShrinkStudioPanel2.IsShrink = false;
                        break;
                    case 3:
                        ShrinkStudioPanel3.IsShrink = false;
                        break;
                    case 5:
                        ShrinkStudioPanel5.IsShrink = false;
                        break;
                    // No panel 4 exists, so 4 falls here too. For example, "4" or "9" both open
                    // panel 6.
                    default:
                        ShrinkStudioPanel6.IsShrink = false;
                        break;
                }
            }
            catch
            {

            }
        }
        else
        {
            // With no stored choice, panel 6 opens by default.
            ShrinkStudioPanel6.IsShrink = false;
        }
    }
}
