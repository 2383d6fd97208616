/*
 * Code-behind for an outgoing-call record user control; Page_Load is empty, so the markup alone
 * defines it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class CustomerServiceCenter_Usercontrols_OutCallRecord : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
