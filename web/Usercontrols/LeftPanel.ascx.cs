/*
 * On each load, this sets the common-use panel's localized title and decides whether to expand it
 * from the session's PanelNo value. A missing value, 1, or any number outside 2 to 5 expands it. A
 * value of 2 to 5, or text that fails to parse, leaves IsShrink as the panel already had it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Usercontrols_LeftPanel : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {  
        spnlCommonUse.Title = GetMutillanguage("UC_LEFTPANEL_COMMON_USE");
        WhitchPanelShow();
    }

    private void WhitchPanelShow()
    {
        if (SessionState["PanelNo"] != null)
        {
            try
            {
                // Trim allows padded text such as " 3 ". A non-numeric value throws here and is
                // swallowed below.
                int panel = int.Parse(SessionState["PanelNo"].ToString().Trim());
                switch (panel)
                {
                    case 1:
                        spnlCommonUse.IsShrink = false;
                        break;
                    // Values 2 through 5 deliberately leave the panel unchanged.
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                    default:
                        spnlCommonUse.IsShrink = false;
                        break;

                }              

            }
            catch
            {

            }
        }
        else
        {
            spnlCommonUse.IsShrink = false;
        }
    }
}
