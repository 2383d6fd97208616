/*
 * A detail page whose only load behaviour is to make its response expire immediately.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.BLL.CustomerServiceCenter;
using Lorrolio.CRMS.Entities.CustomerServiceCenter;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.SystemSetting;

public partial class CustomerServiceCenter_Consultation_ConsulatinDetail : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
         // Setting -1 stops the browser from reusing a cached copy.
         Response.Expires = -1;
    }
}
