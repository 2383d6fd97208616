/*
 * Code-behind for a user comments page; its load handler is empty and none of the imported CRM
 * namespaces are used here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.SystemSetting;
using Lorrolio.CRMS.BLL.SystemSetting;
using Lorrolio.CRMS.BLL.CustomerResource.ContactMan;

public partial class CustomerRelation_UserComments : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {    }

  
}
