/*
 * Picks which of five studio panels starts expanded from the session's "studio" value, then queues
 * a call to the page script AutoBottom.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Usercontrols_LeftStudioPanel : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["studio"] != null)
        {
            try
            {
                // Non-numeric text such as "abc" makes Parse throw, and the empty catch leaves
                // every panel as it was, whereas a missing value expands panel 5.
                int StudioNo = int.Parse(Session["studio"].ToString().Trim());
                switch (StudioNo)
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
                    case 4:
                        ShrinkStudioPanel4.IsShrink = false;
                        break;
                    case 5:
                        ShrinkStudioPanel5.IsShrink = false;
                        break;
                    // Numbers outside 1 to 5, for example 0 or 9, expand panel 5, the same as case
                    // 5.
                    default:
                        ShrinkStudioPanel5.IsShrink = false;
                        break;
                }
            }
            catch { }
        }
        else
        {
            // With no "studio" value in the session, panel 5 is the one that starts expanded.
            ShrinkStudioPanel5.IsShrink = false;
        }

        // This runs whether or not parsing failed, under the key "bottom".
        Page.RegisterStartupScript("bottom", "<script>AutoBottom()</script>");
    }
}
