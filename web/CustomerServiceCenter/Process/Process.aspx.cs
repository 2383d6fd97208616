/*
 * Sets up a six-item menu over a MultiView of customer-service panels, choosing which items are
 * usable from the numeric Type query value. Page_Load disables every item, then enables a subset
 * for the given type and picks the starting view. Menu1_MenuItemClick then switches views by the
 * clicked item's Value, which must hold a view index.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// CustomerServiceCenter_Process_Process 的摘要说明
/// </summary>
public class CustomerServiceCenter_Process_Process : System.Web.UI.Page
{
    protected Menu Menu1;
    protected CustomerServiceCenter_Usercontrols_ComplainDetail ComplainDetail1;
    protected View View1;
    protected CustomerServiceCenter_Usercontrols_ConsulatinDetail ConsulatinDetail1;
    protected View viewRelateCust;
    protected CustomerServiceCenter_Usercontrols_WaitProcess WaitProcess1;
    protected View View2;
    protected CustomerServiceCenter_Usercontrols_ProcessDetail ProcessDetail1;
    protected View View3;
    protected CustomerServiceCenter_Usercontrols_WaitExecute WaitExecute1;
    protected View View4;
    protected CustomerServiceCenter_Usercontrols_ExecuteDetail ExecuteDetail1;
    protected View View5;
    protected MultiView MultiView1;
    protected HtmlForm form1;

    /// <summary>
    /// Runs on every request, postbacks included, so the menu reset and the starting view are
    /// applied again each time. The click handler runs after Load, so its view choice is the one
    /// that stays.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Menu1.Items[0].Enabled = false;
        Menu1.Items[1].Enabled = false;
        Menu1.Items[2].Enabled = false;
        Menu1.Items[3].Enabled = false;
        Menu1.Items[4].Enabled = false;
        Menu1.Items[5].Enabled = false;
        // A missing Type value makes ToString throw NullReferenceException, and non-numeric text
        // throws FormatException. Values outside 1 to 6 match no branch, which leaves every item
        // disabled and the view unchanged.
        int nodeType = int.Parse(Request.QueryString["Type"].ToString());
        // Types 1 to 3 start on view 1 with item 1 selected, and types 4 to 6 start on view 0 with
        // item 0 selected. Within each group the extra items are 2, then 3 and 4, then 3 and 5, so
        // type 5 enables items 0, 3 and 4.
        if (nodeType == 1)
        {
            Menu1.Items[1].Enabled = true;
            Menu1.Items[2].Enabled = true;
            MultiView1.ActiveViewIndex = 1;
            Menu1.Items[1].Selected = true;
            return;
        }
        if (nodeType == 2)
        {
            Menu1.Items[1].Enabled = true;
            Menu1.Items[3].Enabled = true;
            Menu1.Items[4].Enabled = true;
            MultiView1.ActiveViewIndex = 1;
            Menu1.Items[1].Selected = true;
            return;
        }
        if (nodeType == 3)
        {
            Menu1.Items[1].Enabled = true;
            Menu1.Items[3].Enabled = true;
            Menu1.Items[5].Enabled = true;
            MultiView1.ActiveViewIndex = 1;
            Menu1.Items[1].Selected = true;
            return;
        }
        if (nodeType == 4)
        {
            Menu1.Items[0].Enabled = true;
            Menu1.Items[2].Enabled = true;
            MultiView1.ActiveViewIndex = 0;
            Menu1.Items[0].Selected = true;

            return;
        }
        if (nodeType == 5)
        {
            Menu1.Items[0].Enabled = true;
            Menu1.Items[3].Enabled = true;
            Menu1.Items[4].Enabled = true;
            MultiView1.ActiveViewIndex = 0;
            Menu1.Items[0].Selected = true;
            return;
        }
        if (nodeType == 6)
        {
            Menu1.Items[0].Enabled = true;
            Menu1.Items[3].Enabled = true;
            Menu1.Items[5].Enabled = true;
            MultiView1.ActiveViewIndex = 0;
            Menu1.Items[0].Selected = true;
            return;
        }

    }

    /// <summary>
    /// An item whose Value is "3" shows the fourth view. A non-numeric Value throws
    /// FormatException.
    /// </summary>
    protected void Menu1_MenuItemClick(object sender, MenuEventArgs e)
    {
        MultiView1.ActiveViewIndex = int.Parse(e.Item.Value);

    }
}
