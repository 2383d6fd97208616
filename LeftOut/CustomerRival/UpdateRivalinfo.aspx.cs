/*
 * Declares a page that only creates a business-logic object and a data-access object, while its
 * load and button-click handlers are empty, so it does nothing of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.BLL.CustomerRival;
using Lorrolio.CRMS.DAL.CustomerRival;
public partial class CustomerRival_UpdateRivalinfo : PageBase
{
    CustomerRivalBLL crb = new CustomerRivalBLL();
    CustomerRivalDA cda = new CustomerRivalDA();    
  
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
    }
}
