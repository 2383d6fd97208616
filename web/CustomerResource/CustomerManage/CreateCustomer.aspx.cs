/*
 * The page's only code-behind step calls AuthorizationReview with Function.Owner on every load,
 * postbacks included.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lorrolio.CRMS.Common;
public partial class CustomerResource_CustomerManage_CreateCustomer : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        this.AuthorizationReview(Function.Owner);
    }
}
