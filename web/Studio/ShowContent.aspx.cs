/*
 * Loads a user control named by the ShowPnl query value into the pnlSwitch panel, but only after
 * the path passes a filter.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Studio_ShowContent : System.Web.UI.Page
{
    string ShowPnl = "";
    string ShowId = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        ShowPnl = Request.QueryString["ShowPnl"];
        ShowId = Request.QueryString["ShowId"];

        // A path passes only if it is non-empty, has no "..", ends in .ascx and lies under a
        // Usercontrols folder, e.g. "Usercontrols/A.ascx" passes and "x/A.ascx" does not.
        if (string.IsNullOrEmpty(ShowPnl) || ShowPnl.Contains("..") || !ShowPnl.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase)
            || ("/" + ShowPnl).IndexOf("/Usercontrols/", StringComparison.OrdinalIgnoreCase) < 0) {
            return;
        }

        this.pnlSwitch.Controls.Add(this.Page.LoadControl(ShowPnl));  
    }
}
