using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Studio_Usercontrols_DateTimePick : System.Web.UI.UserControl
{
    /// <summary>
    /// Called on every load, including postbacks; items are added only when the lists are empty,
    /// so view state that restores them is not added to again.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (ddlHour.Items.Count == 0 && ddlMinute.Items.Count == 0)
            ddlBind();
    }
    public void ddlBind()
    {
        // Offers hours 0 to 11 and minutes 0 to 59.
        for (int i = 0; i < 12; i++)
        {
            ddlHour.Items.Add(new ListItem(i.ToString(), i.ToString()));
        }

        for (int i = 0; i < 60; i++)
        {
            ddlMinute.Items.Add(new ListItem(i.ToString(), i.ToString()));
        }
    }
}
