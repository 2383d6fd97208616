/*
 * Shows one of two MultiView views chosen by the "Type" query string, enabling and selecting only
 * the matching menu item; a menu click switches to the view whose index is held in the item's
 * Value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class CustomerServiceCenter_Outbound_Outbound : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both items start disabled, so only the one matching the type ends up clickable.
        Menu1.Items[0].Enabled = false;// 选修工具栏全部失效
        Menu1.Items[1].Enabled = false;// 选修工具栏全部失效
        // A missing or non-numeric Type makes this throw; Type=1 shows view 1, and any other
        // integer shows view 0.
        int type = int.Parse(Request.QueryString["Type"].ToString());
        if (type == 1)
        {
            Menu1.Items[1].Enabled = true;
            Menu1.Items[1].Selected = true;
            MultiView1.ActiveViewIndex = 1;
            return;
        }
        Menu1.Items[0].Enabled = true;
        Menu1.Items[0].Selected = true;
        MultiView1.ActiveViewIndex = 0;
    }

    /// <summary>
    /// 选项单击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Menu1_MenuItemClick(object sender, MenuEventArgs e)
    {
        // Each item's Value must parse to a valid view index.
        MultiView1.ActiveViewIndex = int.Parse(e.Item.Value);
    }
    
}
