/*
 * Expands one collapsible menu in the left panel according to the session's "PanelNo" value, then
 * queues a call to the page script AutoBottom.
 */
using System;

public partial class Usercontrols_LeftPanel : UserControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //决定显示的菜单
        WhitchPanelShow();
        // The script is registered after the menu state is set, under the key "key".
        this.Page.RegisterStartupScript("key", "<script>AutoBottom()</script>");
    }

    /// <summary>
    /// 显示菜单
    /// </summary>
    private void WhitchPanelShow()
    {
        //显示哪个菜单
        if (SessionState["PanelNo"] != null)
        {
            try
            {
                // A value that is not an integer makes Parse throw, and the empty catch below
                // swallows it, so no menu is expanded.
                int pno = int.Parse(SessionState["PanelNo"].ToString().Trim());
                switch (pno)
                {
                    case 1:
                        spnlCommonUse.IsShrink = false;
                        break;
                    case 2:
                        spnlWordAware.IsShrink = false;
                        break;
                    // Values 3 to 5 change nothing, while any other number, for example 0 or 9,
                    // falls to default and expands spnlWordAware.
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                    default:
                        spnlWordAware.IsShrink = false;
                        break;
                }
            }
            catch { }
        }
    }
}
