/*
 * Code-behind for an execution-detail user control; Page_Load does nothing, so whatever the
 * control shows comes from its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class CustomerServiceCenter_Usercontrols_ExecuteDetail : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
